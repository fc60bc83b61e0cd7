namespace emulator.ui.swt
{
    internal sealed class KeyStarListener : org.eclipse.swt.events.KeyAdapter
    {
        private readonly OptionsDialog ThisKey;

        internal KeyStarListener(OptionsDialog optionsDialog)
        {
            this.ThisKey = optionsDialog;
        }

        public sealed override void keyPressed(org.eclipse.swt.events.KeyEvent keyEvent)
        {
            keyEvent.keyCode &= -16777217;
            if (OptionsDialog.GetControllerCombo(this.ThisKey).getSelectionIndex() == 0 && KeyCodeTable.a(java.lang.String.valueOf(keyEvent.keyCode)) != null)
            {
                OptionsDialog.GetKeyStarText(this.ThisKey).setText(KeyCodeTable.a(java.lang.String.valueOf(keyEvent.keyCode)));
                OptionsDialog.GetKeyBindings()[10] = java.lang.String.instancehelper_trim(OptionsDialog.GetKeyStarText(this.ThisKey).getText());
            }
        }
    }
}
