namespace emulator.ui.swt
{
	internal sealed class OkSelectionListener : global::org.eclipse.swt.events.SelectionAdapter
	{
		private global::emulator.ui.swt.OptionsDialog dialog;
		internal OkSelectionListener(global::emulator.ui.swt.OptionsDialog dialog)
		{
			this.dialog = dialog;
		}
		public sealed override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
		{
			global::emulator.ui.swt.OptionsDialog.InvokeCollectSettings(this.dialog);
			global::emulator.ui.swt.OptionsDialog.GetOptionsShell(this.dialog).dispose();
		}
	}
}
