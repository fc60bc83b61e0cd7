// Replaces SWT's org.eclipse.swt.graphics (Device, Drawable, Resource, Color, RGB, Font, FontData, FontMetrics, GC, Image, Point, Rectangle), on System.Drawing.
using System.Collections.Generic;
using SD = System.Drawing;
using SD2 = System.Drawing.Drawing2D;
using SDI = System.Drawing.Imaging;

namespace org.eclipse.swt.graphics
{
	public interface Drawable
	{
	}

	public abstract class Device : java.lang.Object, Drawable
	{
		private readonly Dictionary<int, Color> systemColors = new Dictionary<int, Color>();

		internal Font systemFont;

		public virtual Color getSystemColor(int id)
		{
			Color color;
			if (!systemColors.TryGetValue(id, out color))
			{
				SD.Color c;
				switch (id)
				{
				case 1: c = SD.Color.White; break;
				case 2: c = SD.Color.Black; break;
				case 3: c = SD.Color.FromArgb(255, 0, 0); break;
				case 4: c = SD.Color.FromArgb(128, 0, 0); break;
				case 5: c = SD.Color.FromArgb(0, 255, 0); break;
				case 6: c = SD.Color.FromArgb(0, 128, 0); break;
				case 7: c = SD.Color.FromArgb(255, 255, 0); break;
				case 8: c = SD.Color.FromArgb(128, 128, 0); break;
				case 9: c = SD.Color.FromArgb(0, 0, 255); break;
				case 10: c = SD.Color.FromArgb(0, 0, 128); break;
				case 11: c = SD.Color.FromArgb(255, 0, 255); break;
				case 12: c = SD.Color.FromArgb(128, 0, 128); break;
				case 13: c = SD.Color.FromArgb(0, 255, 255); break;
				case 14: c = SD.Color.FromArgb(0, 128, 128); break;
				case 15: c = SD.Color.FromArgb(192, 192, 192); break;
				case 16: c = SD.Color.FromArgb(128, 128, 128); break;
				case 17: c = SD.SystemColors.ControlDarkDark; break;
				case 18: c = SD.SystemColors.ControlDark; break;
				case 19: c = SD.SystemColors.ControlLight; break;
				case 20: c = SD.SystemColors.ControlLightLight; break;
				case 21: c = SD.SystemColors.ControlText; break;
				case 22: c = SD.SystemColors.Control; break;
				case 23: c = SD.SystemColors.WindowFrame; break;
				case 24: c = SD.SystemColors.WindowText; break;
				case 25: c = SD.SystemColors.Window; break;
				case 26: c = SD.SystemColors.Highlight; break;
				case 27: c = SD.SystemColors.HighlightText; break;
				case 28: c = SD.SystemColors.InfoText; break;
				case 29: c = SD.SystemColors.Info; break;
				default: c = SD.Color.Black; break;
				}
				color = new Color(this, c.R, c.G, c.B);
				systemColors[id] = color;
			}
			return color;
		}

		public virtual FontData[] getFontList(string faceName, bool scalable)
		{
			List<FontData> list = new List<FontData>();
			if (scalable)
			{
				foreach (SD.FontFamily family in new SD.Text.InstalledFontCollection().Families)
				{
					if (faceName == null || string.Equals(faceName, family.Name, System.StringComparison.OrdinalIgnoreCase))
					{
						list.Add(new FontData(family.Name, 0, 0));
					}
				}
			}
			return list.ToArray();
		}

		public virtual Font getSystemFont()
		{
			if (systemFont == null)
			{
				systemFont = new Font(this, System.Windows.Forms.Control.DefaultFont);
			}
			return systemFont;
		}
	}

	public abstract class Resource : java.lang.Object
	{
		internal Device device;

		internal bool disposed;

		public virtual Device getDevice()
		{
			return device;
		}

		public virtual void dispose()
		{
			disposed = true;
		}

		public virtual bool isDisposed()
		{
			return disposed;
		}
	}

	public sealed class RGB : java.lang.Object
	{
		public int red;

		public int green;

		public int blue;

		public RGB(int red, int green, int blue)
		{
			this.red = red;
			this.green = green;
			this.blue = blue;
		}
	}

	public sealed class Color : Resource
	{
		public SD.Color handle;

