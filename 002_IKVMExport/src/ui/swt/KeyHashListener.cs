namespace emulator.ui.swt
{
    internal sealed class KeyHashListener : org.eclipse.swt.events.KeyAdapter
    {
        private readonly OptionsDialog ThisKey;

        internal KeyHashListener(OptionsDialog optionsDialog)
        {
            this.ThisKey = optionsDialog;
        }

        public sealed override void keyPressed(org.eclipse.swt.events.KeyEvent keyEvent)
        {
            keyEvent.keyCode &= -16777217;
            if (OptionsDialog.GetControllerCombo(this.ThisKey).getSelectionIndex() == 0 && KeyCodeTable.a(java.lang.String.valueOf(keyEvent.keyCode)) != null)
            {
                OptionsDialog.GetKeyHashText(this.ThisKey).setText(KeyCodeTable.a(java.lang.String.valueOf(keyEvent.keyCode)));
                OptionsDialog.GetKeyBindings()[11] = java.lang.String.instancehelper_trim(OptionsDialog.GetKeyHashText(this.ThisKey).getText());
            }
        }
    }
}
