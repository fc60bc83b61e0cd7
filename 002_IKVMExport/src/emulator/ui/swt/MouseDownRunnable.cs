/*
 * A Runnable whose run only asks Emulator's event queue to queue a repaint.
 */
namespace emulator.ui.swt
{
	internal sealed class MouseDownRunnable : java.lang.Object, java.lang.Runnable
	{
		internal MouseDownRunnable(ThreadStartMouseAdapter threadStartMouseAdapter)
		{
		}

		public void run()
		{
			Emulator.getEventQueue().queueRepaint();
		}
	}
}
