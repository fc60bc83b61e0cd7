/*
 * Closes the about dialog: selecting the control this listener is attached to disposes the shell
 * returned by AboutDialog.GetShell.
 */
namespace emulator.ui.swt
{
	internal sealed class SelectionDisposeListener : global::org.eclipse.swt.events.SelectionAdapter
	{
		private global::emulator.ui.swt.AboutDialog aboutDialog;
		internal SelectionDisposeListener(global::emulator.ui.swt.AboutDialog aboutDialog)
		{
			this.aboutDialog = aboutDialog;
		}
		public sealed override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
		{
			global::emulator.ui.swt.AboutDialog.GetShell(this.aboutDialog).dispose();
		}
	}
}
