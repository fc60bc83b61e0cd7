using IKVM.Attributes;
using java.lang;
namespace com.sprintpcs.media
{
	/// <summary>
	/// Sprint media: the one set of clip players of the MIDlet (PlayerListenerAdapter maps their MMAPI events).
	/// </summary>
	[SourceFile(null)]
	public class Player : Object
	{
		/// <summary>the MMAPI player of the clip (mode 1), of the background clip (mode 4), of the clip in mode 6</summary>
		internal static javax.microedition.media.Player dqx;

		internal static javax.microedition.media.Player dqy;

		internal static javax.microedition.media.Player dqz;

		/// <summary>the clips of dqx, dqz and dqy</summary>
		internal static object drb;

		internal static object drc;

		internal static object drd;

		private static PlayerListener listener;

		private static object currentClip;

		private static int mode;

		private static int clipRepeat;

		private static int otherRepeat;

		/// <summary>
		/// One listener is shared by all three players, and setting it replaces the previous one.
		/// </summary>
		internal static void a(PlayerListener l)
		{
			listener = l;
		}

		internal static PlayerListener isb()
		{
			return listener;
		}

		/// <summary>the clip now played</summary>
		internal static object a()
		{
			return currentClip;
		}

		internal static void a(object clip)
		{
			currentClip = clip;
		}

		/// <summary>the play mode (0 none, 1 clip, 4 background clip, 6 ...)</summary>
		internal static int isc()
		{
			return mode;
		}

		/// <summary>
		/// Stored unchecked, so any int becomes the mode.
		/// </summary>
		internal static void a(int m)
		{
			mode = m;
		}

		/// <summary>repeats left of dqx's clip (-1 for ever)</summary>
		internal static int b()
		{
			return clipRepeat;
		}

		/// <summary>
		/// Sets only dqx's repeat count. otherRepeat is read by c().
		/// </summary>
		internal static void b(int repeat)
		{
			clipRepeat = repeat;
		}

		/// <summary>repeats left of dqz's clip (-1 for ever)</summary>
		internal static int c()
		{
			return otherRepeat;
		}
	}
}
