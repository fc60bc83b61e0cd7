namespace emulator.ui.swt
{
	internal sealed class RecordFileFilter : global::java.lang.Object, global::java.io.FileFilter
	{
		private global::emulator.ui.swt.OptionsDialog dialog;
		internal RecordFileFilter(global::emulator.ui.swt.OptionsDialog dialog)
		{
			this.dialog = dialog;
		}
		public bool accept(global::java.io.File file)
		{
			return file.isFile() && global::java.lang.String.instancehelper_startsWith(file.getName(), "#");
		}
	}
}
