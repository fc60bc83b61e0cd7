/*
 * Polls a ControlHost about every 10 ms until iwx returns null or a disposed object. It first
 * passes b the result of iwy(host).a applied to iwx. On each pass where iwv and b are both true,
 * it calls ixo, swallowing any exception, then calls a(host, false).
 */
using java.lang;
using System.Runtime.CompilerServices;

namespace emulator.ui.swt
{
	internal sealed class PollingRunnable : Object, Runnable
	{
		private ControlHost host;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PollingRunnable(ControlHost host, W unused)
			: this(host)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private PollingRunnable(ControlHost host)
		{
			this.host = host;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			ControlHost.b(host, ControlHost.iwy(host).a(ControlHost.iwx(host)));
			while (ControlHost.iwx(host) != null)
			{
				if (ControlHost.iwx(host).isDisposed())
				{
					break;
				}
				if (ControlHost.iwv(host) && ControlHost.b(host))
				{
					try
					{
						ControlHost.ixo(host);
					}
					catch (Exception)
					{
					}
					ControlHost.a(host, false);
				}
				try
				{
					Thread.sleep(10L);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
