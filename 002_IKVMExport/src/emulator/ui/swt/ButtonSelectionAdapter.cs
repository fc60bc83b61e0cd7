/*
 * Forwards a button click to the settings dialog: on selection it fetches the dialog's runnable
 * with SettingsDialog.GetRunnable and passes it to RunnableDispatcher.b.
 */
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

#pragma warning disable 108, 109, 219, 162

namespace emulator.ui.swt
{
	internal sealed class ButtonSelectionAdapter : SelectionAdapter
	{
		private SettingsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ButtonSelectionAdapter(SettingsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void widgetSelected(SelectionEvent e)
		{
			RunnableDispatcher.b(SettingsDialog.GetRunnable(dialog));
		}
	}
}
