/*
 * AboutDialog schedules this timer task every 30 ms. Each run, on the timer's thread, passes the
 * dialog's source and target pixel arrays to the effect, then hands a new aZ wrapping this task to
 * RunnableDispatcher.a.
 */
using java.util;
using System.Runtime.CompilerServices;

namespace emulator.ui.swt
{
	internal sealed class RenderTask : TimerTask
	{
		private AboutDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static AboutDialog GetAboutDialog(RenderTask task)
		{
			return task.dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal RenderTask(AboutDialog dialog, aW unused)
			: this(dialog)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private RenderTask(AboutDialog dialog)
		{
			this.dialog = dialog;
		}

		/// <summary>
		/// Run task
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void run()
		{
			// The effect must already exist here; LoadLogo sets it before scheduling the timer.
			AboutDialog.GetEffect(dialog).a(dialog.sourcePixels, dialog.targetPixels);
			RunnableDispatcher.a(new aZ(this));
		}
	}
}
