/*
 * Entry point and global access. run builds the options, picks the device profile, sets up the key
 * codes, the dispatcher and the event queue, then blocks in the screen's loop. Other classes reach
 * the dispatcher, the event queue and the display through the static getters, which return null
 * until run has set them.
 */
using emulator.ui.swt;

namespace emulator
{
	public sealed class Emulator : java.lang.Object
	{
		public static string deviceName = "SonyEricssonK800";

		public static string midletJar;

		private static RunnableDispatcher emulator;

		private static EventQueue eventQueue;

		[System.STAThread]
		public static void Main(string[] args)
		{
			// Exit ends the process even though the event queue's thread loops forever.
			Emulator.run(args);
			System.Environment.Exit(0);
		}

		// Builds the windows, starts the MIDlet given as a .jad and runs the event loop until the main window closes.
		public static void run(string[] args)
		{
			Localization.LoadLanguage();
			if (args.Length > 0)
			{
				// Kept absolute so KeyCodeTable.GetResourceAsStream can find resources beside it
				// whatever the working directory.
				Emulator.midletJar = new java.io.File(args[0]).getAbsolutePath();
			}
			OptionsDialog options = new OptionsDialog();
			// An unknown deviceName falls back to the first profile; KeyCodeTable.a must come
			// after this so the arrow, fire and soft keys come from the chosen profile.
			DeviceProfiles.dui = DeviceProfiles.isp(Emulator.deviceName);
			options.setCustomProperties();
			KeyCodeTable.a();
			Emulator.emulator = new RunnableDispatcher(options);
			GamepadInput.SetEnabled(true);
			// Creating the queue starts its event thread at once.
			Emulator.eventQueue = new EventQueue();
			Emulator.emulator.GetScreen().Run();
		}

		public static IEmulator getEmulator()
		{
			return Emulator.emulator;
		}

		public static javax.microedition.lcdui.Display getCurrentDisplay()
		{
			return javax.microedition.lcdui.Display.getDisplay(null);
		}

		public static EventQueue getEventQueue()
		{
			return Emulator.eventQueue;
		}

		public static string getAbsolutePath()
		{
			return new java.io.File(System.AppDomain.CurrentDomain.BaseDirectory).getAbsolutePath();
		}

		public static string getAbsoluteFile()
		{
			return new java.io.File(typeof(Emulator).Assembly.Location).getAbsolutePath();
		}

		public static string getInfoString()
		{
			return new java.lang.StringBuffer().append("KEmulator\nJ2ME (MIDP 2.0, CLDC 1.1) emulator\nDevice: ").append(Emulator.deviceName).toString();
		}

		public static void regRightMenu(string command)
		{
			// These four methods only log a line and change nothing; they need run to have created
			// the dispatcher first.
			Emulator.emulator.getLogStream().println("Shell right-click menu (Windows registry) is not supported here");
		}

		public static void unregRightMenu()
		{
			Emulator.emulator.getLogStream().println("Shell right-click menu (Windows registry) is not supported here");
		}

		public static void regAssociateJar(string name, string icon, string command)
		{
			Emulator.emulator.getLogStream().println("*.jar association (Windows registry) is not supported here");
		}

		public static void unregAssociateJar(string name)
		{
			Emulator.emulator.getLogStream().println("*.jar association (Windows registry) is not supported here");
		}
	}
}
