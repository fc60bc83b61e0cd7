/*
 * Runnable that either reads the emulator shell's location into x and y or moves the shell to x
 * and y, depending on readFromWindow; RandomJitterRunnable creates one reader and many movers.
 */
using System;
namespace emulator.ui.swt
{
	internal sealed class WindowLocationRunnable : global::java.lang.Object, global::java.lang.Runnable
	{
		internal int x;
		internal int y;
		internal bool readFromWindow;
		private global::emulator.ui.swt.EmulatorScreen screen;
		internal WindowLocationRunnable(global::emulator.ui.swt.EmulatorScreen screen, int x, int y, bool readFromWindow)
		{
			this.screen = screen;
			this.x = x;
			this.y = y;
			this.readFromWindow = readFromWindow;
		}
		public void run()
		{
			if (this.readFromWindow)
			{
				// Read mode overwrites the x and y passed to the constructor.
				this.x = global::emulator.ui.swt.EmulatorScreen.GetShell(this.screen).getLocation().x;
				this.y = global::emulator.ui.swt.EmulatorScreen.GetShell(this.screen).getLocation().y;
			}
			else
			{
				global::emulator.ui.swt.EmulatorScreen.GetShell(this.screen).setLocation(this.x, this.y);
			}
		}
	}
}
