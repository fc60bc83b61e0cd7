/*
 * Wraps an lcdui Image. Drawing onto it goes beginGraphics, then getGraphics2, then endGraphics,
 * and only works on mutable images.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	// IImage over javax.microedition.lcdui.Image; beginGraphics/endGraphics open and drop a Graphics on a mutable image.
	[SourceFile(null)]
	public sealed class MidpImage : java.lang.Object, IImage {
		internal javax.microedition.lcdui.Image image;

		private MidpGraphics graphics;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MidpImage(javax.microedition.lcdui.Image image) {
			this.image = image;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getHeight() {
			return image.getHeight();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void getRGB(int[] rgbData, int offset, int scanLength, int x, int y, int width, int height) {
			image.getRGB(rgbData, offset, scanLength, x, y, width, height);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getWidth() {
			return image.getWidth();
		}

		/// <summary>
		/// Null before beginGraphics and after endGraphics.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IGraphics getGraphics2() {
			return graphics;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void beginGraphics() {
			// lcdui throws on immutable images, such as those decoded from PNG bytes.
			graphics = new MidpGraphics(image.getGraphics());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void endGraphics() {
			graphics = null;
		}
	}
}
