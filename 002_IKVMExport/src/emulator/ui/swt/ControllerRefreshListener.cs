/*
 * Turns game pad input on, then refreshes the options dialog's controller list, each time this
 * listener's widget is selected.
 */
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	internal sealed class ControllerRefreshListener : SelectionAdapter
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ControllerRefreshListener(OptionsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void widgetSelected(SelectionEvent e)
		{
			GamepadInput.SetEnabled(true);
			OptionsDialog.InvokeRefreshControllerList(dialog);
		}
	}
}
