/*
 * Cleans up when the watched widget goes away. On an SWT Dispose event it marks the ControlHost
 * inactive through SetActive and then calls ViewController.Release. Every other event type is
 * ignored.
 */
using System.Runtime.CompilerServices;
using emulator.graphics3D.view;
using org.eclipse.swt;
using org.eclipse.swt.widgets;

#pragma warning disable 108, 109, 219, 162

namespace emulator.ui.swt
{
	internal sealed class DisposeHandler : java.lang.Object, Listener
	{
		private ControlHost host;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DisposeHandler(ControlHost host)
		{
			this.host = host;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void handleEvent(Event e)
		{
			if (e.type == SWT.Dispose)
			{
				ControlHost.SetActive(host, false);
				ViewController.Release();
			}
		}
	}
}
