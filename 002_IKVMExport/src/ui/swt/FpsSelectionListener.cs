namespace emulator.ui.swt
{
	internal sealed class FpsSelectionListener : global::org.eclipse.swt.events.SelectionAdapter
	{
		private global::emulator.ui.swt.OptionsDialog dialog;
		internal FpsSelectionListener(global::emulator.ui.swt.OptionsDialog dialog)
		{
			this.dialog = dialog;
		}
		public sealed override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
		{
			global::emulator.EmulatorState.edt = global::emulator.ui.swt.OptionsDialog.GetFpsScale(this.dialog).getSelection();
			global::emulator.ui.swt.OptionsDialog.GetFpsLabel(this.dialog).setText(new global::java.lang.StringBuffer().append(global::emulator.Localization.GetLocalizedString("OPTION_CUSTOM_MAX_FPS", "Max FPS:")).append(" ").append((global::emulator.EmulatorState.edt <= 50) ? global::java.lang.String.valueOf(global::emulator.EmulatorState.edt) : "∞").toString());
		}
	}
}
