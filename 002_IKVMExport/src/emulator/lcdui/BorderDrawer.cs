using javax.microedition.lcdui;

namespace emulator.lcdui
{
	// Frames, backgrounds and scroll bars of the emulator's Screens and Items.
	public sealed class BorderDrawer : java.lang.Object
	{
		// The frame around the focused item.
		public static void draw(Graphics g, int x, int y, int width, int height)
		{
			int color = g.getColor();
			g.setColor(8617456);
			g.drawRect(x, y, width - 1, height - 1);
			g.drawRect(x + 1, y + 1, width - 3, height - 3);
			g.setColor(color);
		}

		// The background of a screen area; raised areas get a light frame.
		public static void draw(Graphics g, int x, int y, int width, int height, bool raised)
		{
			int color = g.getColor();
			g.setColor(0xFFFFFF);
			g.fillRect(x, y, width, height);
			if (raised)
			{
				g.setColor(8617456);
				g.drawRect(x, y, width - 1, height - 1);
			}
			g.setColor(color);
		}

		// A vertical scroll bar: the thumb shows item index of count.
		public static void draw(Graphics g, int x, int y, int width, int height, int count, int index)
		{
			int color = g.getColor();
			g.setColor(0xE0E0E0);
			g.fillRect(x, y, width, height);
			if (count > 1)
			{
				int thumb = System.Math.Max(4, height / count);
				int top = y + (height - thumb) * System.Math.Max(0, index) / (count - 1);
				g.setColor(8617456);
				g.fillRect(x, top, width, thumb);
			}
			g.setColor(color);
		}
	}
}
