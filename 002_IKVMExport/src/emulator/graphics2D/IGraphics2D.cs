/*
 * Implemented by BitmapGraphics2D, which both AwtRenderer and SwtRenderer return from
 * createGraphics, so the two flavours share one drawing path over a System.Drawing Graphics.
 */
namespace emulator.graphics2D
{
	// Drawing on an IImage in image coordinates; MIDP Graphics adds translation and anchors on top.
	public interface IGraphics2D
	{
		void setColor(int argb, bool hasAlpha);

		void setFont(IFont font);

		void setStrokeStyle(int style);

		void setClip(int x, int y, int width, int height);

		void drawString(string str, int x, int y);

		void drawLine(int x1, int y1, int x2, int y2);

		void drawRect(int x, int y, int width, int height);

		void fillRect(int x, int y, int width, int height);

		void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight);

		void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight);

		void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle);

		void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle);

		void fillPolygon(int[] xPoints, int[] yPoints);

		void drawImage(IImage image, int srcX, int srcY, int width, int height, int transform, int x, int y);
	}
}
