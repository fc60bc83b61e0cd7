/*
 * Wraps an emulator image's 2D context with MIDP state. The translation is added to every
 * coordinate at draw time, and the clip is stored in image coordinates and read back relative to
 * the translation. Colour, font and stroke are kept here and forwarded to the backend, and text
 * and image anchors are turned into a top-left position before drawing.
 */
using emulator.graphics2D;
using java.lang;

namespace javax.microedition.lcdui
{
	// MIDP Graphics: translation, clip and anchors over the IGraphics2D of an emulator image.
	public class Graphics : Object
	{
		public const int HCENTER = 1;

		public const int VCENTER = 2;

		public const int LEFT = 4;

		public const int RIGHT = 8;

		public const int TOP = 16;

		public const int BOTTOM = 32;

		public const int BASELINE = 64;

		public const int SOLID = 0;

		public const int DOTTED = 1;

		private readonly IImage image;

		private readonly IGraphics2D impl;

		private int translateX;

		private int translateY;

		private int clipX;

		private int clipY;

		private int clipWidth;

		private int clipHeight;

		private int color;

		private Font font;

		private int strokeStyle;

		internal Graphics(IImage image)
		{
			this.image = image;
			this.impl = image.createGraphics();
			this.reset();
		}

		// Back to the state of a fresh Graphics: no translation, the whole image as clip, black, default font.
		internal virtual void reset()
		{
			// The translation is zeroed before setClip, which adds it to the clip origin.
			this.translateX = 0;
			this.translateY = 0;
			this.setClip(0, 0, this.image.getWidth(), this.image.getHeight());
			this.setColor(0);
			this.setFont(Font.getDefaultFont());
			this.setStrokeStyle(SOLID);
		}

		public virtual void translate(int x, int y)
		{
			this.translateX += x;
			this.translateY += y;
		}

		public virtual int getTranslateX()
		{
			return this.translateX;
		}

		public virtual int getTranslateY()
		{
			return this.translateY;
		}

		public virtual int getColor()
		{
			return this.color;
		}

		public virtual void setColor(int red, int green, int blue)
		{
			// Each channel must be 0 to 255; 256 or -1 throws.
			if ((red & ~0xFF) != 0 || (green & ~0xFF) != 0 || (blue & ~0xFF) != 0)
			{
				throw new IllegalArgumentException();
			}
			this.setColor((red << 16) | (green << 8) | blue);
		}

		public virtual void setColor(int rgb)
		{
			// The top byte is dropped: 0xFF112233 is stored as 0x112233.
			this.color = rgb & 0xFFFFFF;
			this.impl.setColor(this.color, false);
		}

		public virtual Font getFont()
		{
			return this.font;
		}

		public virtual void setFont(Font font)
		{
			// A null font means the default font.
			this.font = (font != null) ? font : Font.getDefaultFont();
			this.impl.setFont(this.font.getImpl());
		}

		public virtual int getStrokeStyle()
		{
			return this.strokeStyle;
		}

		public virtual void setStrokeStyle(int style)
		{
			if (style != SOLID && style != DOTTED)
			{
				throw new IllegalArgumentException();
			}
			this.strokeStyle = style;
			this.impl.setStrokeStyle(style);
		}

		public virtual int getClipX()
		{
			// clipX is absolute, so subtracting the translation gives the MIDlet's coordinates.
			// Example: a clip at 10 after translate(4, 0) reads as 6.
			return this.clipX - this.translateX;
		}

		public virtual int getClipY()
		{
			return this.clipY - this.translateY;
		}

		public virtual int getClipWidth()
		{
			return this.clipWidth;
		}

		public virtual int getClipHeight()
		{
			return this.clipHeight;
		}

		public virtual void setClip(int x, int y, int width, int height)
		{
			// The clip is fixed in image coordinates at call time, so a later translate moves
			// drawing but not the clip.
			this.clipX = x + this.translateX;
			this.clipY = y + this.translateY;
			// Negative sizes clip everything away instead of flipping the rectangle.
			this.clipWidth = System.Math.Max(0, width);
			this.clipHeight = System.Math.Max(0, height);
			this.impl.setClip(this.clipX, this.clipY, this.clipWidth, this.clipHeight);
		}

		public virtual void clipRect(int x, int y, int width, int height)
		{
			// Intersects with the current clip in image coordinates. Example: clip 0,0,100,100,
			// translation 10,10 and clipRect(80, 80, 50, 50) give x1 = 90 and x2 = 100, so the new
			// clip is 90,90,10,10 in image space. With no overlap the size comes out negative, and
			// setClip turns it into 0.
			int x1 = System.Math.Max(this.clipX, x + this.translateX);
			int y1 = System.Math.Max(this.clipY, y + this.translateY);
			int x2 = System.Math.Min(this.clipX + this.clipWidth, x + this.translateX + width);
			int y2 = System.Math.Min(this.clipY + this.clipHeight, y + this.translateY + height);
			this.setClip(x1 - this.translateX, y1 - this.translateY, x2 - x1, y2 - y1);
		}

