namespace emulator.ui.swt
{
	internal sealed class MouseDownRunnable : java.lang.Object, java.lang.Runnable
	{
		private readonly ThreadStartMouseAdapter ThisMouse;

		internal MouseDownRunnable(ThreadStartMouseAdapter threadStartMouseAdapter)
		{
			this.ThisMouse = threadStartMouseAdapter;
		}

		public void run()
		{
			Emulator.getEventQueue().queueRepaint();
		}
	}
}
