using System.Runtime.CompilerServices;
using game.platform;
using IKVM.Attributes;
using java.util;

#pragma warning disable CS0109

namespace App.Widgets.Animation {
	// Gradients drawn through images kept by their colours and size (cleared when the screen changes),
	// and tinted copies of images (the colours of a bitmap font). A colour of -1 is transparent.
	[SourceFile(null)]
	public sealed class CachedDrawing : java.lang.Object {
		public static bool FillCacheEnabled;

		private static Hashtable cache;

		// A gradient from color1 to color2 over w x h at (x, y): left to right when horizontal, else top to bottom.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DrawCachedShape(IGraphics g, int color1, int color2, int x, int y, int w, int h, bool horizontal) {
			if (w <= 0 || h <= 0) {
				return;
			}
			string key = new java.lang.StringBuilder().append(color1).append(",").append(color2).append(",").append(w).append(",").append(h).append(",").append(horizontal).toString();
			IImage image = (IImage)cache.get(key);
			if (image == null) {
				int[] rgb = new int[w * h];
				int steps = horizontal ? w : h;
				for (int i = 0; i < steps; i++) {
					int color = Blend(color1, color2, i, steps);
					for (int j = 0; j < (horizontal ? h : w); j++) {
						rgb[horizontal ? (j * w + i) : (i * w + j)] = color;
					}
				}
				image = DriverManager.imageFactory.createRGBImage(rgb, w, h, true);
				cache.put(key, image);
			}
			g.drawImage(image, x, y, 20);
		}

		// A vertical gradient from color1 (top) to color2 over w x h, as if it ran over fullHeight.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void FillBackground(IGraphics g, int color1, int color2, int w, int h, int fullWidth, int fullHeight) {
			if (FillCacheEnabled) {
				DrawCachedShape(g, color1, color2, 0, 0, w, h, false);
				return;
			}
			for (int y = 0; y < h; y++) {
				g.setColor(Blend(color1, color2, y, fullHeight) & 0xFFFFFF);
				g.drawLine(0, y, w, y);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IImage TintImage(IImage image, int color) {
			if (image == null) {
				return null;
			}
			int w = image.getWidth();
			int h = image.getHeight();
			int[] rgb = new int[w * h];
			image.getRGB(rgb, 0, w, 0, 0, w, h);
			for (int i = 0; i < rgb.Length; i++) {
				if ((rgb[i] & unchecked((int)0xFF000000)) != 0) {
					rgb[i] = (rgb[i] & unchecked((int)0xFF000000)) | (color & 0xFFFFFF);
				}
			}
			return DriverManager.imageFactory.createRGBImage(rgb, w, h, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ClearCaches() {
			cache.clear();
		}

		// ARGB of step i of steps between two colours (-1: transparent).
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int Blend(int color1, int color2, int i, int steps) {
			int a1 = (color1 == -1) ? 0 : 255;
			int a2 = (color2 == -1) ? 0 : 255;
			int c1 = (color1 == -1) ? color2 : color1;
			int c2 = (color2 == -1) ? color1 : color2;
			int d = (steps > 1) ? (steps - 1) : 1;
			int a = a1 + (a2 - a1) * i / d;
			int r = ((c1 >> 16) & 0xFF) + (((c2 >> 16) & 0xFF) - ((c1 >> 16) & 0xFF)) * i / d;
			int gr = ((c1 >> 8) & 0xFF) + (((c2 >> 8) & 0xFF) - ((c1 >> 8) & 0xFF)) * i / d;
			int b = (c1 & 0xFF) + ((c2 & 0xFF) - (c1 & 0xFF)) * i / d;
			return (a << 24) | (r << 16) | (gr << 8) | b;
		}

		static CachedDrawing() {
			FillCacheEnabled = true;
			cache = new Hashtable();
		}
	}
}
