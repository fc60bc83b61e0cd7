/*
 * Runnable that, when run, makes calls on its owner, sets one of the owner's widgets visible, and
 * then turns off key input on the emulator screen.
 */
using System;
namespace emulator.ui.swt
{
	internal sealed class DeferredShowRunnable : global::java.lang.Object, global::java.lang.Runnable
	{
		private global::emulator.ui.swt.ad owner;
		internal DeferredShowRunnable(global::emulator.ui.swt.ad owner)
		{
			this.owner = owner;
		}
		public void run()
		{
			// Both arguments are read from the owner when run executes, not when the runnable is
			// built.
			this.owner.a(global::emulator.ui.swt.ad.a(this.owner), global::emulator.ui.swt.ad.b(this.owner));
			global::emulator.ui.swt.ad.ivp(this.owner).setVisible(true);
			this.owner.a(global::emulator.ui.swt.ad.ivq(this.owner));
			((global::emulator.ui.swt.EmulatorScreen)(object)global::emulator.Emulator.getEmulator().getScreen()).SetKeyEnabled(false);
		}
	}
}
