/*
 * On selection, this listener calls ControlHost.c with 0, enables the control that ixc returns and
 * then redraws the host, in that order.
 */
using org.eclipse.swt.events;
using System.Runtime.CompilerServices;

namespace emulator.ui.swt
{
	internal sealed class EnableOnSelectionListener : SelectionAdapter
	{
		private ControlHost host;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal EnableOnSelectionListener(ControlHost host)
		{
			this.host = host;
		}

		/// <summary>
		/// Selection changed
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void widgetSelected(SelectionEvent e)
		{
			ControlHost.c(host, 0);
			ControlHost.ixc(host).setEnabled(true);
			ControlHost.Redraw(host);
		}
	}
}
