/*
 * Adds items to a screen and paints them in a column. insert claims the item for this form and
 * gives focus to the first locked item. paint lays out every item, picks a scroll offset that
 * brings the focused one into view, then draws only the items that cross the content area.
 */
using java.lang;

namespace javax.microedition.lcdui
{
	// Items one under another below the title bar; the view follows the focused item.
	public class Form : Screen
	{
		internal ItemStateListener itemStateListener;

		public Form(string title) : base(title)
		{
		}

		public virtual int append(Item item)
		{
			this.insert(this.items.size(), item);
			return this.items.size() - 1;
		}

		public virtual void insert(int itemNum, Item item)
		{
			// Inserting an item that another screen already owns throws.
			if (item.owner != null)
			{
				throw new IllegalStateException();
			}
			if (itemNum < 0 || itemNum > this.items.size())
			{
				throw new IndexOutOfBoundsException();
			}
			item.owner = this;
			this.items.insertElementAt(item, itemNum);
			if (this.focusedItem == null && item.isLocked)
			{
				this.focusedItem = item;
				item.focus();
			}
			this.refreshSoftMenu();
		}

		protected internal override void paint(Graphics g)
		{
			int top = this.bounds[1];
			int bottom = this.bounds[1] + this.bounds[3];
			int total = 0;
			int focusTop = 0;
			int focusBottom = 0;
			for (int i = 0; i < this.items.size(); i++)
			{
				Item item = (Item)this.items.get(i);
				item.layout();
				if (item == this.focusedItem)
				{
					focusTop = total;
					focusBottom = total + item.bounds[3];
				}
				total += item.bounds[3] + 2;
			}
			// Scroll only far enough to show the focused item's bottom, but never past its top.
			// Example: a 288-pixel view and a focused item from 300 to 340 give scroll 52.
			int scroll = System.Math.Max(0, focusBottom - (bottom - top));
			scroll = System.Math.Min(scroll, focusTop);
			g.setClip(0, top, this.width, bottom - top);
			int y = top - scroll;
			for (int i = 0; i < this.items.size(); i++)
			{
				Item item = (Item)this.items.get(i);
				item.bounds[1] = y;
				if (y + item.bounds[3] > top && y < bottom)
				{
					item.paint(g);
				}
				y += item.bounds[3] + 2;
			}
			// Restores a clip that covers the displayable and its soft bar, so the soft menu can
			// be drawn after this.
			g.setClip(0, 0, this.width, this.height + SoftBarHeight());
		}

		// Keys that edit go to a focused TextField first.
		public override void invokeKeyPressed(int keyCode)
		{
			if (!menuinit && this.focusedItem is TextField && ((TextField)this.focusedItem).keyPressed(keyCode))
			{
				return;
			}
			base.invokeKeyPressed(keyCode);
		}
	}
}
