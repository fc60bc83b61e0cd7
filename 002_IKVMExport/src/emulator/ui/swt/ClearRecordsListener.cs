/*
 * Deletes the record store file of each checked row in the options dialog's records table, then
 * reloads the list so the deleted rows disappear.
 */
using System.Runtime.CompilerServices;
using java.io;
using java.lang;
using org.eclipse.swt.widgets;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	internal sealed class ClearRecordsListener : SelectionAdapter
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ClearRecordsListener(OptionsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void widgetSelected(SelectionEvent e)
		{
			Table table = OptionsDialog.GetRecordsTable(dialog);
			string folder = OptionsDialog.ReadRmsFolder(dialog);
			for (int i = 0; i < table.getItemCount(); i++)
			{
				TableItem item = table.getItem(i);
				if (item.getChecked())
				{
					// The name is folder + RecordFileFilter.PREFIX + the first column's text, with
					// no separator added, so the folder from ReadRmsFolder must end in one. The
					// result of delete is ignored.
					new File(new StringBuffer().append(folder).append(RecordFileFilter.PREFIX).append(item.getText(0)).toString()).delete();
				}
			}
			OptionsDialog.InvokeRefreshRecordList(dialog);
		}
	}
}
