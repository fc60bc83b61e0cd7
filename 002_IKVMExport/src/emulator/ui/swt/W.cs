/*
 * When run, gets the target from the held RedrawLoopRunnable, passes it through ControlHost.iwx
 * and redraws what that returns.
 */
namespace emulator.ui.swt
{
	internal sealed class W : global::java.lang.Object, global::java.lang.Runnable
	{
		private global::emulator.ui.swt.RedrawLoopRunnable runnable;
		internal W(global::emulator.ui.swt.RedrawLoopRunnable runnable)
		{
			this.runnable = runnable;
		}
		public void run()
		{
			global::emulator.ui.swt.ControlHost.iwx(global::emulator.ui.swt.RedrawLoopRunnable.GetTarget(this.runnable)).redraw();
		}
	}
}
