using System.Runtime.CompilerServices;
using emulator.graphics2D.swt;

namespace emulator.ui.swt
{
	// Paints the logo's latest ripple frame on the About dialog's canvas; stops the animation once the canvas is gone.
	internal sealed class aZ : java.lang.Object, java.lang.Runnable
	{
		private RenderTask task;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal aZ(RenderTask task)
		{
			this.task = task;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			AboutDialog dialog = RenderTask.GetAboutDialog(task);
			// The canvas can be disposed between timer ticks. When it is, the timer is cancelled
			// and the effect cleared, so no frame is drawn on a dead canvas.
			if (AboutDialog.GetLogoCanvas(dialog).isDisposed())
			{
				AboutDialog.GetRenderTimer(dialog).cancel();
				AboutDialog.SetEffect(dialog, null);
				return;
			}
			SwtRenderer image = AboutDialog.GetTargetImage(dialog);
			// Copies the whole pixel buffer into the image before painting, with a scan length
			// equal to the width.
			image.setRGB(dialog.targetPixels, 0, image.getWidth(), 0, 0, image.getWidth(), image.getHeight(), true);
			image.Paint(dialog.canvasGc, 0, 0);
		}
	}
}
