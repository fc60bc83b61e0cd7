/*
 * The drawing context used for all rendering. It draws lines, rectangles, arcs, triangles,
 * strings, images and image regions, and it exposes color, font, clip and translation state. The
 * anchor arguments choose which point of the drawn item is placed at x and y.
 */
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	[SourceFile(null)]
	public interface IGraphics {
		void clipRect(int x, int y, int width, int height);
		void drawImage(IImage image, int x, int y, int anchor);
		void drawLine(int x1, int y1, int x2, int y2);
		void drawRect(int x, int y, int width, int height);
		void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight);
		void drawString(string text, int x, int y, int anchor);
		void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle);
		void fillRect(int x, int y, int width, int height);
		void setClip(int x, int y, int width, int height);
		void setColor(int rgb);
		void setColor(int red, int green, int blue);
		void translate(int x, int y);
		/// <summary>
		/// Copies a width by height area of the image starting at srcX and srcY, applying the given
		/// transform. SpriteStrip calls this with transform 0 to draw one frame of a sheet.
		/// </summary>
		void drawRegion(IImage image, int srcX, int srcY, int width, int height, int transform, int x, int y, int anchor);
		void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight);
		int getTranslateX();
		int getTranslateY();
		void setFont(IFont font);
		int getClipX();
		int getClipY();
		int getClipWidth();
		int getClipHeight();
		void fillTriangle(int x1, int y1, int x2, int y2, int x3, int y3);
	}
}
