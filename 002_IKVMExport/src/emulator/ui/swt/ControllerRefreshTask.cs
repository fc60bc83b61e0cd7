/*
 * Assigns the game pad key pressed last to whichever key field of the options dialog has focus.
 * The controller combo's index picks the pad, and the focused field's position in a fixed list of
 * 19 fields picks the key slot. The key map is then rebuilt.
 */
using System.Runtime.CompilerServices;
using org.eclipse.swt.widgets;

namespace emulator.ui.swt
{
	internal sealed class ControllerRefreshTask : java.lang.Object, java.lang.Runnable
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ControllerRefreshTask(OptionsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			// Combo index minus one: index 0 is no pad, so index 2 means controller 1. Index 0
			// gives -1, and no selection gives -2; both return without change.
			int controller = OptionsDialog.GetControllerCombo(dialog).getSelectionIndex() - 1;
			if (controller < 0)
			{
				return;
			}
			// This order sets the slot passed to SetKeyName: 0–9 are the digits, 10 star, 11 hash,
			// 12–16 pad up, down, left, right and middle, 17 Lsk and 18 Rsk.
			Text[] keyTexts = new Text[]
			{
				OptionsDialog.GetNum0KeyText(dialog), OptionsDialog.GetNum1KeyText(dialog), OptionsDialog.GetNum2KeyText(dialog),
				OptionsDialog.GetNum3KeyText(dialog), OptionsDialog.GetNum4KeyText(dialog), OptionsDialog.GetNum5KeyText(dialog),
				OptionsDialog.GetNum6KeyText(dialog), OptionsDialog.GetNum7KeyText(dialog), OptionsDialog.GetNum8KeyText(dialog),
				OptionsDialog.GetNum9KeyText(dialog), OptionsDialog.GetKeyStarText(dialog), OptionsDialog.GetKeyHashText(dialog),
				OptionsDialog.GetPadUpKeyText(dialog), OptionsDialog.GetPadDownKeyText(dialog), OptionsDialog.GetPadLeftKeyText(dialog),
				OptionsDialog.GetPadRightKeyText(dialog), OptionsDialog.GetPadMiddleKeyText(dialog), OptionsDialog.GetKeyMapLskText(dialog),
				OptionsDialog.GetKeyMapRskText(dialog)
			};
			for (int i = 0; i < keyTexts.Length; i++)
			{
				if (keyTexts[i].isFocusControl())
				{
					GamepadInput.SetKeyName(controller, i, GamepadInput.GetLastKey());
					OptionsDialog.InvokeUpdateKeyMap(dialog);
					// Only the first focused field is set; with no field focused, nothing changes.
					return;
				}
			}
		}
	}
}
