/*
 * Records a key pressed in the slot-8 text field as a key binding, but only while the controller
 * combo has its first entry selected.
 */
namespace emulator.ui.swt
{
    internal sealed class KeyCaptureSlot8 : org.eclipse.swt.events.KeyAdapter
    {
        private readonly OptionsDialog ThisKey;

        internal KeyCaptureSlot8(OptionsDialog optionsDialog)
        {
            this.ThisKey = optionsDialog;
        }

        public sealed override void keyPressed(org.eclipse.swt.events.KeyEvent keyEvent)
        {
            // Clears bit 24 of the code before the lookup, e.g. 16777233 becomes 17, so the
            // decimal string passed to KeyCodeTable.a carries no flag bit.
            keyEvent.keyCode &= -16777217;
            if (OptionsDialog.GetControllerCombo(this.ThisKey).getSelectionIndex() == 0 && KeyCodeTable.a(java.lang.String.valueOf(keyEvent.keyCode)) != null)
            {
                OptionsDialog.GetNum8KeyText(this.ThisKey).setText(KeyCodeTable.a(java.lang.String.valueOf(keyEvent.keyCode)));
                // Binding slot 8 gets the trimmed text just shown, so the field and the array stay
                // in step.
                OptionsDialog.GetKeyBindings()[8] = java.lang.String.instancehelper_trim(OptionsDialog.GetNum8KeyText(this.ThisKey).getText());
            }
        }
    }
}
