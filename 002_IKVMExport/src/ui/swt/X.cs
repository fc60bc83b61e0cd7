namespace emulator.ui.swt
{
	internal sealed class X : java.lang.Object, java.lang.Runnable
	{
		private ThreadStarterMouseListener listener;

		internal X(ThreadStarterMouseListener listener)
		{
			this.listener = listener;
		}

		public void run()
		{
			Emulator.getEventQueue().queueRepaint();
		}
	}
}
