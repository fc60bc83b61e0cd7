/*
 * Rebuilds the options dialog's key map on every modify event from a watched text field, by
 * calling OptionsDialog.InvokeUpdateKeyMap.
 */
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	internal sealed class ControllerModifyListener : java.lang.Object, ModifyListener
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ControllerModifyListener(OptionsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void modifyText(ModifyEvent e)
		{
			OptionsDialog.InvokeUpdateKeyMap(dialog);
		}
	}
}