		public Color(Device device, int red, int green, int blue)
		{
			this.device = device;
			handle = SD.Color.FromArgb(red & 0xFF, green & 0xFF, blue & 0xFF);
		}

		public Color(Device device, RGB rgb)
			: this(device, rgb.red, rgb.green, rgb.blue)
		{
		}

		public int getRed()
		{
			return handle.R;
		}

		public int getGreen()
		{
			return handle.G;
		}

		public int getBlue()
		{
			return handle.B;
		}

		public RGB getRGB()
		{
			return new RGB(handle.R, handle.G, handle.B);
		}
	}

	public sealed class FontData : java.lang.Object
	{
		internal string name;

		internal int height;

		internal int style;

		public FontData()
			: this("", 12, 0)
		{
		}

		public FontData(string name, int height, int style)
		{
			this.name = name;
			this.height = height;
			this.style = style;
		}

		public string getName()
		{
			return name;
		}

		public int getHeight()
		{
			return height;
		}

		public int getStyle()
		{
			return style;
		}

		public void setName(string name)
		{
			this.name = name;
		}

		public void setHeight(int height)
		{
			this.height = height;
		}

		public void setStyle(int style)
		{
			this.style = style;
		}
	}

	public sealed class Font : Resource
	{
		public SD.Font handle;

		public Font(Device device, string name, int height, int style)
		{
			this.device = device;
			SD.FontStyle fs = SD.FontStyle.Regular;
			if ((style & SWT.BOLD) != 0)
			{
				fs |= SD.FontStyle.Bold;
			}
			if ((style & SWT.ITALIC) != 0)
			{
				fs |= SD.FontStyle.Italic;
			}
			handle = new SD.Font(name ?? "", System.Math.Max(1, height), fs, SD.GraphicsUnit.Point);
		}

		public Font(Device device, FontData fd)
			: this(device, fd.name, fd.height, fd.style)
		{
		}

		internal Font(Device device, SD.Font font)
		{
			this.device = device;
			handle = font;
		}

		public FontData[] getFontData()
		{
			int style = (handle.Bold ? SWT.BOLD : 0) | (handle.Italic ? SWT.ITALIC : 0);
			return new FontData[] { new FontData(handle.Name, (int)System.Math.Round(handle.SizeInPoints), style) };
		}

		public override void dispose()
		{
			if (!disposed)
			{
				handle.Dispose();
			}
			base.dispose();
		}
	}

	public sealed class FontMetrics : java.lang.Object
	{
		internal int ascent;

		internal int descent;

		internal int height;

		internal int averageCharWidth;

		public int getAscent()
		{
			return ascent;
		}

		public int getDescent()
		{
			return descent;
		}

		public int getHeight()
		{
			return height;
		}

		public int getLeading()
		{
			return height - ascent - descent;
		}

		public int getAverageCharWidth()
		{
			return averageCharWidth;
		}
	}

	public sealed class Point : java.lang.Object
	{
		public int x;

		public int y;

