/*
 * On a mouse press, this listener does nothing when the screen mode is 0 or when
 * getCurrentDisplay().getCurrent() returns null. Otherwise it starts a new thread running an X
 * built around this listener, so the UI thread does not wait for it.
 */
using java.lang;
using org.eclipse.swt.events;
using System.Runtime.CompilerServices;

namespace emulator.ui.swt
{
	internal sealed class ThreadStarterMouseListener : MouseAdapter
	{
		private EmulatorScreen screen;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ThreadStarterMouseListener(EmulatorScreen screen)
		{
			this.screen = screen;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void mouseDown(MouseEvent e)
		{
			if (EmulatorScreen.GetScreenMode(screen) == 0)
			{
				return;
			}
			if (Emulator.getCurrentDisplay().getCurrent() != null)
			{
				new Thread(new X(this)).start();
			}
		}
	}
}
