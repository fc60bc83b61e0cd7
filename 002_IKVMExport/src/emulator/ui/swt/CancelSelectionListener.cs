/*
 * Closes the options dialog by disposing its shell when this listener's widget is selected, with
 * no other action.
 */
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	internal sealed class CancelSelectionListener : SelectionAdapter
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CancelSelectionListener(OptionsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void widgetSelected(SelectionEvent e)
		{
			OptionsDialog.GetOptionsShell(dialog).dispose();
		}
	}
}
