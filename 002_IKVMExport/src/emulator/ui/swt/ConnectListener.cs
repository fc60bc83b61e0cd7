/*
 * Runs the options dialog's proxy test each time this listener's widget is selected; all the work
 * is in OptionsDialog.InvokeTestProxy.
 */
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	internal sealed class ConnectListener : SelectionAdapter
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ConnectListener(OptionsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void widgetSelected(SelectionEvent e)
		{
			OptionsDialog.InvokeTestProxy(dialog);
		}
	}
}
