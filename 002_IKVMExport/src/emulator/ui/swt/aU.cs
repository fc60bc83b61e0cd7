/*
 * Closes the given shell whenever a selection event fires; the ValueDialog argument is not kept.
 */
namespace emulator.ui.swt
{
	internal sealed class aU : global::org.eclipse.swt.events.SelectionAdapter
	{
		private global::org.eclipse.swt.widgets.Shell shell;
		internal aU(global::emulator.ui.swt.ValueDialog dialog, global::org.eclipse.swt.widgets.Shell shell)
		{
			this.shell = shell;
		}
		public sealed override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
		{
			this.shell.close();
		}
	}
}
