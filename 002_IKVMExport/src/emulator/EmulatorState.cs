namespace emulator
{
	public sealed class EmulatorState : java.lang.Object
	{
		public static int a;

		public static bool c;

		public static bool d;

		public static bool e;

		public static bool f;

		public static bool g;

		public static bool h;

		public static bool i;

		public static bool k;

		public static bool m;

		public static bool n;

		public static bool o;

		public static bool p;

		public static bool r;

		public static int edp;

		public static bool edq;

		public static bool edr;

		public static int eds = 100;

		public static int edt = 30;

		public static string edw = "ISO-8859-1";

		public static string[] edx = new string[5];

		public static bool edy;

		public static int eee;

		public static string eef = "";

		public static string eeg = "";

		public static string eeh = "";

		public static string eei = "";

		public static string eej = "";

		public static bool isPlayBack;

		public static bool isRecording;

		public static string recordFile;

		public static long startTime;

		public static bool showTrack;

		public static long suspendedTime;

		public static long timeFactor = 1L;
	}
}
