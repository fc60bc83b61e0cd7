/*
 * Every text modification on the watched control asks the owning OptionsDialog to update its
 * previews, passing 7 to InvokeUpdatePreviews.
 */
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	internal sealed class TestTextModifyListener : java.lang.Object, ModifyListener
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TestTextModifyListener(OptionsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void modifyText(ModifyEvent e)
		{
			OptionsDialog.InvokeUpdatePreviews(dialog, 7);
		}
	}
}
