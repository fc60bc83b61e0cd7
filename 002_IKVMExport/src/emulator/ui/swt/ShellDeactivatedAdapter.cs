/*
 * When the emulator's shell is deactivated, calls ReleaseKey for every index marked true in the
 * screen's held-keys array.
 */
namespace emulator.ui.swt
{
	internal sealed class ShellDeactivatedAdapter : global::org.eclipse.swt.events.ShellAdapter
	{
		private global::emulator.ui.swt.EmulatorScreen screen;
		internal ShellDeactivatedAdapter(global::emulator.ui.swt.EmulatorScreen screen)
		{
			this.screen = screen;
		}
		public sealed override void shellDeactivated(global::org.eclipse.swt.events.ShellEvent e)
		{
			int index;
			// Walks from the last index down to 0 and re-fetches the array at each step and check.
			for (index = global::emulator.ui.swt.EmulatorScreen.GetKeysHeld(this.screen).Length - 1; index >= 0; index--)
			{
				if (global::emulator.ui.swt.EmulatorScreen.GetKeysHeld(this.screen)[index])
				{
					this.screen.ReleaseKey(index);
				}
			}
		}
	}
}
