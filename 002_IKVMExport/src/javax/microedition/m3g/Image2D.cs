/*
 * Holds a 2D pixel array in one of five formats (ALPHA, LUMINANCE, LUMINANCE_ALPHA, RGB, RGBA),
 * packed row by row with BytesPerPixel bytes per pixel. Four constructors fill imageData in
 * different ways: from an lcdui Image through ConvertPixels, as a blank opaque buffer, by palette
 * lookup, or by copying raw bytes. Only the blank (format, width, height) constructor makes a
 * mutable image, and set writes only into mutable images. duplicateObject gives each copy its own
 * pixel buffer.
 */
using System;
namespace javax.microedition.m3g
{
	public class Image2D : Object3D
	{
		/// <summary>
		/// Format codes run consecutively from 96 to 100, so IsValidFormat only needs to check the
		/// two ends of the range.
		/// </summary>
		public const int ALPHA = 96;
		public const int LUMINANCE = 97;
		public const int LUMINANCE_ALPHA = 98;
		public const int RGB = 99;
		public const int RGBA = 100;
		private int format;
		private int width;
		private int height;
		/// <summary>
		/// Row-major with no padding: pixel (x, y) starts at byte (y * width + x) * bytes per
		/// pixel.
		/// </summary>
		private byte[] imageData;
		private bool mutable;
		/// <summary>
		/// Shared by every instance: a row of 0xFF bytes that the blank constructor reuses. It is
		/// grown when a wider row is needed and is never shrunk.
		/// </summary>
		private static byte[] opaqueRow;
		public virtual int getHeight()
		{
			return height;
		}

		public virtual int getWidth()
		{
			return width;
		}

		public virtual int getFormat()
		{
			return format;
		}

