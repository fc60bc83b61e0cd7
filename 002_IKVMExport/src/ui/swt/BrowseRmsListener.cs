namespace emulator.ui.swt
{
	internal sealed class BrowseRmsListener : global::org.eclipse.swt.events.SelectionAdapter
	{
		private global::emulator.ui.swt.OptionsDialog dialog;
		internal BrowseRmsListener(global::emulator.ui.swt.OptionsDialog dialog)
		{
			this.dialog = dialog;
		}
		public sealed override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
		{
			global::org.eclipse.swt.widgets.DirectoryDialog directoryDialog = new global::org.eclipse.swt.widgets.DirectoryDialog(global::emulator.ui.swt.OptionsDialog.GetOptionsShell(this.dialog));
			directoryDialog.setFilterPath(global::emulator.ui.swt.OptionsDialog.GetRmsFolderText(this.dialog).getText());
			string path = directoryDialog.open();
			if (path != null)
			{
				global::emulator.ui.swt.OptionsDialog.GetRmsFolderText(this.dialog).setText(path);
				global::emulator.ui.swt.OptionsDialog.InvokeRefreshRecordList(this.dialog);
			}
		}
	}
}
