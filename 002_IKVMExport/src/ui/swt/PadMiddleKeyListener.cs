namespace emulator.ui.swt
{
    internal sealed class PadMiddleKeyListener : org.eclipse.swt.events.KeyAdapter
    {
        private readonly OptionsDialog ThisKey;

        internal PadMiddleKeyListener(OptionsDialog optionsDialog)
        {
            this.ThisKey = optionsDialog;
        }

        public sealed override void keyPressed(org.eclipse.swt.events.KeyEvent keyEvent)
        {
            keyEvent.keyCode &= -16777217;
            if (OptionsDialog.GetControllerCombo(this.ThisKey).getSelectionIndex() == 0 && KeyCodeTable.a(java.lang.String.valueOf(keyEvent.keyCode)) != null)
            {
                OptionsDialog.GetPadMiddleKeyText(this.ThisKey).setText(KeyCodeTable.a(java.lang.String.valueOf(keyEvent.keyCode)));
                OptionsDialog.GetKeyBindings()[16] = java.lang.String.instancehelper_trim(OptionsDialog.GetPadMiddleKeyText(this.ThisKey).getText());
            }
        }
    }
}
