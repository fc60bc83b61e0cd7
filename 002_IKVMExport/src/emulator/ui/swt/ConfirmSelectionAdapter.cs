/*
 * Copies the numbers typed into a ValueDialog back onto that dialog's public fields when its
 * confirm control is selected, then closes the dialog's shell. The dialog's mode picks which text
 * fields are read: mode 0 reads one value, mode 1 reads a near and far pair, and any other mode
 * reads x, y and z.
 */
namespace emulator.ui.swt
{
    internal sealed class ConfirmSelectionAdapter : org.eclipse.swt.events.SelectionAdapter
    {
        /// <summary>
        /// Shell that is closed once the values have been stored.
        /// </summary>
        private readonly org.eclipse.swt.widgets.Shell TheShell;

        private readonly ValueDialog thiseventoption_event;

        internal ConfirmSelectionAdapter(ValueDialog valueDialog, org.eclipse.swt.widgets.Shell shell)
        {
            this.thiseventoption_event = valueDialog;
            this.TheShell = shell;
        }

        public sealed override void widgetSelected(org.eclipse.swt.events.SelectionEvent selectionEvent)
        {
            if (ValueDialog.GetMode(this.thiseventoption_event) == 0)
            {
                // Float.parseFloat throws on text that is not a number, so close is never reached
                // and the shell stays open.
                this.thiseventoption_event.value = java.lang.Float.parseFloat(ValueDialog.GetFovyText(this.thiseventoption_event).getText());
            }
            else
            {
                if (ValueDialog.GetMode(this.thiseventoption_event) == 1)
                {
                    this.thiseventoption_event.near = java.lang.Float.parseFloat(ValueDialog.GetNearText(this.thiseventoption_event).getText());
                    // If near parses but far does not, near has already been overwritten when the
                    // exception leaves.
                    this.thiseventoption_event.far = java.lang.Float.parseFloat(ValueDialog.GetFarText(this.thiseventoption_event).getText());
                }
                else
                {
                    this.thiseventoption_event.x = java.lang.Float.parseFloat(ValueDialog.GetXText(this.thiseventoption_event).getText());
                    this.thiseventoption_event.y = java.lang.Float.parseFloat(ValueDialog.GetYText(this.thiseventoption_event).getText());
                    this.thiseventoption_event.z = java.lang.Float.parseFloat(ValueDialog.GetZText(this.thiseventoption_event).getText());
                }
            }
            this.TheShell.close();
        }
    }
}
