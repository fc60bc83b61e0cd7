/*
 * Process-wide settings and run state, kept as static fields with no locking. EventQueue uses the
 * recording fields, KeyCodeTable.c reads enableKeyCache and MIDletLauncher applies fileEncoding.
 */
namespace emulator
{
	public sealed class EmulatorState : java.lang.Object
	{
		public static int graphics2DEngine;

		public static bool ignoreFullScreenMode;

		public static bool alwaysOnTop;

		public static bool enableKeyCache;

		public static bool associateWithJar;

		public static bool rightClickMenu;

		public static bool infoColorHex;

		public static bool recordReleasedImg;

		public static bool xRayOverlapScreen;

		public static bool autoGenJad;

		public static bool enableMethodTrack;

		public static bool enableNewTrack;

		public static bool enableTrack;

		public static bool recordKeys;

		public static int graphics3DEngine;

		public static bool enableVibration;

		public static bool enableKeyRepeat;

		public static int canvasScale = 100;

		public static int frameRate = 30;

		/// <summary>
		/// Set as microedition.encoding and file.encoding each time a MIDlet is launched.
		/// </summary>
		public static string fileEncoding = "ISO-8859-1";

		/// <summary>
		/// Fixed at five slots; unused slots stay null.
		/// </summary>
		public static string[] mruList = new string[5];

		public static bool xRayShowClipBorder;

		public static int proxyType;

		public static string proxyHost = "";

		public static string proxyPort = "";

		public static string proxyDomain = "";

		public static string proxyUsername = "";

		public static string proxyPassword = "";

		public static bool isPlayBack;

		public static bool isRecording;

		public static string recordFile;

		/// <summary>
		/// Wall-clock milliseconds at which key recording began; set only while recording.
		/// </summary>
		public static long startTime;

		public static bool showTrack;

		public static long suspendedTime;

		public static long timeFactor = 1L;
	}
}
