/*
 * When run, queues a repaint on the emulator's event queue.
 */
namespace emulator.ui.swt
{
	internal sealed class X : java.lang.Object, java.lang.Runnable
	{
		internal X(ThreadStarterMouseListener listener)
		{
		}

		public void run()
		{
			Emulator.getEventQueue().queueRepaint();
		}
	}
}
