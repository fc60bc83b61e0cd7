/*
 * Lays out a displayable's area above a soft-key bar and merges its commands with a focused item's
 * commands into one sorted list. Soft-key and bar input fires commands through the item's or the
 * displayable's listener, or opens a popup of every command after the first. The static menuinit
 * flag, shared by all displayables, marks that popup as open. Changes end in refreshSoftMenu,
 * which queues a repaint only for the displayable that is shown.
 */
using emulator;
using java.lang;
using java.util;

namespace javax.microedition.lcdui
{
	// What Display shows: its size, its commands on the two soft keys (more than two: the right key opens a menu of the rest),
	// and the invoke* entry points the emulator's event queue calls.
	public abstract class Displayable : Object
	{
		/// <summary>
		/// Shared by all displayables; Display.show, fireCommand and handleSoftKey clear it.
		/// </summary>
		internal static bool menuinit;

		internal string title;

		internal int width;

		internal int height;

		/// <summary>
		/// Content rectangle as x, y, width, height, filled by updateSize.
		/// </summary>
		internal int[] bounds;

		internal Item focusedItem;

		internal Vector commands;

		/// <summary>
		/// Commands in soft-key order: index 0 goes on the left key, the rest on the right key or
		/// in its popup.
		/// </summary>
		internal Vector commandslist;

		internal CommandListener commandsListener;

		/// <summary>
		/// Row highlighted in the popup; row i shows commandslist entry i + 1.
		/// </summary>
		internal int selectedCommandIndex;

		internal bool fullScreen;

		private Item commandItem;

		internal Displayable()
		{
			this.commands = new Vector();
			this.commandslist = new Vector();
			this.bounds = new int[4];
			this.updateSize();
		}

		internal static int SoftBarHeight()
		{
			// The bar is the default font's height plus 4 pixels; labels are drawn 2 pixels below
			// its top.
			return Font.getDefaultFont().getHeight() + 4;
		}

		internal static int LeftSoftKey()
		{
			return Integer.parseInt(KeyCodeTable.KeyMap[17]);
		}

		internal static int RightSoftKey()
		{
			return Integer.parseInt(KeyCodeTable.KeyMap[18]);
		}

		internal virtual void updateSize()
		{
			IScreen screen = Emulator.getEmulator().getScreen();
			this.width = screen.getWidth();
			// Example: a 240 x 320 screen with a 12-pixel font gives a 16-pixel bar, height 304
			// and bounds {0, 16, 236, 288}; in full screen the height stays 320.
			this.height = screen.getHeight() - (this.fullScreen ? 0 : SoftBarHeight());
			this.bounds[0] = 0;
			this.bounds[1] = SoftBarHeight();
			this.bounds[2] = this.width - 4;
			this.bounds[3] = this.height - SoftBarHeight();
		}

		public virtual bool isShown()
		{
			return Emulator.getCurrentDisplay().getCurrent() == this;
		}

		public virtual int getWidth()
		{
			return this.width;
		}

		public virtual int getHeight()
		{
			return this.height;
		}

		protected virtual void sizeChanged(int w, int h)
		{
		}

		public virtual void addCommand(Command cmd)
		{
			if (cmd == null)
			{
				throw new NullPointerException();
			}
			// Adding the same command twice is ignored.
			if (this.commands.contains(cmd))
			{
				return;
			}
			this.commands.addElement(cmd);
			this.updateCommands();
		}

		public virtual void removeCommand(Command cmd)
		{
			if (this.commands.removeElement(cmd))
			{
				this.updateCommands();
			}
		}

		public virtual void setCommandListener(CommandListener l)
		{
			this.commandsListener = l;
		}

		// Commands that go back (BACK, CANCEL, STOP, EXIT) sit after the others, each group by priority.
		private static int Rank(Command c)
		{
			int type = c.getCommandType();
			return ((type == Command.BACK || type == Command.CANCEL || type == Command.STOP || type == Command.EXIT) ? 1 : 0);
		}

		internal virtual void updateCommands()
		{
			Vector list = new Vector();
			// Item commands go in first, so at equal rank and priority they stay ahead of the
			// displayable's own commands.
			if (this.commandItem != null)
			{
				for (int i = 0; i < this.commandItem.itemCommands.size(); i++)
				{
					list.addElement(this.commandItem.itemCommands.get(i));
				}
			}
			for (int i = 0; i < this.commands.size(); i++)
			{
				list.addElement(this.commands.get(i));
			}
			Vector sorted = new Vector();
			for (int i = 0; i < list.size(); i++)
			{
				Command c = (Command)list.get(i);
				int index = 0;
				while (index < sorted.size())
				{
					Command other = (Command)sorted.get(index);
					// This is an insertion sort: a command stops only in front of one it strictly
					// beats, so ties keep list order. Example: OK 1, BACK 0, SCREEN 2 sorts to OK,
					// SCREEN, BACK.
					if (Rank(c) < Rank(other) || (Rank(c) == Rank(other) && c.getPriority() < other.getPriority()))
					{
						break;
					}
					index++;
				}
				sorted.add(index, c);
			}
			this.commandslist = sorted;
			// The list may have shrunk, so the popup selection restarts at the top.
			this.selectedCommandIndex = 0;
			this.refreshSoftMenu();
		}

		// A focused item: it becomes the focused item here and its commands join the soft keys.
		internal virtual void setItemCommands(Item item)
		{
			this.focusedItem = item;
			// The item is remembered so that fireCommand can send its commands to the item's own
			// listener.
			this.commandItem = item;
			this.updateCommands();
		}

