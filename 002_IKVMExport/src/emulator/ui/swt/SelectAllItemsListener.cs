/*
 * On selection, sets the check mark on every item of the options dialog's records table.
 */
namespace emulator.ui.swt
{
	internal sealed class SelectAllItemsListener : global::org.eclipse.swt.events.SelectionAdapter
	{
		private global::emulator.ui.swt.OptionsDialog dialog;
		internal SelectAllItemsListener(global::emulator.ui.swt.OptionsDialog dialog)
		{
			this.dialog = dialog;
		}
		public sealed override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
		{
			// The item count is re-read on each pass, and an empty table does nothing.
			for (int index = 0; index < global::emulator.ui.swt.OptionsDialog.GetRecordsTable(this.dialog).getItemCount(); index++)
			{
				global::emulator.ui.swt.OptionsDialog.GetRecordsTable(this.dialog).getItem(index).setChecked(true);
			}
		}
	}
}
