using emulator;
using java.lang;

namespace javax.microedition.midlet
{
	// The application the emulator runs: MIDletLauncher calls its life-cycle methods on the event thread.
	public abstract class MIDlet : Object
	{
		protected MIDlet()
		{
		}

		protected abstract void startApp();

		protected abstract void pauseApp();

		protected abstract void destroyApp(bool unconditional);

		/// <summary>
		/// The life-cycle methods are protected, so code outside the MIDlet hierarchy calls them
		/// through these wrappers.
		/// </summary>
		internal void invokeStartApp()
		{
			this.startApp();
		}

		internal void invokePauseApp()
		{
			this.pauseApp();
		}

		internal void invokeDestroyApp(bool unconditional)
		{
			this.destroyApp(unconditional);
		}

		public string getAppProperty(string key)
		{
			return Emulator.getEmulator().getAppProperty(key);
		}

		// The emulator has no browser or phone: the request is written to the log.
		public bool platformRequest(string URL)
		{
			Emulator.getEmulator().getLogStream().println(new StringBuilder().append("platformRequest: ").append(URL).toString());
			// False tells the MIDlet it need not exit before the request is served.
			return false;
		}

		public void notifyDestroyed()
		{
			Emulator.getEmulator().getLogStream().println("MIDlet destroyed");
			emulator.ui.swt.RunnableDispatcher.b(new CloseWindow());
		}

		// Ends the program as Midlet > Exit does: the main window closes, and Emulator.Main leaves the process.
		private sealed class CloseWindow : Object, Runnable
		{
			public void run()
			{
				// This requires the emulator object to be a RunnableDispatcher; otherwise the cast
				// throws.
				emulator.ui.swt.EmulatorScreen.GetShell(((emulator.ui.swt.RunnableDispatcher)Emulator.getEmulator()).GetScreen()).close();
			}
		}
	}
}