		public Point(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public sealed class Rectangle : java.lang.Object
	{
		public int x;

		public int y;

		public int width;

		public int height;

		public Rectangle(int x, int y, int width, int height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public sealed class Image : Resource, Drawable
	{
		public SD.Bitmap handle;

		public Image(Device device, int width, int height)
		{
			this.device = device;
			handle = new SD.Bitmap(width, height, SDI.PixelFormat.Format32bppArgb);
			using (SD.Graphics g = SD.Graphics.FromImage(handle))
			{
				g.Clear(SD.Color.White);
			}
		}

		public Image(Device device, java.io.InputStream stream)
		{
			this.device = device;
			System.IO.MemoryStream bytes = new System.IO.MemoryStream();
			byte[] buffer = new byte[8192];
			int n;
			while ((n = stream.read(buffer)) > 0)
			{
				bytes.Write(buffer, 0, n);
			}
			bytes.Position = 0;
			using (SD.Bitmap loaded = new SD.Bitmap(bytes))
			{
				handle = new SD.Bitmap(loaded.Width, loaded.Height, SDI.PixelFormat.Format32bppArgb);
				using (SD.Graphics g = SD.Graphics.FromImage(handle))
				{
					g.DrawImage(loaded, new SD.Rectangle(0, 0, loaded.Width, loaded.Height), 0, 0, loaded.Width, loaded.Height, SD.GraphicsUnit.Pixel);
				}
			}
		}

		public Rectangle getBounds()
		{
			return new Rectangle(0, 0, handle.Width, handle.Height);
		}

		public override void dispose()
		{
			if (!disposed)
			{
				handle.Dispose();
			}
			base.dispose();
		}
	}

	public sealed class GC : Resource
	{
		public SD.Graphics handle;

		private readonly Drawable drawable;

		private readonly bool ownsHandle;

		private Color foreground;

		private Color background;

		private Font font;

		private int alpha = 255;

		private Rectangle clipping;

		private static readonly SD.StringFormat format = CreateFormat();

		public GC(Drawable drawable)
		{
			this.drawable = drawable;
			ownsHandle = true;
			Image image = drawable as Image;
			if (image != null)
			{
				device = image.device;
				handle = SD.Graphics.FromImage(image.handle);
			}
			else
			{
				widgets.Control control = (widgets.Control)drawable;
				device = control.getDisplay();
				handle = control.handle.CreateGraphics();
				// A GC on a control draws over the whole control, also after the layout has sized it.
				control.handle.Resize += delegate
				{
					if (!disposed)
					{
						SD.Graphics old = handle;
						handle = control.handle.CreateGraphics();
						handle.SmoothingMode = SD2.SmoothingMode.None;
						handle.InterpolationMode = SD2.InterpolationMode.NearestNeighbor;
						old.Dispose();
					}
				};
			}
			Init();
		}

		internal GC(widgets.Control control, SD.Graphics graphics)
		{
			drawable = control;
			device = control.getDisplay();
			handle = graphics;
			Init();
		}

		private void Init()
		{
			if (device == null)
			{
				device = widgets.Display.getDefault();
			}
			handle.SmoothingMode = SD2.SmoothingMode.None;
			handle.InterpolationMode = SD2.InterpolationMode.NearestNeighbor;
			widgets.Control control = drawable as widgets.Control;
			if (control != null)
			{
				foreground = control.getForeground();
				background = control.getBackground();
				font = control.getFont();
			}
			else
			{
				foreground = device.getSystemColor(SWT.COLOR_BLACK);
				background = device.getSystemColor(SWT.COLOR_WHITE);
				font = device.getSystemFont();
			}
		}

		private static SD.StringFormat CreateFormat()
		{
			SD.StringFormat f = (SD.StringFormat)SD.StringFormat.GenericTypographic.Clone();
			f.FormatFlags |= SD.StringFormatFlags.MeasureTrailingSpaces | SD.StringFormatFlags.NoWrap;
			return f;
		}

		private SD.Color Fg
		{
			get { return SD.Color.FromArgb(alpha, foreground.handle); }
		}

		private SD.Color Bg
		{
			get { return SD.Color.FromArgb(alpha, background.handle); }
		}

		public void setForeground(Color color)
		{
			foreground = color;
		}

		public Color getForeground()
		{
			return foreground;
		}

		public void setBackground(Color color)
		{
			background = color;
		}

		public Color getBackground()
		{
			return background;
		}

		public void setAlpha(int alpha)
		{
			this.alpha = alpha & 0xFF;
		}

		public int getAlpha()
		{
			return alpha;
		}

		public void setFont(Font font)
		{
			this.font = font ?? device.getSystemFont();
		}

		public Font getFont()
		{
			return font;
		}

		public void setClipping(int x, int y, int width, int height)
		{
			clipping = new Rectangle(x, y, width, height);
			handle.SetClip(new SD.Rectangle(x, y, width, height));
		}

		public void setClipping(Rectangle rect)
		{
			if (rect == null)
			{
				clipping = null;
				handle.ResetClip();
			}
			else
			{
				setClipping(rect.x, rect.y, rect.width, rect.height);
			}
		}

		public Rectangle getClipping()
		{
			if (clipping != null)
			{
				return new Rectangle(clipping.x, clipping.y, clipping.width, clipping.height);
			}
			Image image = drawable as Image;
			if (image != null)
			{
				return image.getBounds();
			}
			SD.Size size = ((widgets.Control)drawable).handle.ClientSize;
			return new Rectangle(0, 0, size.Width, size.Height);
		}

		public void drawLine(int x1, int y1, int x2, int y2)
		{
			using (SD.Pen pen = new SD.Pen(Fg))
			{
				if (x1 == x2 && y1 == y2)
				{
					using (SD.SolidBrush brush = new SD.SolidBrush(Fg))
					{
						handle.FillRectangle(brush, x1, y1, 1, 1);
					}
					return;
				}
				handle.DrawLine(pen, x1, y1, x2, y2);
			}
		}

		public void drawRectangle(int x, int y, int width, int height)
		{
			using (SD.Pen pen = new SD.Pen(Fg))
			{
				handle.DrawRectangle(pen, x, y, width, height);
			}
		}

		public void drawRectangle(Rectangle rect)
		{
			drawRectangle(rect.x, rect.y, rect.width, rect.height);
		}

		public void fillRectangle(int x, int y, int width, int height)
		{
			using (SD.SolidBrush brush = new SD.SolidBrush(Bg))
			{
				handle.FillRectangle(brush, x, y, width, height);
			}
		}

		public void fillRectangle(Rectangle rect)
		{
			fillRectangle(rect.x, rect.y, rect.width, rect.height);
		}

		private static SD2.GraphicsPath RoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			SD2.GraphicsPath path = new SD2.GraphicsPath();
			int aw = System.Math.Min(System.Math.Abs(arcWidth), width);
			int ah = System.Math.Min(System.Math.Abs(arcHeight), height);
			if (aw <= 0 || ah <= 0)
			{
				path.AddRectangle(new SD.Rectangle(x, y, width, height));
				return path;
			}
			path.AddArc(x, y, aw, ah, 180, 90);
			path.AddArc(x + width - aw, y, aw, ah, 270, 90);
			path.AddArc(x + width - aw, y + height - ah, aw, ah, 0, 90);
			path.AddArc(x, y + height - ah, aw, ah, 90, 90);
			path.CloseFigure();
			return path;
		}

		public void drawRoundRectangle(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			using (SD.Pen pen = new SD.Pen(Fg))
			using (SD2.GraphicsPath path = RoundRect(x, y, width, height, arcWidth, arcHeight))
			{
				handle.DrawPath(pen, path);
			}
		}

		public void fillRoundRectangle(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			using (SD.SolidBrush brush = new SD.SolidBrush(Bg))
			using (SD2.GraphicsPath path = RoundRect(x, y, width, height, arcWidth, arcHeight))
			{
				handle.FillPath(brush, path);
			}
		}

		public void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			if (width <= 0 || height <= 0 || arcAngle == 0)
			{
				return;
			}
			using (SD.Pen pen = new SD.Pen(Fg))
			{
				handle.DrawArc(pen, x, y, width, height, -startAngle, -arcAngle);
			}
		}

		public void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			if (width <= 0 || height <= 0 || arcAngle == 0)
			{
				return;
			}
			using (SD.SolidBrush brush = new SD.SolidBrush(Bg))
			{
				handle.FillPie(brush, x, y, width, height, -startAngle, -arcAngle);
			}
		}

		public void drawOval(int x, int y, int width, int height)
		{
			using (SD.Pen pen = new SD.Pen(Fg))
			{
				handle.DrawEllipse(pen, x, y, width, height);
			}
		}

		public void fillOval(int x, int y, int width, int height)
		{
			using (SD.SolidBrush brush = new SD.SolidBrush(Bg))
			{
				handle.FillEllipse(brush, x, y, width, height);
			}
		}

		private static SD.Point[] Points(int[] pointArray)
		{
			SD.Point[] points = new SD.Point[pointArray.Length / 2];
			for (int i = 0; i < points.Length; i++)
			{
				points[i] = new SD.Point(pointArray[i * 2], pointArray[i * 2 + 1]);
			}
			return points;
		}

		public void drawPolygon(int[] pointArray)
		{
			if (pointArray.Length < 4)
			{
				return;
			}
			using (SD.Pen pen = new SD.Pen(Fg))
			{
				handle.DrawPolygon(pen, Points(pointArray));
			}
		}

		public void fillPolygon(int[] pointArray)
		{
			if (pointArray.Length < 6)
			{
				return;
			}
			using (SD.SolidBrush brush = new SD.SolidBrush(Bg))
			{
				handle.FillPolygon(brush, Points(pointArray));
			}
		}

		public void drawString(string str, int x, int y)
		{
			drawString(str, x, y, false);
		}

		public void drawString(string str, int x, int y, bool isTransparent)
		{
			if (!isTransparent)
			{
				Point extent = stringExtent(str);
				fillRectangle(x, y, extent.x, extent.y);
			}
			using (SD.SolidBrush brush = new SD.SolidBrush(Fg))
			{
				handle.DrawString(str, font.handle, brush, x, y, format);
			}
		}

		public void drawText(string str, int x, int y)
		{
			drawText(str, x, y, false);
		}

		public void drawText(string str, int x, int y, bool isTransparent)
		{
			string text = str.Replace("\t", "    ");
			if (!isTransparent)
			{
				Point extent = textExtent(text);
				fillRectangle(x, y, extent.x, extent.y);
			}
			using (SD.SolidBrush brush = new SD.SolidBrush(Fg))
			{
				handle.DrawString(text, font.handle, brush, x, y, format);
			}
		}

		public void drawImage(Image image, int x, int y)
		{
			SD.Bitmap bmp = image.handle;
			drawImage(image, 0, 0, bmp.Width, bmp.Height, x, y, bmp.Width, bmp.Height);
		}

		public void drawImage(Image image, int srcX, int srcY, int srcWidth, int srcHeight, int destX, int destY, int destWidth, int destHeight)
		{
			if (srcWidth <= 0 || srcHeight <= 0 || destWidth <= 0 || destHeight <= 0)
			{
				return;
			}
			SD.Rectangle dest = new SD.Rectangle(destX, destY, destWidth, destHeight);
			bool scaled = srcWidth != destWidth || srcHeight != destHeight;
			SD2.PixelOffsetMode offsetMode = handle.PixelOffsetMode;
			if (scaled)
			{
				handle.PixelOffsetMode = SD2.PixelOffsetMode.Half;
			}
			if (alpha == 255)
			{
				handle.DrawImage(image.handle, dest, srcX, srcY, srcWidth, srcHeight, SD.GraphicsUnit.Pixel);
			}
			else
			{
				SDI.ColorMatrix matrix = new SDI.ColorMatrix();
				matrix.Matrix33 = alpha / 255f;
				using (SDI.ImageAttributes attributes = new SDI.ImageAttributes())
				{
					attributes.SetColorMatrix(matrix);
					handle.DrawImage(image.handle, dest, srcX, srcY, srcWidth, srcHeight, SD.GraphicsUnit.Pixel, attributes);
				}
			}
			if (scaled)
			{
				handle.PixelOffsetMode = offsetMode;
			}
		}

		private SD.SizeF Measure(string str)
		{
			return handle.MeasureString(str.Length == 0 ? " " : str, font.handle, new SD.PointF(0, 0), format);
		}

		public Point stringExtent(string str)
		{
			SD.SizeF size = Measure(str);
			int height = (int)System.Math.Ceiling(font.handle.GetHeight(handle));
			return new Point(str.Length == 0 ? 0 : (int)System.Math.Ceiling(size.Width), height);
		}

		public Point textExtent(string str)
		{
			string text = str.Replace("\t", "    ");
			SD.SizeF size = Measure(text);
			int lines = text.Split('\n').Length;
			int height = (int)System.Math.Ceiling(font.handle.GetHeight(handle) * lines);
			return new Point(text.Length == 0 ? 0 : (int)System.Math.Ceiling(size.Width), height);
		}

		public FontMetrics getFontMetrics()
		{
			SD.Font f = font.handle;
			SD.FontFamily family = f.FontFamily;
			float em = family.GetEmHeight(f.Style);
			float pixels = f.SizeInPoints * handle.DpiY / 72f;
			FontMetrics metrics = new FontMetrics();
			metrics.ascent = (int)System.Math.Round(family.GetCellAscent(f.Style) * pixels / em);
			metrics.descent = (int)System.Math.Round(family.GetCellDescent(f.Style) * pixels / em);
			metrics.height = System.Math.Max((int)System.Math.Ceiling(f.GetHeight(handle)), metrics.ascent + metrics.descent);
			const string sample = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
			metrics.averageCharWidth = (int)System.Math.Round(Measure(sample).Width / sample.Length);
			return metrics;
		}

		public override void dispose()
		{
			if (!disposed && ownsHandle)
			{
				handle.Dispose();
			}
			base.dispose();
		}
	}
}
