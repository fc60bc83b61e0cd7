/*
 * Lets the user pick the record store folder in a directory dialog that opens at the folder text's
 * current value, then writes the choice back into that text and reloads the record list.
 */
using System.Runtime.CompilerServices;
using org.eclipse.swt.widgets;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	internal sealed class BrowseRmsListener : SelectionAdapter
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BrowseRmsListener(OptionsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void widgetSelected(SelectionEvent e)
		{
			DirectoryDialog directoryDialog = new DirectoryDialog(OptionsDialog.GetOptionsShell(dialog));
			directoryDialog.setFilterPath(OptionsDialog.GetRmsFolderText(dialog).getText());
			string path = directoryDialog.open();
			// A null path means the dialog was cancelled, so the folder text and the list stay as
			// they were.
			if (path != null)
			{
				OptionsDialog.GetRmsFolderText(dialog).setText(path);
				OptionsDialog.InvokeRefreshRecordList(dialog);
			}
		}
	}
}
