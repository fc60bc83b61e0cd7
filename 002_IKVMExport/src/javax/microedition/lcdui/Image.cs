/*
 * Creates MIDP images over emulator images. Only the blank image of a given size is mutable and
 * hands out Graphics; decoded, cropped, transformed and RGB images are immutable. Decoding picks
 * an AWT or SWT renderer by the graphics engine setting, and a transformed copy is rotated or
 * flipped through a System.Drawing bitmap.
 */
using emulator;
using emulator.graphics2D;
using emulator.graphics2D.awt;
using emulator.graphics2D.swt;
using java.io;
using java.lang;

namespace javax.microedition.lcdui
{
	// MIDP Image over an emulator image (SwtRenderer or AwtRenderer, as the emulator's newImage picks).
	public class Image : Object
	{
		private readonly IImage impl;

		private readonly bool mutable;

		private Image(IImage impl, bool mutable)
		{
			this.impl = impl;
			this.mutable = mutable;
		}

		public virtual IImage getImpl()
		{
			return this.impl;
		}

		public static Image createImage(int width, int height)
		{
			if (width <= 0 || height <= 0)
			{
				throw new IllegalArgumentException();
			}
			return new Image(Emulator.getEmulator().newImage(width, height, false, 16777215), true);
		}

		public static Image createImage(InputStream stream)
		{
			if (stream == null)
			{
				throw new NullPointerException();
			}
			try
			{
				if (EmulatorState.graphics2DEngine == 1)
				{
					return new Image(new AwtRenderer(stream), false);
				}
				return new Image(new SwtRenderer(stream), false);
			}
			catch (System.ArgumentException)
			{
				// Decoder failures raised as ArgumentException become IOException.
				throw new IOException("Image data cannot be decoded");
			}
		}

		public static Image createImage(byte[] imageData, int imageOffset, int imageLength)
		{
			try
			{
				// Copies only the given slice, so the decoder reads imageLength bytes starting at
				// imageOffset.
				byte[] data = new byte[imageLength];
				global::System.Array.Copy(imageData, imageOffset, data, 0, imageLength);
				return createImage(new ByteArrayInputStream(data));
			}
			catch (IOException)
			{
				// Bytes that cannot be decoded surface as IllegalArgumentException.
				throw new IllegalArgumentException();
			}
		}

		public static Image createImage(Image image, int x, int y, int width, int height, int transform)
		{
			// The region must be non-empty and inside the source image, and the transform must be
			// 0 to 7.
			if (width <= 0 || height <= 0 || x < 0 || y < 0 || x + width > image.getWidth() || y + height > image.getHeight() || transform < 0 || transform > 7)
			{
				throw new IllegalArgumentException();
			}
			int[] rgb = new int[width * height];
			// Reads the region row by row into a packed array one region-width wide.
			image.impl.getRGB(rgb, 0, width, x, y, width, height);
			int w = width;
			int h = height;
			if (transform != 0)
			{
				using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
				{
					// The pixels go through a 32-bit ARGB bitmap so that RotateFlip can apply the
					// transform; afterwards w and h hold the bitmap's new size, swapped for
					// quarter turns.
					BitmapGraphics2D.FillPixels(bitmap, rgb, 0, width, width, height, true);
					bitmap.RotateFlip(BitmapGraphics2D.RotateFlipOf(transform));
					w = bitmap.Width;
					h = bitmap.Height;
					BitmapGraphics2D.ReadPixels(bitmap, rgb, 0, w, 0, 0, w, h);
				}
			}
			IImage result = Emulator.getEmulator().newImage(w, h, true, 0);
			result.setRGB(rgb, 0, w, 0, 0, w, h, true);
			return new Image(result, false);
		}

		public static Image createRGBImage(int[] rgb, int width, int height, bool processAlpha)
		{
			if (rgb == null)
			{
				throw new NullPointerException();
			}
			if (width <= 0 || height <= 0)
			{
				throw new IllegalArgumentException();
			}
			// The array must hold at least width * height pixels; extra entries are ignored.
			if (width * height > rgb.Length)
			{
				throw new ArrayIndexOutOfBoundsException();
			}
			IImage result = Emulator.getEmulator().newImage(width, height, true, 0);
			result.setRGB(rgb, 0, width, 0, 0, width, height, processAlpha);
			return new Image(result, false);
		}

		public virtual Graphics getGraphics()
		{
			if (!this.mutable)
			{
				// Only images made by createImage(width, height) can be drawn on.
				throw new IllegalStateException();
			}
			// Every call makes a new Graphics in its reset state.
			return new Graphics(this.impl);
		}

		public virtual int getWidth()
		{
			return this.impl.getWidth();
		}

		public virtual int getHeight()
		{
			return this.impl.getHeight();
		}

		public virtual bool isMutable()
		{
			return this.mutable;
		}

		public virtual void getRGB(int[] rgbData, int offset, int scanlength, int x, int y, int width, int height)
		{
			// An empty region at a negative x or y still throws; an empty region inside the image
			// returns without reading anything.
			if (x < 0 || y < 0 || x + width > this.getWidth() || y + height > this.getHeight())
			{
				throw new IllegalArgumentException();
			}
			if (width <= 0 || height <= 0)
			{
				return;
			}
			this.impl.getRGB(rgbData, offset, scanlength, x, y, width, height);
		}
	}
}
