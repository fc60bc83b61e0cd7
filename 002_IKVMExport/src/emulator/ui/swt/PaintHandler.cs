/*
 * Paints an OptionsDialog's small preview image at the origin of the control being painted. The
 * image is built lazily on the first paint by calling InvokeUpdatePreviews with 4.
 * EmulatorState.graphics2DEngine picks which renderer type the preview is cast to: 0 for
 * SwtRenderer, 1 for AwtRenderer. Any other value paints nothing.
 */
using System.Runtime.CompilerServices;
using emulator.graphics2D.awt;
using emulator.graphics2D.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.@internal;

#pragma warning disable 108, 109, 219, 162

namespace emulator.ui.swt
{
	internal sealed class PaintHandler : java.lang.Object, PaintListener, SWTEventListener, java.util.EventListener
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PaintHandler(OptionsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void paintControl(PaintEvent e)
		{
			if (OptionsDialog.GetSmallPreviewImage(dialog) == null)
			{
				// Runs only while no preview exists, so later paints reuse the one already built.
				OptionsDialog.InvokeUpdatePreviews(dialog, 4);
			}
			if (EmulatorState.graphics2DEngine == 0)
			{
				((SwtRenderer)OptionsDialog.GetSmallPreviewImage(dialog)).Paint(e.gc, 0, 0);
				return;
			}
			if (EmulatorState.graphics2DEngine == 1)
			{
				((AwtRenderer)OptionsDialog.GetSmallPreviewImage(dialog)).Paint(e.gc, 0, 0);
			}
		}
	}
}
