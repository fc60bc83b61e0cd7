/*
 * Wraps a System.Drawing font sized in pixels and answers MIDP font metrics from it; string widths
 * come from BitmapGraphics2D.MeasureWidth.
 */
using System.Drawing;

namespace emulator.graphics2D.awt
{
	// The AWT flavour of an emulator font: a System.Drawing font of the given pixel size (java.awt is not here).
	public sealed class AwtTextImage : java.lang.Object, IFont
	{
		private System.Drawing.Font font;

		public AwtTextImage(string name, int size, int style)
		{
			FontStyle fontStyle = FontStyle.Regular;
			// Style bit 1 adds bold and bit 2 adds italic; other bits are ignored. Sizes below 1
			// become 1.
			if ((style & 1) != 0)
			{
				fontStyle |= FontStyle.Bold;
			}
			if ((style & 2) != 0)
			{
				fontStyle |= FontStyle.Italic;
			}
			this.font = new System.Drawing.Font(name, System.Math.Max(1, size), fontStyle, GraphicsUnit.Pixel);
		}

		public System.Drawing.Font getNativeFont()
		{
			return this.font;
		}

		public int getHeight()
		{
			return (int)System.Math.Ceiling(this.font.GetHeight());
		}

		public int getAscent()
		{
			FontFamily family = this.font.FontFamily;
			// Computed as size times the family's cell ascent over its em height, rounded up: size
			// 12 with 1854 over 2048 gives 10.86, so 11.
			return (int)System.Math.Ceiling(this.font.Size * family.GetCellAscent(this.font.Style) / family.GetEmHeight(this.font.Style));
		}

		public int stringWidth(string str)
		{
			return BitmapGraphics2D.MeasureWidth(this.font, str);
		}
	}
}
