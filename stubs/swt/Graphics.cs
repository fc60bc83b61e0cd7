// Replaces SWT's org.eclipse.swt.graphics (Device, Drawable, Resource, Color, Font, FontData, GC, Image, Point, Rectangle), on System.Drawing.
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
			// A false scalable argument gives an empty array here, unlike SWT, which then lists
			// the non-scalable fonts.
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
	}

	public abstract class Resource : java.lang.Object
	{
		internal Device device;

		internal bool disposed;

		public virtual void dispose()
		{
			disposed = true;
		}
	}

	public sealed class Color : Resource
	{
		public SD.Color handle;

		public Color(Device device, int red, int green, int blue)
		{
			this.device = device;
			// Out-of-range components are masked to their low eight bits here, unlike SWT, which
			// throws IllegalArgumentException. For example, red 256 becomes 0.
			handle = SD.Color.FromArgb(red & 0xFF, green & 0xFF, blue & 0xFF);
		}
	}

	public sealed class FontData : java.lang.Object
	{
		internal string name;

		public FontData(string name, int height, int style)
		{
			// Height and style are dropped here, unlike SWT, which keeps them for FontData
			// getHeight and getStyle.
			this.name = name;
		}

		public string getName()
		{
			return name;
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
			// A null name becomes an empty family name here, and a height below 1 is raised to 1,
			// unlike SWT, which throws IllegalArgumentException for a null name or a negative
			// height.
			handle = new SD.Font(name ?? "", System.Math.Max(1, height), fs, SD.GraphicsUnit.Point);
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

		private Color background;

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
				background = control.getBackground();
			}
			else
			{
				background = device.getSystemColor(SWT.COLOR_WHITE);
			}
		}

		private SD.Color Bg
		{
			get { return background.handle; }
		}

		public void setBackground(Color color)
		{
			background = color;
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
			handle.DrawImage(image.handle, dest, srcX, srcY, srcWidth, srcHeight, SD.GraphicsUnit.Pixel);
			if (scaled)
			{
				handle.PixelOffsetMode = offsetMode;
			}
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
