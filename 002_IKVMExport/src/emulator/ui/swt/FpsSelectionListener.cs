/*
 * Copies the FPS slider's position into EmulatorState.frameRate and relabels the slider, reading
 * both widgets through OptionsDialog's static accessors.
 */
using System.Runtime.CompilerServices;
using java.lang;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	internal sealed class FpsSelectionListener : SelectionAdapter
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FpsSelectionListener(OptionsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void widgetSelected(SelectionEvent e)
		{
			EmulatorState.frameRate = OptionsDialog.GetFpsScale(dialog).getSelection();
			// The label shows the number up to 50 and ∞ above it: a selection of 30 gives "Max
			// FPS: 30", and 51 gives "Max FPS: ∞".
			OptionsDialog.GetFpsLabel(dialog).setText(new StringBuffer().append(Localization.GetLocalizedString("OPTION_CUSTOM_MAX_FPS", "Max FPS:")).append(" ").append((EmulatorState.frameRate <= 50) ? String.valueOf(EmulatorState.frameRate) : "∞").toString());
		}
	}
}