		/// <summary>
		/// Returns the internal array itself, so any write through it changes this image directly.
		/// </summary>
		public byte[] getImageData()
		{
			return imageData;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Image2D(int format, object image)
			: base()
		{
			if (null == image)
			{
				throw new java.lang.NullPointerException();
			}
			if (!IsValidFormat(format))
			{
				throw new java.lang.IllegalArgumentException();
			}
			// Only lcdui Image sources are accepted; any other object type falls through to the
			// IllegalArgumentException below.
			if (image is javax.microedition.lcdui.Image)
			{
				javax.microedition.lcdui.Image source = (javax.microedition.lcdui.Image)image;
				width = source.getWidth();
				height = source.getHeight();
				mutable = false;
				this.format = format;
				// The source's mutability is passed as the opaque flag. A mutable source therefore
				// gets alpha 255 everywhere, and in ALPHA format it stores averaged color instead
				// of its alpha channel.
				imageData = ConvertPixels(format, source.getImpl().getData(), source.isMutable());
				return;
			}
			throw new java.lang.IllegalArgumentException();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void @set(int x, int y, int areaWidth, int areaHeight, byte[] image)
		{
			if (null == image)
			{
				throw new java.lang.NullPointerException();
			}
			// Only mutable images from the (format, width, height) constructor can be written, and
			// the area must be non-empty and lie fully inside the image.
			if (!mutable || x < 0 || y < 0 || areaWidth <= 0 || areaHeight <= 0 || x + areaWidth > width || y + areaHeight > height)
			{
				throw new java.lang.IllegalArgumentException();
			}
			int bpp = getBpp();
			// The source is packed at areaWidth * bpp bytes per row and has no stride of its own.
			if (image.Length < areaWidth * areaHeight * bpp)
			{
				throw new java.lang.IllegalArgumentException();
			}
			for (int row = 0; row < areaHeight; row++)
			{
				// Copies one row per step. Example: width 10, RGB (3 bytes), x 2, y 1: row 0 lands
				// at (1 * 10 + 2) * 3 = 36 and takes areaWidth * 3 bytes starting at image offset
				// 0.
				global::System.Array.Copy(image, row * areaWidth * bpp, imageData, ((y + row) * width + x) * bpp, areaWidth * bpp);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Image2D(int format, int width, int height)
			: base()
		{
			if (width <= 0 || height <= 0 || !IsValidFormat(format))
			{
				throw new java.lang.IllegalArgumentException();
			}
			this.width = width;
			this.height = height;
			mutable = true;
			this.format = format;
			int rowSize = width * BytesPerPixel(format);
			imageData = new byte[rowSize * height];
			// The shared row is rebuilt only when it is missing or too short. A longer row left by
			// an earlier, wider image is reused, since only its first rowSize bytes are copied.
			if (null == opaqueRow || opaqueRow.Length < rowSize)
			{
				opaqueRow = new byte[rowSize];
				for (int j = rowSize - 1; j >= 0; j += -1)
				{
					opaqueRow[j] = unchecked((byte)(-1));
				}
			}
			// Every byte is 0xFF, so each channel starts at full intensity and full alpha.
			for (int j = 0; j < height; j++)
			{
				global::System.Array.Copy(opaqueRow, 0, imageData, j * rowSize, rowSize);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Image2D(int format, int width, int height, byte[] image, byte[] palette)
			: base()
		{
			if (null == image || null == palette)
			{
				throw new java.lang.NullPointerException();
			}
			int pixelCount = width * height;
			// image holds one palette index byte per pixel, so it needs at least width * height
			// entries.
			if (width <= 0 || height <= 0 || !IsValidFormat(format) || image.Length < pixelCount)
			{
				throw new java.lang.IllegalArgumentException();
			}
			int bpp = BytesPerPixel(format);
			// A palette of 256 or more entries passes as is; a shorter one must hold a whole
			// number of entries.
			if (palette.Length < 256 * bpp)
			{
				if (palette.Length % bpp != 0)
				{
					throw new java.lang.IllegalArgumentException();
				}
			}
			this.width = width;
			this.height = height;
			mutable = false;
			this.format = format;
			imageData = new byte[pixelCount * bpp];
			for (int k = 0; k < pixelCount; k++)
			{
				// Each index byte, read as 0 to 255, selects bpp bytes from the palette. Example:
				// in RGB, index 5 copies palette bytes 15 to 17 into the pixel's slot.
				global::System.Array.Copy(palette, image[k] * bpp, imageData, k * bpp, bpp);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Image2D(int format, int width, int height, byte[] image)
			: base()
		{
			if (null == image)
			{
				throw new java.lang.NullPointerException();
			}
			if (width <= 0 || height <= 0 || !IsValidFormat(format))
			{
				throw new java.lang.IllegalArgumentException();
			}
			int size = width * height * BytesPerPixel(format);
			// Longer arrays are allowed. Only the first width * height * bpp bytes are copied, so
			// later changes to image do not affect this object.
			if (image.Length < size)
			{
				throw new java.lang.IllegalArgumentException();
			}
			this.width = width;
			this.height = height;
			mutable = false;
			this.format = format;
			imageData = new byte[size];
			global::System.Array.Copy(image, 0, imageData, 0, size);
		}

		public virtual bool isMutable()
		{
			return mutable;
		}

		private static bool IsValidFormat(int format)
		{
			return format >= ALPHA && format <= RGBA;
		}

		/// <summary>
		/// Turns packed int pixels into bytes of the given format, reading alpha from bits 24-31,
		/// red from 16-23, green from 8-15 and blue from 0-7. Pixel order is kept; the loops just
		/// run from the end.
		/// </summary>
		private static byte[] ConvertPixels(int format, int[] pixels, bool opaque)
		{
			byte[] barr = (byte[])null;
			int j = pixels.Length;
			int k;
			if (opaque)
			{
				// Opaque path: alpha is never read. ALPHA and LUMINANCE both store the color
				// average, and any alpha byte written is 255.
				switch (format)
				{
					case ALPHA:
					case LUMINANCE:
						{
							barr = new byte[j];
							for (k = j - 1; k >= 0; k += -1)
							{
								// Luminance is the plain average of red, green and blue. Example:
								// 0x00FF8040 gives (255 + 128 + 64) / 3 = 149.
								barr[k] = unchecked((byte)((((pixels[k] >> 16 & 255) + (pixels[k] >> 8 & 255) + (pixels[k] & 255)) / 3 & 255)));
							}
							break;
						}

					case LUMINANCE_ALPHA:
						{
							barr = new byte[j * 2];
							for (k = j - 1; k >= 0; k += -1)
							{
								barr[k * 2] = unchecked((byte)((((pixels[k] >> 16 & 255) + (pixels[k] >> 8 & 255) + (pixels[k] & 255)) / 3 & 255)));
								barr[k * 2 + 1] = unchecked((byte)(-1));
							}
							break;
						}

					case RGB:
						{
							barr = new byte[j * 3];
							for (k = j - 1; k >= 0; k += -1)
							{
								barr[k * 3] = unchecked((byte)(pixels[k] >> 16 & 255));
								barr[k * 3 + 1] = unchecked((byte)(pixels[k] >> 8 & 255));
								barr[k * 3 + 2] = unchecked((byte)(pixels[k] & 255));
							}
							break;
						}

					case RGBA:
						{
							barr = new byte[j * 4];
							for (k = j - 1; k >= 0; k += -1)
							{
								barr[k * 4] = unchecked((byte)(pixels[k] >> 16 & 255));
								barr[k * 4 + 1] = unchecked((byte)(pixels[k] >> 8 & 255));
								barr[k * 4 + 2] = unchecked((byte)(pixels[k] & 255));
								barr[k * 4 + 3] = unchecked((byte)(-1));
							}
							break;
						}
				}
			}
			else
			{
				// Non-opaque path: alpha comes from the top byte of each pixel.
				switch (format)
				{
					case ALPHA:
						{
							barr = new byte[j];
							for (k = j - 1; k >= 0; k += -1)
							{
								barr[k] = unchecked((byte)(pixels[k] >> 24 & 255));
							}
							break;
						}

					case LUMINANCE:
						{
							barr = new byte[j];
							for (k = j - 1; k >= 0; k += -1)
							{
								barr[k] = unchecked((byte)((((pixels[k] >> 16 & 255) + (pixels[k] >> 8 & 255) + (pixels[k] & 255)) / 3 & 255)));
							}
							break;
						}

					case LUMINANCE_ALPHA:
						{
							barr = new byte[j * 2];
							for (k = j - 1; k >= 0; k += -1)
							{
								barr[k * 2] = unchecked((byte)((((pixels[k] >> 16 & 255) + (pixels[k] >> 8 & 255) + (pixels[k] & 255)) / 3 & 255)));
								barr[k * 2 + 1] = unchecked((byte)(pixels[k] >> 24 & 255));
							}
							break;
						}

					case RGB:
						{
							barr = new byte[j * 3];
							for (k = j - 1; k >= 0; k += -1)
							{
								barr[k * 3] = unchecked((byte)(pixels[k] >> 16 & 255));
								barr[k * 3 + 1] = unchecked((byte)(pixels[k] >> 8 & 255));
								barr[k * 3 + 2] = unchecked((byte)(pixels[k] & 255));
							}
							break;
						}

					case RGBA:
						{
							barr = new byte[j * 4];
							for (k = j - 1; k >= 0; k += -1)
							{
								barr[k * 4] = unchecked((byte)(pixels[k] >> 16 & 255));
								barr[k * 4 + 1] = unchecked((byte)(pixels[k] >> 8 & 255));
								barr[k * 4 + 2] = unchecked((byte)(pixels[k] & 255));
								barr[k * 4 + 3] = unchecked((byte)(pixels[k] >> 24 & 255));
							}
							break;
						}
				}
			}
			// Null here only for a format outside the five cases, which the constructor rejects
			// before calling.
			return barr;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int BytesPerPixel(int format)
		{
			switch (format)
			{
				case ALPHA:
				case LUMINANCE:
					{
						return 1;
					}

				case LUMINANCE_ALPHA:
					{
						return 2;
					}

				case RGB:
					{
						return 3;
					}

				case RGBA:
					{
						return 4;
					}

				// Reached for any code outside 96 to 100.
				default:
					{
						throw new java.lang.IllegalArgumentException();
					}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int getBpp()
		{
			return BytesPerPixel(format);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override Object3D duplicateObject()
		{
			Image2D @object;
			(@object = (Image2D)base.duplicateObject()).imageData = (byte[])imageData.Clone();
			return @object;
		}
	}
}
