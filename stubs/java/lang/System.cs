// Replaces java.lang.System (Java class library as IKVM exposes it): clock, gc, system properties seeded with microedition.* keys, out/err as PrintStreams over the console.
namespace java.lang
{
	public static class System
	{
		private static readonly global::System.DateTime Epoch = new global::System.DateTime(1970, 1, 1, 0, 0, 0, global::System.DateTimeKind.Utc);

		public static java.io.PrintStream @out = new java.io.PrintStream(new java.io.FileOutputStream(global::System.Console.OpenStandardOutput()), true);

		public static java.io.PrintStream err = new java.io.PrintStream(new java.io.FileOutputStream(global::System.Console.OpenStandardError()), true);

		private static readonly java.util.Properties props = InitProperties();

		private static java.util.Properties InitProperties()
		{
			java.util.Properties p = new java.util.Properties();
			p.setProperty("microedition.platform", "KEmulator");
			p.setProperty("microedition.configuration", "CLDC-1.1");
			p.setProperty("microedition.profiles", "MIDP-2.0");
			p.setProperty("microedition.encoding", "UTF-8");
			p.setProperty("microedition.locale", "en-US");
			p.setProperty("microedition.hostname", "localhost");
			p.setProperty("file.encoding", "UTF-8");
			p.setProperty("line.separator", global::System.Environment.NewLine);
			p.setProperty("file.separator", global::System.IO.Path.DirectorySeparatorChar.ToString());
			p.setProperty("path.separator", global::System.IO.Path.PathSeparator.ToString());
			p.setProperty("java.class.path", global::System.AppDomain.CurrentDomain.BaseDirectory);
			p.setProperty("user.dir", global::System.IO.Directory.GetCurrentDirectory());
			p.setProperty("user.home", global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.UserProfile));
			p.setProperty("java.io.tmpdir", global::System.IO.Path.GetTempPath());
			// os.name here is a .NET PlatformID name such as Win32NT or Unix, not Java's values
			// such as Windows 10 or Linux, and os.version is the .NET version string.
			p.setProperty("os.name", global::System.Environment.OSVersion.Platform.ToString());
			p.setProperty("os.version", global::System.Environment.OSVersion.Version.ToString());
			p.setProperty("java.version", "1.8.0");
			p.setProperty("java.vendor", "KEmulator on .NET");
			return p;
		}

		public static long currentTimeMillis()
		{
			return (long)(global::System.DateTime.UtcNow - Epoch).TotalMilliseconds;
		}

		public static void gc()
		{
			global::System.GC.Collect();
		}

		public static java.util.Properties getProperties()
		{
			return props;
		}

		public static string getProperty(string key)
		{
			return props.getProperty(key);
		}

		public static string setProperty(string key, string value)
		{
			return (string)props.setProperty(key, value);
		}

		public static void setOut(java.io.PrintStream stream)
		{
			@out = stream;
		}

		public static void setErr(java.io.PrintStream stream)
		{
			err = stream;
		}
	}
}
