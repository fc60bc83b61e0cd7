/*
 * Records a key for the Num1Key field. This happens only while controller combo index 0 is
 * selected and KeyCodeTable.a returns non-null for the code; the result then fills the field, and
 * its trimmed text goes to binding slot 1.
 */
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	internal sealed class Num1KeyListener : KeyAdapter
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Num1KeyListener(OptionsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void keyPressed(KeyEvent e)
		{
			// Clears SWT's KEYCODE_BIT (0x01000000), so a code of 16777217 becomes 1.
			e.keyCode &= -16777217;
			if (OptionsDialog.GetControllerCombo(dialog).getSelectionIndex() == 0 && KeyCodeTable.a(java.lang.String.valueOf(e.keyCode)) != null)
			{
				OptionsDialog.GetNum1KeyText(dialog).setText(KeyCodeTable.a(java.lang.String.valueOf(e.keyCode)));
				OptionsDialog.GetKeyBindings()[1] = java.lang.String.instancehelper_trim(OptionsDialog.GetNum1KeyText(dialog).getText());
			}
		}
	}
}
