/*
 * Copies an EmulatorScreen's status text into its status label. The text is read inside run, so
 * the label shows the value current when the runnable executes, not when it was created.
 */
using System.Runtime.CompilerServices;

#pragma warning disable 108, 109, 219, 162

namespace emulator.ui.swt
{
	internal sealed class LabelUpdater : java.lang.Object, java.lang.Runnable
	{
		private EmulatorScreen screen;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LabelUpdater(EmulatorScreen screen)
		{
			this.screen = screen;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			EmulatorScreen.GetStatusLabel(screen).setText(EmulatorScreen.GetStatusText(screen));
		}
	}
}
