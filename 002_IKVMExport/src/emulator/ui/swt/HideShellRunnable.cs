/*
 * Hides the widget that ad.ivp returns for the owner, then re-enables key handling on the emulator
 * screen. The screen must be an EmulatorScreen or the cast throws.
 */
using System.Runtime.CompilerServices;

namespace emulator.ui.swt
{
	internal sealed class HideShellRunnable : java.lang.Object, java.lang.Runnable
	{
		private ad owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal HideShellRunnable(ad owner)
		{
			this.owner = owner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			ad.ivp(owner).setVisible(false);
			((EmulatorScreen)Emulator.getEmulator().getScreen()).SetKeyEnabled(true);
		}
	}
}
