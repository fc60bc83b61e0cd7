namespace emulator.custom
{
	/// <summary>
	/// Counters of one tracked method of the running MIDlet (key in Customizer.methodTable: owner.name+desc).
	/// </summary>
	public sealed class MethodStats : java.lang.Object
	{
		/// <summary>calls counted by CustomMethod.beginMethod</summary>
		public int linkedMethodCallCount;

		/// <summary>call sites counted by ProfilingMethodVisitor</summary>
		public int methodCallCount;

		/// <summary>time spent inside the method (ms), summed by CustomMethod.endMethod</summary>
		public long accumulatedTimeMillis;

		/// <summary>when the current call began (ms)</summary>
		public long currentTimeMillis;
	}
}
