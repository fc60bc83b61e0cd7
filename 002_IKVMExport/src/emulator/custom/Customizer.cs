namespace emulator.custom
{
	/// <summary>
	/// The methods of the running MIDlet whose calls are tracked ("Track method calls"), by owner.name+desc.
	/// </summary>
	public sealed class Customizer : java.lang.Object
	{
		public static java.util.Hashtable methodTable;

		/// <summary>
		/// Fills methodTable with the methods to track. They are read from the MIDlet's Java class files (through
		/// ProfilingClassAdapter); this .NET program runs MIDlets built into it and reads no class files, so none are added.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void loadMethodList()
		{
			if (Customizer.methodTable == null)
			{
				Customizer.methodTable = new java.util.Hashtable();
			}
		}
	}
}
