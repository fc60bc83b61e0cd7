/*
 * Keeps one 32-bit ARGB bitmap, either decoded from an image stream or created blank in a fill
 * colour. Pixel access goes through BitmapGraphics2D's ReadPixels and WritePixels, drawing goes
 * through a BitmapGraphics2D, and Paint draws the bitmap unscaled onto a GC. Pixel access and
 * Paint lock the object, the same lock EventQueue.paint holds while the MIDlet draws the screen
 * image.
 */
using System.Drawing;
using System.Drawing.Imaging;
using org.eclipse.swt.graphics;

namespace emulator.graphics2D.awt
{
	// The AWT flavour of an emulator image: a System.Drawing bitmap (java.awt is not here), shown on an SWT GC.
	public sealed class AwtRenderer : java.lang.Object, IImage
	{
		private Bitmap bitmap;

		public AwtRenderer(java.io.InputStream input)
		{
			java.io.ByteArrayOutputStream bytes = new java.io.ByteArrayOutputStream();
			byte[] buffer = new byte[8192];
			int n;
			// Reads to the end of the stream in 8 KB chunks; the stream is not closed here.
			while ((n = input.read(buffer)) > 0)
			{
				bytes.write(buffer, 0, n);
			}
			using (Bitmap loaded = new Bitmap(new System.IO.MemoryStream(bytes.toByteArray())))
			{
				// Redrawn into a new bitmap so the pixel format is always Format32bppArgb whatever
				// the file held; the decoded bitmap is disposed when the using block ends.
				this.bitmap = new Bitmap(loaded.Width, loaded.Height, PixelFormat.Format32bppArgb);
				using (Graphics g = Graphics.FromImage(this.bitmap))
				{
					g.DrawImage(loaded, new System.Drawing.Rectangle(0, 0, loaded.Width, loaded.Height), 0, 0, loaded.Width, loaded.Height, GraphicsUnit.Pixel);
				}
			}
		}

		public AwtRenderer(int width, int height, bool transparent, int color)
		{
			this.bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(this.bitmap))
			{
				// Alpha is 0 or 255 depending on transparent, and the alpha byte of color is
				// dropped, so 0x80FF0000 with transparent false gives red at alpha 255.
				g.Clear(System.Drawing.Color.FromArgb(transparent ? 0 : 255, System.Drawing.Color.FromArgb(color)));
			}
		}

		public IGraphics2D createGraphics()
		{
			// Creates a new Graphics and wrapper on each call.
			return new BitmapGraphics2D(this, Graphics.FromImage(this.bitmap));
		}

		public int getWidth()
		{
			return this.bitmap.Width;
		}

		public int getHeight()
		{
			return this.bitmap.Height;
		}

		public Bitmap getBitmap()
		{
			return this.bitmap;
		}

		public int[] getData()
		{
			lock (this)
			{
				// A fresh array whose row stride equals the width.
				int[] data = new int[this.getWidth() * this.getHeight()];
				BitmapGraphics2D.ReadPixels(this.bitmap, data, 0, this.getWidth(), 0, 0, this.getWidth(), this.getHeight());
				return data;
			}
		}

		public void getRGB(int[] rgb, int offset, int scanlength, int x, int y, int width, int height)
		{
			lock (this)
			{
				BitmapGraphics2D.ReadPixels(this.bitmap, rgb, offset, scanlength, x, y, width, height);
			}
		}

		public void setRGB(int[] rgb, int offset, int scanlength, int x, int y, int width, int height, bool processAlpha)
		{
			lock (this)
			{
				BitmapGraphics2D.WritePixels(this.bitmap, rgb, offset, scanlength, x, y, width, height, processAlpha);
			}
		}

		public void Paint(GC gc, int x, int y)
		{
			lock (this)
			{
				gc.handle.DrawImage(this.bitmap, new System.Drawing.Rectangle(x, y, this.bitmap.Width, this.bitmap.Height), 0, 0, this.bitmap.Width, this.bitmap.Height, GraphicsUnit.Pixel);
			}
		}
	}
}
