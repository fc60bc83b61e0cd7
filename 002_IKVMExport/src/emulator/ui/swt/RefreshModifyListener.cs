/*
 * Any text modification in the watched control makes the OptionsDialog refresh its previews
 * through InvokeUpdatePreviews with argument 2. The event details are ignored.
 */
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	internal sealed class RefreshModifyListener : java.lang.Object, ModifyListener
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal RefreshModifyListener(OptionsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void modifyText(ModifyEvent e)
		{
			OptionsDialog.InvokeUpdatePreviews(dialog, 2);
		}
	}
}
