/*
 * Shakes the emulator window while vibration lasts: the constructor stamps the start time, and run
 * loops until the duration passes or stopRequested is set. Each pass reads the shell's position,
 * sometimes posts a randomly offset move, then posts a move back. In screen mode 2 a pass only
 * sleeps, and at the end the screen's jitter reference is cleared.
 */
using System;
namespace emulator.ui.swt
{
	internal sealed class RandomJitterRunnable : global::java.lang.Object, global::java.lang.Runnable
	{
		/// <summary>
		/// Pass counter that spaces out the random offsets.
		/// </summary>
		internal int stepCounter;
		internal bool stopRequested;
		internal global::java.util.Random random;
		private global::emulator.ui.swt.EmulatorScreen screen;
		internal int targetX;
		internal int targetY;
		internal RandomJitterRunnable(global::emulator.ui.swt.EmulatorScreen screen)
		{
			this.screen = screen;
			global::emulator.ui.swt.EmulatorScreen.SetVibraStart(screen, global::java.lang.System.currentTimeMillis());
			this.stopRequested = false;
			this.random = new global::java.util.Random();
		}
		public void run()
		{
			// The old count is 10 on the first pass and 11 on the second, so the first offset
			// fires on pass two.
			this.stepCounter = 10;
			// A single reader instance is reused on every pass, and each pass refreshes its x and
			// y from the shell.
			global::emulator.ui.swt.WindowLocationRunnable location = new global::emulator.ui.swt.WindowLocationRunnable(this.screen, 0, 0, true);
			while (global::java.lang.System.currentTimeMillis() - global::emulator.ui.swt.EmulatorScreen.GetVibraStart(this.screen) < global::emulator.ui.swt.EmulatorScreen.GetVibraDuration(this.screen) && !this.stopRequested)
			{
				if (global::emulator.ui.swt.EmulatorScreen.GetScreenMode(this.screen) != 2)
				{
					global::emulator.ui.swt.RunnableDispatcher.a(location);
					this.targetX = location.x;
					this.targetY = location.y;
					// An offset fires when the old count exceeds 10 and then resets the count to
					// 0, so after the first offset one fires every 12th pass.
					int previous = this.stepCounter++;
					if (previous > 10)
					{
						// Java % keeps the dividend's sign, so each offset lies in -4..4; for
						// example, nextInt() = -7 gives -2.
						global::emulator.ui.swt.RunnableDispatcher.b(new global::emulator.ui.swt.WindowLocationRunnable(this.screen, this.targetX + (this.random.nextInt() % 5), this.targetY + (this.random.nextInt() % 5), false));
						this.stepCounter = 0;
					}
					// Posted on every pass, so the window returns to the position just read.
					global::emulator.ui.swt.RunnableDispatcher.b(new global::emulator.ui.swt.WindowLocationRunnable(this.screen, this.targetX, this.targetY, false));
				}
				try
				{
					global::java.lang.Thread.sleep(1L);
				}
				catch (global::java.lang.InterruptedException)
				{
				}
			}
			global::emulator.ui.swt.EmulatorScreen.SetJitter(this.screen, null);
		}
	}
}
