namespace emulator.ui.swt
{
	internal sealed class ClearRecordsListener : global::org.eclipse.swt.events.SelectionAdapter
	{
		private global::emulator.ui.swt.OptionsDialog dialog;
		internal ClearRecordsListener(global::emulator.ui.swt.OptionsDialog dialog)
		{
			this.dialog = dialog;
		}
		public sealed override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
		{
			global::org.eclipse.swt.widgets.Table table = global::emulator.ui.swt.OptionsDialog.GetRecordsTable(this.dialog);
			string folder = global::emulator.ui.swt.OptionsDialog.ReadRmsFolder(this.dialog);
			for (int index = 0; index < table.getItemCount(); index++)
			{
				if (table.getItem(index).getChecked())
				{
					new global::java.io.File(new global::java.lang.StringBuffer().append(folder).append("#").append(table.getItem(index).getText(0)).toString()).delete();
				}
			}
			global::emulator.ui.swt.OptionsDialog.InvokeRefreshRecordList(this.dialog);
		}
	}
}
