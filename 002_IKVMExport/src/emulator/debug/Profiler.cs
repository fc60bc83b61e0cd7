namespace emulator.debug
{
	/// <summary>
	/// Counts of the MIDlet's System calls served by emulator.custom.CustomMethod.
	/// </summary>
	public sealed class Profiler : java.lang.Object
	{
		public static int gcCallCount;

		public static int currentTimeMillisCallCount;
	}
}
