/*
 * Builds and caches MIDP fonts: getFont checks the face, style and size, packs them into one
 * Integer key and reuses the Font stored under it, so equal requests return the same object. A new
 * Font takes its pixel size from the emulator's options and wraps an AWT or SWT text image, chosen
 * by the graphics engine setting.
 */
using emulator;
using emulator.graphics2D;
using emulator.graphics2D.awt;
using emulator.graphics2D.swt;
using java.lang;

namespace javax.microedition.lcdui
{
	// MIDP Font over an emulator font: the face is the Options dialog's font, the sizes its small/medium/large sizes.
	public sealed class Font : Object
	{
		public const int FACE_SYSTEM = 0;

		public const int FACE_MONOSPACE = 32;

		public const int FACE_PROPORTIONAL = 64;

		public const int STYLE_PLAIN = 0;

		public const int SIZE_SMALL = 8;

		public const int SIZE_MEDIUM = 0;

		public const int SIZE_LARGE = 16;

		private static readonly java.util.Hashtable fonts = new java.util.Hashtable();

		private readonly IFont impl;

		private Font(int face, int style, int size)
		{
			IProperty options = Emulator.getEmulator().getProperty();
			int pixels = (size == SIZE_SMALL) ? options.getFontSmallSize() : ((size == SIZE_LARGE) ? options.getFontLargeSize() : options.getFontMediumSize());
			if (EmulatorState.graphics2DEngine == 1)
			{
				// style & 3 passes on only the two lowest style bits; bit 4 takes part only in the
				// cache key.
				this.impl = new AwtTextImage(options.getDefaultFontName(), pixels, style & 3);
			}
			else
			{
				this.impl = new SwtTextImage(options.getDefaultFontName(), pixels, style & 3);
			}
		}

		public static Font getFont(int face, int style, int size)
		{
			// Style may combine bits 1, 2 and 4; any higher bit throws.
			if ((face != FACE_SYSTEM && face != FACE_MONOSPACE && face != FACE_PROPORTIONAL) || (style & ~7) != 0 || (size != SIZE_SMALL && size != SIZE_MEDIUM && size != SIZE_LARGE))
			{
				throw new IllegalArgumentException();
			}
			// The lock keeps two threads from building and storing two Fonts for one key.
			lock (fonts)
			{
				// Example: monospace, plain, large gives 32 | 0 | (16 << 16) = 1048608.
				Integer key = new Integer(face | (style << 8) | (size << 16));
				Font font = (Font)fonts.get(key);
				if (font == null)
				{
					font = new Font(face, style, size);
					fonts.put(key, font);
				}
				return font;
			}
		}

		public static Font getDefaultFont()
		{
			return getFont(FACE_SYSTEM, STYLE_PLAIN, SIZE_MEDIUM);
		}

		public IFont getImpl()
		{
			return this.impl;
		}

		public int getHeight()
		{
			return this.impl.getHeight();
		}

		public int getBaselinePosition()
		{
			return this.impl.getAscent();
		}

		public int stringWidth(string str)
		{
			if (str == null)
			{
				throw new NullPointerException();
			}
			return this.impl.stringWidth(str);
		}
	}
}
