/*
 * Creates images through the lcdui Image factories, wrapping each new Image in a new MidpImage.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	// IImageFactory over the javax.microedition.lcdui.Image.createImage/createRGBImage factories.
	[SourceFile(null)]
	public sealed class MidpImageFactory : java.lang.Object, IImageFactory {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IImage createImage(int width, int height) {
			// Mutable and white-filled, so it can be drawn on through beginGraphics.
			return new MidpImage(javax.microedition.lcdui.Image.createImage(width, height));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IImage createImage(byte[] data, int offset, int length) {
			// Decodes PNG bytes (ImageLoader passes whole pack entries); the result is immutable.
			return new MidpImage(javax.microedition.lcdui.Image.createImage(data, offset, length));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IImage createImage(IImage source, int x, int y, int width, int height, int transform) {
			return new MidpImage(javax.microedition.lcdui.Image.createImage(((MidpImage)source).image, x, y, width, height, transform));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IImage createRGBImage(int[] rgb, int width, int height, bool processAlpha) {
			// With processAlpha true the top byte of each ARGB value is kept, so CachedDrawing's 0
			// alpha for colour -1 stays transparent.
			return new MidpImage(javax.microedition.lcdui.Image.createRGBImage(rgb, width, height, processAlpha));
		}
	}
}
