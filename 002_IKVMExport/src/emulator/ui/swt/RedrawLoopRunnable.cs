/*
 * While ControlHost.iwx(host) is non-null and not disposed, each pass hands a new W built from
 * this runnable to RunnableDispatcher.a and then sleeps 10 ms.
 */
using System;
namespace emulator.ui.swt
{
	internal sealed class RedrawLoopRunnable : global::java.lang.Object, global::java.lang.Runnable
	{
		private global::emulator.ui.swt.ControlHost host;
		internal static global::emulator.ui.swt.ControlHost GetTarget(global::emulator.ui.swt.RedrawLoopRunnable runnable)
		{
			return runnable.host;
		}
		internal RedrawLoopRunnable(global::emulator.ui.swt.ControlHost host, global::emulator.ui.swt.W unused) : this(host)
		{
		}
		private RedrawLoopRunnable(global::emulator.ui.swt.ControlHost host)
		{
			this.host = host;
		}
		public void run()
		{
			while (global::emulator.ui.swt.ControlHost.iwx(this.host) != null && !global::emulator.ui.swt.ControlHost.iwx(this.host).isDisposed())
			{
				global::emulator.ui.swt.RunnableDispatcher.a(new global::emulator.ui.swt.W(this));
				try
				{
					// Any exception from sleep, an interrupt included, is swallowed, so the loop
					// ends only when the condition above fails.
					global::java.lang.Thread.sleep(10L);
				}
				catch (global::System.Exception)
				{
				}
			}
		}
	}
}
