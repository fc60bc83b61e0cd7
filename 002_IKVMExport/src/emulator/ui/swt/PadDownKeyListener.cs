/*
 * Records a key for the PadDownKey field. This happens only while controller combo index 0 is
 * selected and KeyCodeTable.a returns non-null for the code; the result then fills the field, and
 * its trimmed text goes to binding slot 13.
 */
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	internal sealed class PadDownKeyListener : KeyAdapter
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PadDownKeyListener(OptionsDialog dialog)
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
				OptionsDialog.GetPadDownKeyText(dialog).setText(KeyCodeTable.a(java.lang.String.valueOf(e.keyCode)));
				OptionsDialog.GetKeyBindings()[13] = java.lang.String.instancehelper_trim(OptionsDialog.GetPadDownKeyText(dialog).getText());
			}
		}
	}
}
