using emulator;
using java.lang;

namespace javax.microedition.lcdui
{
	// An item the MIDlet draws itself; direction keys go to traverse, other keys to keyPressed.
	public abstract class CustomItem : Item
	{
		protected const int NONE = 0;

		protected const int TRAVERSE_HORIZONTAL = 1;

		protected const int TRAVERSE_VERTICAL = 2;

		protected const int KEY_PRESS = 4;

		protected const int KEY_RELEASE = 8;

		protected const int KEY_REPEAT = 16;

		protected const int POINTER_PRESS = 32;

		protected const int POINTER_RELEASE = 64;

		protected const int POINTER_DRAG = 128;

		protected CustomItem(string label) : base(label)
		{
			this.isLocked = true;
		}

		protected abstract int getMinContentWidth();

		protected abstract int getMinContentHeight();

		protected abstract int getPrefContentWidth(int height);

		protected abstract int getPrefContentHeight(int width);

		protected abstract void paint(Graphics g, int w, int h);

		protected virtual void keyPressed(int keyCode)
		{
		}

		protected virtual bool traverse(int dir, int viewportWidth, int viewportHeight, int[] visRect_inout)
		{
			return false;
		}

		protected void repaint()
		{
			if (this.owner != null)
			{
				this.owner.refreshSoftMenu();
			}
		}

		protected void invalidate()
		{
			this.repaint();
		}

		internal virtual bool callTraverse(int keyCode)
		{
			int dir = 0;
			if (keyCode == KeyCodeTable.getKeyCode(Canvas.UP))
			{
				dir = Canvas.UP;
			}
			else if (keyCode == KeyCodeTable.getKeyCode(Canvas.DOWN))
			{
				dir = Canvas.DOWN;
			}
			else if (keyCode == KeyCodeTable.getKeyCode(Canvas.LEFT))
			{
				dir = Canvas.LEFT;
			}
			else if (keyCode == KeyCodeTable.getKeyCode(Canvas.RIGHT))
			{
				dir = Canvas.RIGHT;
			}
			bool handled;
			if (dir != 0)
			{
				handled = this.traverse(dir, this.owner.bounds[2], this.owner.bounds[3], new int[] { 0, 0, this.bounds[2], this.bounds[3] });
			}
			else
			{
				this.keyPressed(keyCode);
				handled = true;
			}
			this.repaint();
			return handled;
		}

		protected internal override void layout()
		{
			base.layout();
			int h = this.getPrefContentHeight(this.bounds[2] - 4) + 4;
			if (this.label != null)
			{
				h += Item.LabelFont.getHeight() + 2;
			}
			this.bounds[3] = System.Math.Min(h, this.owner.bounds[3]);
		}

		protected internal override void paint(Graphics g)
		{
			base.paint(g);
			int y = this.bounds[1] + 2;
			if (this.label != null)
			{
				g.setColor(0);
				g.setFont(Item.LabelFont);
				g.drawString(this.label, this.bounds[0] + 2, y, Graphics.TOP | Graphics.LEFT);
				y += Item.LabelFont.getHeight() + 2;
			}
			int w = this.bounds[2] - 4;
			int h = this.bounds[1] + this.bounds[3] - 2 - y;
			int cx = g.getClipX();
			int cy = g.getClipY();
			int cw = g.getClipWidth();
			int ch = g.getClipHeight();
			g.translate(this.bounds[0] + 2, y);
			g.clipRect(0, 0, w, h);
			this.paint(g, w, h);
			g.translate(-(this.bounds[0] + 2), -y);
			g.setClip(cx, cy, cw, ch);
		}
	}
}
