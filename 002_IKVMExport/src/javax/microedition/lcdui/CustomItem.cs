/*
 * callTraverse maps a raw key code through KeyCodeTable to a Canvas direction, with 0 meaning no
 * direction, and after either path asks the owning screen to repaint; keys that are not directions
 * always count as handled.
 */
using emulator;
using java.lang;

namespace javax.microedition.lcdui
{
	// An item the MIDlet draws itself; direction keys go to traverse, other keys to keyPressed.
	public abstract class CustomItem : Item
	{
		protected CustomItem(string label) : base(label)
		{
			// Locked items can take focus, so Form.insert focuses the first one added.
			this.isLocked = true;
		}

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
				// The viewport is the owner's content width and height, and the visible rectangle
				// is the item's own size at the origin.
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
	}
}
