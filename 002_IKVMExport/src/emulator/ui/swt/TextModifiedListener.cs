/*
 * Every change to the text this listener is attached to makes the OptionsDialog refresh its
 * previews, passing 7 to InvokeUpdatePreviews.
 */
namespace emulator.ui.swt
{
    internal sealed class TextModifiedListener : java.lang.Object, org.eclipse.swt.events.ModifyListener, org.eclipse.swt.@internal.SWTEventListener, java.util.EventListener
    {
        private readonly OptionsDialog ThisMyModify;

        internal TextModifiedListener(OptionsDialog optionsDialog)
        {
            this.ThisMyModify = optionsDialog;
        }

        public void modifyText(org.eclipse.swt.events.ModifyEvent modifyEvent)
        {
            OptionsDialog.InvokeUpdatePreviews(this.ThisMyModify, 7);
        }
    }
}
