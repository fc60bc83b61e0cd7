/*
 * Applies only when the controller combo's first entry is selected and KeyCodeTable.a names the
 * pressed key. That name is then put in the num-3 text box and stored as key binding 3.
 */
using System;
using emulator;
namespace emulator.ui.swt
{
	internal sealed class KeyCode3Adapter : global::org.eclipse.swt.events.KeyAdapter
	{
		private global::emulator.ui.swt.OptionsDialog dialog;
		internal KeyCode3Adapter(global::emulator.ui.swt.OptionsDialog dialog)
		{
			this.dialog = dialog;
		}
		public sealed override void keyPressed(global::org.eclipse.swt.events.KeyEvent e)
		{
			// Drops bit 24 and keeps every other bit, so 0x01000005 becomes 5.
			e.keyCode &= -16777217;
			if (global::emulator.ui.swt.OptionsDialog.GetControllerCombo(this.dialog).getSelectionIndex() == 0 && global::emulator.KeyCodeTable.a(global::java.lang.String.valueOf(e.keyCode)) != null)
			{
				global::emulator.ui.swt.OptionsDialog.GetNum3KeyText(this.dialog).setText(global::emulator.KeyCodeTable.a(global::java.lang.String.valueOf(e.keyCode)));
				global::emulator.ui.swt.OptionsDialog.GetKeyBindings()[3] = global::java.lang.String.instancehelper_trim(global::emulator.ui.swt.OptionsDialog.GetNum3KeyText(this.dialog).getText());
			}
		}
	}
}
