namespace emulator.ui.swt
{
    internal sealed class PadDownKeyListener : org.eclipse.swt.events.KeyAdapter
    {
        private readonly OptionsDialog ThisKey;

        internal PadDownKeyListener(OptionsDialog optionsDialog)
        {
            this.ThisKey = optionsDialog;
        }

        public sealed override void keyPressed(org.eclipse.swt.events.KeyEvent keyEvent)
        {
            keyEvent.keyCode &= -16777217;
            if (OptionsDialog.GetControllerCombo(this.ThisKey).getSelectionIndex() == 0 && KeyCodeTable.a(java.lang.String.valueOf(keyEvent.keyCode)) != null)
            {
                OptionsDialog.GetPadDownKeyText(this.ThisKey).setText(KeyCodeTable.a(java.lang.String.valueOf(keyEvent.keyCode)));
                OptionsDialog.GetKeyBindings()[13] = java.lang.String.instancehelper_trim(OptionsDialog.GetPadDownKeyText(this.ThisKey).getText());
            }
        }
    }
}