		internal virtual void removeItemCommands(Item item)
		{
			if (this.commandItem == item)
			{
				this.commandItem = null;
			}
			this.updateCommands();
		}

		internal virtual void refreshSoftMenu()
		{
			if (this.isShown())
			{
				Emulator.getEventQueue().queueRepaint();
			}
		}

		internal virtual void fireCommand(Command c)
		{
			menuinit = false;
			// An item command goes to the item's listener when the item has one; otherwise, and
			// for screen commands, the displayable's listener gets it; with neither listener,
			// nothing is called.
			if (this.commandItem != null && this.commandItem.itemCommands.contains(c) && this.commandItem.itemCommandListener != null)
			{
				this.commandItem.itemCommandListener.commandAction(c, this.commandItem);
			}
			else if (this.commandsListener != null)
			{
				this.commandsListener.commandAction(c, this);
			}
			this.refreshSoftMenu();
		}

		// Soft keys go to the commands: left = first command, right = second, or with more the menu of the rest.
		internal virtual bool handleSoftKey(int keyCode)
		{
			bool left = keyCode == LeftSoftKey();
			bool right = keyCode == RightSoftKey();
			int n = this.commandslist.size();
			// Cases passed back to the caller: the key is not a soft key, there are no commands,
			// or it is the right key with a single command while the popup is closed.
			if ((!left && !right) || n == 0 || (right && n == 1 && !menuinit))
			{
				return false;
			}
			if (menuinit)
			{
				// With the popup open, the left key fires the highlighted row and the right key
				// only closes the popup.
				if (left && this.selectedCommandIndex + 1 < n)
				{
					this.fireCommand((Command)this.commandslist.get(this.selectedCommandIndex + 1));
				}
				menuinit = false;
			}
			else if (left)
			{
				this.fireCommand((Command)this.commandslist.get(0));
			}
			else if (n == 2)
			{
				this.fireCommand((Command)this.commandslist.get(1));
			}
			else
			{
				// With three or more commands, the right key opens the popup of entries 1 to n -
				// 1.
				menuinit = true;
				this.selectedCommandIndex = 0;
			}
			this.refreshSoftMenu();
			return true;
		}

		// A press on the soft-key bar below the displayable is a soft key.
		internal virtual bool handleSoftPointer(int x, int y)
		{
			// Points at or below height are on the bar; with no bar, nothing is handled here.
			if (this.fullScreen || y < this.height)
			{
				return false;
			}
			return this.handleSoftKey((x < (this.width >> 1)) ? LeftSoftKey() : RightSoftKey());
		}

		// X-ray view (clip outlines) is not part of this emulator: nothing to reset.
		internal static void resetXRayGraphics()
		{
		}

		// No ticker is set on a screen here: nothing to draw.
		internal virtual void paintTicker(Graphics g)
		{
		}

		internal virtual void paintSoftMenu(Graphics g)
		{
			int n = this.commandslist.size();
			int h = SoftBarHeight();
			g.setFont(Font.getDefaultFont());
			if (!this.fullScreen)
			{
				g.setColor(0xD8D8D8);
				g.fillRect(0, this.height, this.width, h);
				g.setColor(8617456);
				g.drawLine(0, this.height, this.width, this.height);
				g.setColor(0);
				string leftLabel = menuinit ? "Select" : ((n > 0) ? ((Command)this.commandslist.get(0)).getLabel() : "");
				// The right label is the second command's label when there are exactly two
				// commands, Menu when there are more, and empty when there are fewer.
				string rightLabel = menuinit ? "Cancel" : ((n == 2) ? ((Command)this.commandslist.get(1)).getLabel() : ((n > 2) ? "Menu" : ""));
				g.drawString(leftLabel, 2, this.height + 2, Graphics.TOP | Graphics.LEFT);
				g.drawString(rightLabel, this.width - 2, this.height + 2, Graphics.TOP | Graphics.RIGHT);
			}
			if (menuinit && n > 1)
			{
				int x = (this.width >> 1) - 1;
				int w = this.width >> 1;
				// The popup sits in the right half with its bottom just above the bar. Example: n
				// = 3, h = 16 and height 304 give top 271 and two rows.
				int top = this.height - (n - 1) * h - 1;
				g.setColor(0xFFFFFF);
				g.fillRect(x, top, w, (n - 1) * h);
				for (int i = 0; i < n - 1; i++)
				{
					if (i == this.selectedCommandIndex)
					{
						g.setColor(8617456);
						g.fillRect(x, top + i * h, w, h);
					}
					g.setColor(0);
					g.drawString(new StringBuilder().append(i + 1).append(". ").append(((Command)this.commandslist.get(i + 1)).getLabel()).toString(), x + 3, top + i * h + 2, Graphics.TOP | Graphics.LEFT);
				}
				g.setColor(0);
				g.drawRect(x, top, w - 1, (n - 1) * h);
			}
		}

		internal virtual void invokeShowNotify()
		{
		}

		internal virtual void invokeHideNotify()
		{
		}

		public virtual void invokeKeyPressed(int keyCode)
		{
		}

		public virtual void invokeKeyReleased(int keyCode)
		{
		}

		public virtual void invokeKeyRepeated(int keyCode)
		{
		}

		public virtual void invokePointerPressed(int x, int y)
		{
		}

		public virtual void invokePointerReleased(int x, int y)
		{
		}

		public virtual void invokePointerDragged(int x, int y)
		{
		}

		public virtual void invokePaint(Graphics g)
		{
		}
	}
}
