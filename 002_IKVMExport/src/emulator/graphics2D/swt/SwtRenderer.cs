/*
 * Wraps an SWT Image created without a device, either decoded from a stream or blank in a fill
 * colour, and works on its System.Drawing bitmap handle. That covers clearing, pixel access
 * through BitmapGraphics2D, and drawing through a BitmapGraphics2D over a new GC's handle. Pixel
 * access and Paint lock the object, as in AwtRenderer, so they wait for EventQueue.paint, which
 * locks the same image.
 */
using System.Drawing;
using System.Drawing.Imaging;
using org.eclipse.swt.graphics;

namespace emulator.graphics2D.swt
{
	// The SWT flavour of an emulator image: an SWT Image drawn on through an SWT GC.
	public sealed class SwtRenderer : java.lang.Object, IImage
	{
		private org.eclipse.swt.graphics.Image img;

		public SwtRenderer(java.io.InputStream input)
		{
			this.img = new org.eclipse.swt.graphics.Image(null, input);
		}

		public SwtRenderer(int width, int height, bool transparent, int color)
		{
			this.img = new org.eclipse.swt.graphics.Image(null, width, height);
			using (Graphics g = Graphics.FromImage(this.img.handle))
			{
				// Alpha is 0 or 255 depending on transparent, and the alpha byte of color is
				// ignored, as in AwtRenderer.
				g.Clear(System.Drawing.Color.FromArgb(transparent ? 0 : 255, System.Drawing.Color.FromArgb(color)));
			}
		}

		public IGraphics2D createGraphics()
		{
			// Each call opens a new GC on the image.
			return new BitmapGraphics2D(this, new GC(this.img).handle);
		}

		public int getWidth()
		{
			return this.img.handle.Width;
		}

		public int getHeight()
		{
			return this.img.handle.Height;
		}

		public Bitmap getBitmap()
		{
			return this.img.handle;
		}

		// A copy of the pixels as Java ints (setRGB writes pixels back).
		public int[] getData()
		{
			lock (this)
			{
				int[] data = new int[this.getWidth() * this.getHeight()];
				BitmapGraphics2D.ReadPixels(this.img.handle, data, 0, this.getWidth(), 0, 0, this.getWidth(), this.getHeight());
				return data;
			}
		}

		public void getRGB(int[] rgb, int offset, int scanlength, int x, int y, int width, int height)
		{
			lock (this)
			{
				BitmapGraphics2D.ReadPixels(this.img.handle, rgb, offset, scanlength, x, y, width, height);
			}
		}

		public void setRGB(int[] rgb, int offset, int scanlength, int x, int y, int width, int height, bool processAlpha)
		{
			lock (this)
			{
				BitmapGraphics2D.WritePixels(this.img.handle, rgb, offset, scanlength, x, y, width, height, processAlpha);
			}
		}

		public void Paint(GC gc, int x, int y)
		{
			lock (this)
			{
				// Drawn at x, y through SWT's drawImage, unscaled.
				gc.drawImage(this.img, x, y);
			}
		}
	}
}
