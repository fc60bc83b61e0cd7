/*
 * Accepts only regular files whose name starts with "#", compared ordinally: "#save" passes, while
 * "save" and a directory named "#old" fail.
 */
using System.Runtime.CompilerServices;
using java.io;

namespace emulator.ui.swt
{
	internal sealed class RecordFileFilter : java.lang.Object, FileFilter
	{
		internal const string PREFIX = "#";

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal RecordFileFilter(OptionsDialog dialog)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool accept(File file)
		{
			return file.isFile() && file.getName().StartsWith(PREFIX, System.StringComparison.Ordinal);
		}
	}
}
