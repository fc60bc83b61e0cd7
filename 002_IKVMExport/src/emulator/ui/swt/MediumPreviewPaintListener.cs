/*
 * Paints the options dialog's medium preview image on each paint event. When no image exists yet,
 * it calls InvokeUpdatePreviews(dialog, 2) first and then reads the image again.
 */
using System.Runtime.CompilerServices;
using emulator.graphics2D.awt;
using emulator.graphics2D.swt;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	internal sealed class MediumPreviewPaintListener : java.lang.Object, PaintListener
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal MediumPreviewPaintListener(OptionsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void paintControl(PaintEvent e)
		{
			if (OptionsDialog.GetMediumPreviewImage(dialog) == null)
			{
				OptionsDialog.InvokeUpdatePreviews(dialog, 2);
			}
			// The cast follows graphics2DEngine: 0 paints as SwtRenderer, 1 as AwtRenderer, and
			// any other value paints nothing.
			if (EmulatorState.graphics2DEngine == 0)
			{
				((SwtRenderer)OptionsDialog.GetMediumPreviewImage(dialog)).Paint(e.gc, 0, 0);
				return;
			}
			if (EmulatorState.graphics2DEngine == 1)
			{
				((AwtRenderer)OptionsDialog.GetMediumPreviewImage(dialog)).Paint(e.gc, 0, 0);
			}
		}
	}
}
