namespace emulator.ui.swt
{
	internal sealed class ControllerRefreshTask : global::java.lang.Object, global::java.lang.Runnable
	{
		private global::emulator.ui.swt.OptionsDialog dialog;
		internal ControllerRefreshTask(global::emulator.ui.swt.OptionsDialog dialog)
		{
			this.dialog = dialog;
		}
		public void run()
		{
			if (global::emulator.ui.swt.OptionsDialog.GetControllerCombo(this.dialog).getSelectionIndex() <= 0)
			{
				return;
			}
			global::org.eclipse.swt.widgets.Text[] texts = new global::org.eclipse.swt.widgets.Text[] { global::emulator.ui.swt.OptionsDialog.GetNum0KeyText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetNum1KeyText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetNum2KeyText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetNum3KeyText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetNum4KeyText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetNum5KeyText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetNum6KeyText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetNum7KeyText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetNum8KeyText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetNum9KeyText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetKeyStarText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetKeyHashText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetPadUpKeyText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetPadDownKeyText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetPadLeftKeyText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetPadRightKeyText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetPadMiddleKeyText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetKeyMapLskText(this.dialog), global::emulator.ui.swt.OptionsDialog.GetKeyMapRskText(this.dialog) };
			for (int index = 0; index < texts.Length; index++)
			{
				if (texts[index].isFocusControl())
				{
					texts[index].setText(global::emulator.GamepadInput.GetLastKey());
				}
			}
		}
	}
}
