/*
 * Holds the MIDP game-action and key-code constants and maps between them through KeyCodeTable.
 * While menuinit is set, keys and pointer presses drive the command menu, whose rows are
 * commandslist entries 1 to n-1; otherwise input goes to the MIDlet's overridable callbacks.
 * repaint and serviceRepaints hand off to the emulator's event queue. invokePaint clips to the
 * canvas, lets the MIDlet paint, resets the Graphics and draws the soft menu on top.
 */
using emulator;
using java.lang;

namespace javax.microedition.lcdui
{
	// A MIDlet's own drawing surface: the event queue calls the invoke* methods, which call the MIDlet's callbacks.
	public abstract class Canvas : Displayable
	{
		public const int UP = 1;

		public const int DOWN = 6;

		public const int LEFT = 2;

		public const int RIGHT = 5;

		public const int FIRE = 8;

		public const int KEY_NUM0 = 48;

		public const int KEY_NUM1 = 49;

		public const int KEY_NUM2 = 50;

		public const int KEY_NUM4 = 52;

		public const int KEY_NUM5 = 53;

		public const int KEY_NUM6 = 54;

		public const int KEY_NUM8 = 56;

		public const int KEY_NUM9 = 57;

		public const int KEY_STAR = 42;

		public const int KEY_POUND = 35;

		protected Canvas()
		{
			this.title = "";
		}

		protected abstract void paint(Graphics g);

		protected virtual void keyPressed(int keyCode)
		{
		}

		protected virtual void keyReleased(int keyCode)
		{
		}

		protected virtual void keyRepeated(int keyCode)
		{
		}

		protected virtual void pointerPressed(int x, int y)
		{
		}

		protected virtual void pointerReleased(int x, int y)
		{
		}

		protected virtual void pointerDragged(int x, int y)
		{
		}

		protected virtual void showNotify()
		{
		}

		protected virtual void hideNotify()
		{
		}

		public void repaint()
		{
			Emulator.getEventQueue().queueRepaint();
		}

		public void serviceRepaints()
		{
			Emulator.getEventQueue().serviceRepaints();
		}

		public virtual void setFullScreenMode(bool mode)
		{
			// Asking for the current mode again, or any call while ignoreFullScreenMode is set,
			// changes nothing.
			if (this.fullScreen == mode || EmulatorState.ignoreFullScreenMode)
			{
				return;
			}
			this.fullScreen = mode;
			this.updateSize();
			// The MIDlet is told the new width and height after updateSize has recomputed them.
			this.sizeChanged(this.width, this.height);
			this.repaint();
		}

		public virtual int getKeyCode(int gameAction)
		{
			int keyCode = KeyCodeTable.getKeyCode(gameAction);
			// A 0 from the table means no key is mapped, so an unknown action throws.
			if (keyCode == 0)
			{
				throw new IllegalArgumentException();
			}
			return keyCode;
		}

		public virtual int getGameAction(int keyCode)
		{
			// Values 1 to 12 cover the MIDP game actions; 3, 4 and 7 are skipped because they are
			// not game actions.
			for (int action = 1; action <= 12; action++)
			{
				if (action != 3 && action != 4 && action != 7 && KeyCodeTable.getKeyCode(action) == keyCode)
				{
					return action;
				}
			}
			// This fallback applies only when the table maps no action to the key; for example,
			// KEY_NUM2 (50) gives UP.
			switch (keyCode)
			{
			case KEY_NUM2:
				return UP;
			case KEY_NUM8:
				return DOWN;
			case KEY_NUM4:
				return LEFT;
			case KEY_NUM6:
				return RIGHT;
			case KEY_NUM5:
				return FIRE;
			default:
				return 0;
			}
		}

		internal override void invokeShowNotify()
		{
			this.showNotify();
		}

		internal override void invokeHideNotify()
		{
			this.hideNotify();
		}

		// With the command menu open, keys move in it (as Screen does); otherwise they go to the MIDlet.
		public override void invokeKeyPressed(int keyCode)
		{
			if (!menuinit)
			{
				this.keyPressed(keyCode);
				return;
			}
			int n = this.commandslist.size();
			// Number key k fires commandslist entry k - '1' + 1. For example, '3' (51) fires entry
			// 3, and only when n is greater than 3.
			if (keyCode >= KEY_NUM1 && keyCode <= KEY_NUM9 && keyCode - KEY_NUM1 + 1 < n)
			{
				this.fireCommand((Command)this.commandslist.get(keyCode - KEY_NUM1 + 1));
			}
			else if (keyCode == KeyCodeTable.getKeyCode(UP) && this.selectedCommandIndex > 0)
			{
				this.selectedCommandIndex--;
			}
			else if (keyCode == KeyCodeTable.getKeyCode(DOWN) && this.selectedCommandIndex < n - 2)
			{
				this.selectedCommandIndex++;
			}
			else if (keyCode == KeyCodeTable.getKeyCode(FIRE) && this.selectedCommandIndex + 1 < n)
			{
				this.fireCommand((Command)this.commandslist.get(this.selectedCommandIndex + 1));
			}
			this.refreshSoftMenu();
		}

		public override void invokeKeyReleased(int keyCode)
		{
			if (!menuinit)
			{
				this.keyReleased(keyCode);
			}
		}

		public override void invokeKeyRepeated(int keyCode)
		{
			if (!menuinit)
			{
				this.keyRepeated(keyCode);
			}
		}

		public override void invokePointerPressed(int x, int y)
		{
			if (!menuinit)
			{
				this.pointerPressed(x, y);
				return;
			}
			// Menu rows are stacked upward from the bottom edge, h pixels each. With height 320, h
			// 20 and n 4, top is 259, and a press at y 285 fires entry (285-259)/20 + 1 = 2.
			int h = SoftBarHeight();
			int n = this.commandslist.size();
			int top = this.height - (n - 1) * h - 1;
			// Only presses in the right half of the canvas, within the rows, count.
			if (x >= (this.width >> 1) - 1 && y >= top && y < top + (n - 1) * h)
			{
				this.fireCommand((Command)this.commandslist.get((y - top) / h + 1));
			}
			else
			{
				// A press anywhere else closes the menu without firing a command.
				menuinit = false;
				this.refreshSoftMenu();
			}
		}

		public override void invokePointerReleased(int x, int y)
		{
			if (!menuinit)
			{
				this.pointerReleased(x, y);
			}
		}

		public override void invokePointerDragged(int x, int y)
		{
			if (!menuinit)
			{
				this.pointerDragged(x, y);
			}
		}

		public override void invokePaint(Graphics g)
		{
			g.setClip(0, 0, this.width, this.height);
			this.paint(g);
			// reset runs before paintSoftMenu, so the menu is not drawn with whatever Graphics
			// state the MIDlet left.
			g.reset();
			this.paintSoftMenu(g);
		}
	}
}
