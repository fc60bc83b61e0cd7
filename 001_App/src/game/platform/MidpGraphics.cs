/*
 * Wraps an lcdui Graphics and forwards each drawing call unchanged, unwrapping image and font
 * arguments to their lcdui objects. MidpCanvas creates one with a null Graphics and sets g before
 * each paint; MidpImage.beginGraphics creates one over a mutable image.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	// IGraphics over javax.microedition.lcdui.Graphics.
	[SourceFile(null)]
	public sealed class MidpGraphics : java.lang.Object, IGraphics {
		/// <summary>
		/// Written by MidpCanvas.paint; every call here throws while it is still null.
		/// </summary>
		internal javax.microedition.lcdui.Graphics g;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MidpGraphics(javax.microedition.lcdui.Graphics g) {
			this.g = g;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void clipRect(int x, int y, int width, int height) {
			// Intersects with the current clip, while setClip replaces it outright.
			g.clipRect(x, y, width, height);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void drawImage(IImage image, int x, int y, int anchor) {
			// The image must come from MidpImageFactory, else the cast throws; anchor 20 as
			// CachedDrawing passes is TOP (16) | LEFT (4).
			g.drawImage(((MidpImage)image).image, x, y, anchor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void drawLine(int x1, int y1, int x2, int y2) {
			g.drawLine(x1, y1, x2, y2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void drawRect(int x, int y, int width, int height) {
			g.drawRect(x, y, width, height);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight) {
			g.drawRoundRect(x, y, width, height, arcWidth, arcHeight);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void drawString(string text, int x, int y, int anchor) {
			g.drawString(text, x, y, anchor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle) {
			g.fillArc(x, y, width, height, startAngle, arcAngle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fillRect(int x, int y, int width, int height) {
			g.fillRect(x, y, width, height);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setClip(int x, int y, int width, int height) {
			g.setClip(x, y, width, height);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setColor(int rgb) {
			// Takes 0xRRGGBB with the top byte ignored, which is why FillBackground masks its
			// blended ARGB with 0xFFFFFF.
			g.setColor(rgb);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setColor(int red, int green, int blue) {
			g.setColor(red, green, blue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void translate(int x, int y) {
			g.translate(x, y);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void drawRegion(IImage image, int srcX, int srcY, int width, int height, int transform, int x, int y, int anchor) {
			// transform is an lcdui Sprite transform code; the source rectangle is cut from the
			// unwrapped image.
			g.drawRegion(((MidpImage)image).image, srcX, srcY, width, height, transform, x, y, anchor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight) {
			g.fillRoundRect(x, y, width, height, arcWidth, arcHeight);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getTranslateX() {
			return g.getTranslateX();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getTranslateY() {
			return g.getTranslateY();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setFont(IFont font) {
			// Only a MidpFont passes this cast.
			g.setFont(((MidpFont)font).font);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getClipX() {
			return g.getClipX();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getClipY() {
			return g.getClipY();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getClipWidth() {
			return g.getClipWidth();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getClipHeight() {
			return g.getClipHeight();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fillTriangle(int x1, int y1, int x2, int y2, int x3, int y3) {
			g.fillTriangle(x1, y1, x2, y2, x3, y3);
		}
	}
}
