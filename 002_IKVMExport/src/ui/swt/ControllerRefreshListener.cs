namespace emulator.ui.swt
{
	internal sealed class ControllerRefreshListener : global::org.eclipse.swt.events.SelectionAdapter
	{
		private global::emulator.ui.swt.OptionsDialog dialog;
		internal ControllerRefreshListener(global::emulator.ui.swt.OptionsDialog dialog)
		{
			this.dialog = dialog;
		}
		public sealed override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
		{
			global::emulator.ui.swt.OptionsDialog.InvokeRefreshControllerList(this.dialog);
		}
	}
}
