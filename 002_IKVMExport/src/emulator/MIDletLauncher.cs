/*
 * start reads the MIDlet class name from the .jad, points java.class.path at the program's
 * directory and the .jad's, and calls launch, which finds the type among the loaded assemblies and
 * queues a StartRunnable. Every lifecycle call except destroy is posted to the event queue, so it
 * runs in order with input and repaints. destroy clears midlet on the calling thread, which is why
 * the relaunch that restart queues finds no old MIDlet.
 */
using javax.microedition.midlet;

namespace emulator
{
	// Runs the MIDlet of a .jad: its MIDlet-1 line names the class (among the program's types), which is created
	// and started on the event thread; the main window's menu pauses, resumes, restarts and destroys it.
	public sealed class MIDletLauncher : java.lang.Object
	{
		private static string className;

		private static MIDlet midlet;

		public static MIDlet getMIDlet()
		{
			return midlet;
		}

		public static void start(string jadPath)
		{
			java.io.BufferedReader reader = new java.io.BufferedReader(new java.io.InputStreamReader(new java.io.FileInputStream(jadPath), "UTF-8"));
			string line;
			while ((line = reader.readLine()) != null)
			{
				if (java.lang.String.instancehelper_startsWith(line, "MIDlet-1:"))
				{
					string[] fields = java.lang.String.instancehelper_split(java.lang.String.instancehelper_substring(line, 9), ",");
					// The last comma field is the class: "MIDlet-1: Game, /i.png, game.Main" gives
					// "game.Main". When there are several MIDlet-1 lines, the last one wins.
					className = java.lang.String.instancehelper_trim(fields[fields.Length - 1]);
				}
			}
			reader.close();
			// the MIDlet's resources (its jar's, for a jar) are the files beside its .jad
			java.lang.System.setProperty("java.class.path", new java.lang.StringBuilder().append(Emulator.getAbsolutePath()).append(java.lang.System.getProperty("path.separator")).append(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(jadPath))).toString());
			Emulator.getEmulator().getLogStream().println(new java.lang.StringBuilder().append("Starting MIDlet ").append(className).toString());
			launch();
		}

		private static void launch()
		{
			// restart reuses the className from the last start, so a relaunch reads no .jad.
			System.Type type = null;
			// The first assembly that knows the full class name wins.
			foreach (System.Reflection.Assembly assembly in System.AppDomain.CurrentDomain.GetAssemblies())
			{
				type = assembly.GetType(className);
				if (type != null)
				{
					break;
				}
			}
			if (type == null)
			{
				Emulator.getEmulator().getLogStream().println(new java.lang.StringBuilder().append("MIDlet class not found: ").append(className).toString());
				return;
			}
			// the MIDlet's conversions between bytes and text: the File Encoding setting
			java.lang.System.setProperty("microedition.encoding", EmulatorState.fileEncoding);
			java.lang.System.setProperty("file.encoding", EmulatorState.fileEncoding);
			Emulator.getEventQueue().callSerially(new StartRunnable(type));
		}

		public static void pause()
		{
			Emulator.getEventQueue().callSerially(new StateRunnable(0));
		}

		public static void resume()
		{
			Emulator.getEventQueue().callSerially(new StateRunnable(1));
		}

		public static void restart()
		{
			destroy();
			// destroy runs at once on this thread; only the relaunch waits its turn in the queue.
			Emulator.getEventQueue().callSerially(new StateRunnable(2));
		}

		// destroyApp(true), on the caller's thread: the window calls it when it closes.
		public static void destroy()
		{
			MIDlet m = midlet;
			// Cleared before destroyApp so a repeated call, or a queued pause or resume, finds no
			// MIDlet.
			midlet = null;
			if (m == null)
			{
				return;
			}
			try
			{
				m.invokeDestroyApp(true);
			}
			catch (System.Exception ex)
			{
				Emulator.getEmulator().getLogStream().println(java.lang.Throwable.instancehelper_toString(ex));
			}
		}

		private sealed class StartRunnable : java.lang.Object, java.lang.Runnable
		{
			private readonly System.Type type;

			internal StartRunnable(System.Type type)
			{
				this.type = type;
			}

			public void run()
			{
				// Recording ticks count from here, just before the MIDlet is created.
				Emulator.getEventQueue().startRecording();
				// Needs a public parameterless constructor; an exception here is logged by the
				// event loop.
				midlet = (MIDlet)System.Activator.CreateInstance(this.type);
				midlet.invokeStartApp();
			}
		}

		private sealed class StateRunnable : java.lang.Object, java.lang.Runnable
		{
			private readonly int action;

			internal StateRunnable(int action)
			{
				this.action = action;
			}

			public void run()
			{
				javax.microedition.lcdui.Displayable current = Emulator.getCurrentDisplay().getCurrent();
				// 0 pauses, 1 resumes and 2 relaunches; pause and resume do nothing without a
				// MIDlet, while relaunch does not check.
				if (this.action == 0 && midlet != null)
				{
					if (current != null)
					{
						// The current screen gets hideNotify before the MIDlet's pauseApp, and on
						// resume it gets showNotify after startApp.
						current.invokeHideNotify();
					}
					midlet.invokePauseApp();
				}
				else if (this.action == 1 && midlet != null)
				{
					midlet.invokeStartApp();
					if (current != null)
					{
						current.invokeShowNotify();
					}
					// A repaint is queued after resuming without waiting for the MIDlet to ask for
					// one.
					Emulator.getEventQueue().queueRepaint();
				}
				else if (this.action == 2)
				{
					launch();
				}
			}
		}
	}
}
