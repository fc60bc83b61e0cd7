namespace emulator.ui.swt
{
	internal sealed class ConnectListener : global::org.eclipse.swt.events.SelectionAdapter
	{
		private global::emulator.ui.swt.OptionsDialog dialog;
		internal ConnectListener(global::emulator.ui.swt.OptionsDialog dialog)
		{
			this.dialog = dialog;
		}
		public sealed override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
		{
			global::emulator.ui.swt.OptionsDialog.InvokeTestProxy(this.dialog);
		}
	}
}
