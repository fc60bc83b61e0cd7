/*
 * On selection it calls ControlHost.c with 1 for the held host and then ControlHost.Redraw, so the
 * redraw comes after c has run.
 */
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	internal sealed class ParallelSelectionListener : SelectionAdapter
	{
		private ControlHost host;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ParallelSelectionListener(ControlHost host)
		{
			this.host = host;
		}

		/// <summary>
		/// Parallel projection chosen
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void widgetSelected(SelectionEvent e)
		{
			ControlHost.c(host, 1);
			ControlHost.Redraw(host);
		}
	}
}
