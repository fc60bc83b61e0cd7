/*
 * Text metrics come from one pixel-sized System.Drawing font, built from the family and style of
 * the SWT font's handle. Height and ascent are rounded up to whole pixels, and string widths are
 * measured by BitmapGraphics2D.MeasureWidth.
 */
namespace emulator.graphics2D.swt
{
	// The SWT flavour of an emulator font: an SWT Font (size in pixels), measured as BitmapGraphics2D draws it.
	public sealed class SwtTextImage : java.lang.Object, IFont
	{
		private org.eclipse.swt.graphics.Font font;

		private System.Drawing.Font pixelFont;

		public SwtTextImage(string name, int size, int style)
		{
			this.font = new org.eclipse.swt.graphics.Font(null, name, size, style);
			this.pixelFont = new System.Drawing.Font(this.font.handle.FontFamily, size, this.font.handle.Style, System.Drawing.GraphicsUnit.Pixel);
		}

		public System.Drawing.Font getNativeFont()
		{
			return this.pixelFont;
		}

		public int getHeight()
		{
			return (int)System.Math.Ceiling(this.pixelFont.GetHeight());
		}

		public int getAscent()
		{
			System.Drawing.FontFamily family = this.pixelFont.FontFamily;
			// The ascent is the font size scaled by cell ascent over em height, then rounded up.
			// For example, size 12 with a cell ascent of 1500 and an em height of 2048 gives 8.79,
			// which returns 9.
			return (int)System.Math.Ceiling(this.pixelFont.Size * family.GetCellAscent(this.pixelFont.Style) / family.GetEmHeight(this.pixelFont.Style));
		}

		public int stringWidth(string str)
		{
			return BitmapGraphics2D.MeasureWidth(this.pixelFont, str);
		}
	}
}
