/*
 * Each text modification in the control it listens to calls OptionsDialog.InvokeUpdatePreviews on
 * the owning dialog with the fixed argument 4.
 */
using System;
namespace emulator.ui.swt
{
	internal sealed class ModifyTextListener : global::java.lang.Object, global::org.eclipse.swt.events.ModifyListener
	{
		private global::emulator.ui.swt.OptionsDialog dialog;
		internal ModifyTextListener(global::emulator.ui.swt.OptionsDialog dialog)
		{
			this.dialog = dialog;
		}
		public void modifyText(global::org.eclipse.swt.events.ModifyEvent e)
		{
			global::emulator.ui.swt.OptionsDialog.InvokeUpdatePreviews(this.dialog, 4);
		}
	}
}