		public virtual void drawLine(int x1, int y1, int x2, int y2)
		{
			this.impl.drawLine(x1 + this.translateX, y1 + this.translateY, x2 + this.translateX, y2 + this.translateY);
		}

		public virtual void drawRect(int x, int y, int width, int height)
		{
			this.impl.drawRect(x + this.translateX, y + this.translateY, width, height);
		}

		public virtual void fillRect(int x, int y, int width, int height)
		{
			this.impl.fillRect(x + this.translateX, y + this.translateY, width, height);
		}

		public virtual void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			this.impl.drawRoundRect(x + this.translateX, y + this.translateY, width, height, arcWidth, arcHeight);
		}

		public virtual void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			this.impl.fillRoundRect(x + this.translateX, y + this.translateY, width, height, arcWidth, arcHeight);
		}

		public virtual void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			this.impl.drawArc(x + this.translateX, y + this.translateY, width, height, startAngle, arcAngle);
		}

		public virtual void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			this.impl.fillArc(x + this.translateX, y + this.translateY, width, height, startAngle, arcAngle);
		}

		public virtual void fillTriangle(int x1, int y1, int x2, int y2, int x3, int y3)
		{
			int tx = this.translateX;
			int ty = this.translateY;
			// A triangle is a three-point polygon with each point translated.
			this.impl.fillPolygon(new int[] { x1 + tx, x2 + tx, x3 + tx }, new int[] { y1 + ty, y2 + ty, y3 + ty });
		}

		public virtual void drawString(string str, int x, int y, int anchor)
		{
			if (str == null)
			{
				throw new NullPointerException();
			}
			// HCENTER wins over RIGHT; LEFT or no horizontal bit leaves x alone. Example: with
			// RIGHT, text 40 wide at x 100 starts at 60.
			if ((anchor & HCENTER) != 0)
			{
				x -= this.font.stringWidth(str) / 2;
			}
			else if ((anchor & RIGHT) != 0)
			{
				x -= this.font.stringWidth(str);
			}
			// BASELINE moves y up by the ascent, BOTTOM by the full height and VCENTER by half of
			// it; TOP or no vertical bit leaves y, so the backend always gets the top edge.
			if ((anchor & BASELINE) != 0)
			{
				y -= this.font.getBaselinePosition();
			}
			else if ((anchor & BOTTOM) != 0)
			{
				y -= this.font.getHeight();
			}
			else if ((anchor & VCENTER) != 0)
			{
				y -= this.font.getHeight() / 2;
			}
			this.impl.drawString(str, x + this.translateX, y + this.translateY);
		}

		public virtual void drawImage(Image img, int x, int y, int anchor)
		{
			if (img == null)
			{
				throw new NullPointerException();
			}
			// The whole image is drawn with no transform.
			this.drawRegion(img, 0, 0, img.getWidth(), img.getHeight(), 0, x, y, anchor);
		}

		public virtual void drawRegion(Image src, int x_src, int y_src, int width, int height, int transform, int x_dest, int y_dest, int anchor)
		{
			if (src == null)
			{
				throw new NullPointerException();
			}
			// The source region must lie inside the image, and the transform must be 0 to 7.
			if (x_src < 0 || y_src < 0 || width < 0 || height < 0 || x_src + width > src.getWidth() || y_src + height > src.getHeight() || transform < 0 || transform > 7)
			{
				throw new IllegalArgumentException();
			}
			// Transforms 4 to 7 turn the region a quarter turn, so the drawn width and height
			// swap. Example: a 30 x 10 region with transform 5 covers 10 x 30.
			int w = (transform >= 4) ? height : width;
			int h = (transform >= 4) ? width : height;
			if ((anchor & HCENTER) != 0)
			{
				x_dest -= w / 2;
			}
			else if ((anchor & RIGHT) != 0)
			{
				x_dest -= w;
			}
			if ((anchor & VCENTER) != 0)
			{
				y_dest -= h / 2;
			}
			else if ((anchor & (BOTTOM | BASELINE)) != 0)
			{
				y_dest -= h;
			}
			// The source rectangle and transform go to the backend unchanged; only the destination
			// is translated.
			this.impl.drawImage(src.getImpl(), x_src, y_src, width, height, transform, x_dest + this.translateX, y_dest + this.translateY);
		}
	}
}
