/*
 * Keeps the alert's text, image and timeout. DISMISS_COMMAND is added at construction, dropped
 * when the MIDlet adds a command, and restored when removals leave no commands. paint stacks the
 * image, then the wrapped text, down from the top of the content bounds.
 */
using emulator;
using emulator.lcdui;
using java.lang;

namespace javax.microedition.lcdui
{
	// A message shown for a while (or until dismissed), then the screen shown before it (or the one given).
	public class Alert : Screen
	{
		/// <summary>
		/// FOREVER is the only value at or below zero that setTimeout accepts.
		/// </summary>
		public const int FOREVER = -2;

		public static readonly Command DISMISS_COMMAND = new Command("Done", Command.OK, 0);

		internal Displayable next;

		private string text;

		private Image image;

		private int timeout;

		public Alert(string title) : this(title, null, null, null)
		{
		}

		public Alert(string title, string alertText, Image alertImage, AlertType alertType) : base(title)
		{
			this.text = alertText;
			this.image = alertImage;
			this.timeout = this.getDefaultTimeout();
			this.commands.addElement(DISMISS_COMMAND);
			this.updateCommands();
		}

		public virtual int getDefaultTimeout()
		{
			return 2000;
		}

		public virtual int getTimeout()
		{
			return this.timeout;
		}

		public virtual void setTimeout(int time)
		{
			// For example, 0 and -1 throw, while -2 (FOREVER) is stored.
			if (time <= 0 && time != FOREVER)
			{
				throw new IllegalArgumentException();
			}
			this.timeout = time;
		}

		public virtual void setString(string str)
		{
			this.text = str;
			this.refreshSoftMenu();
		}

		public override void addCommand(Command cmd)
		{
			// Dropping the built-in Done command first means the MIDlet's own commands replace it
			// instead of sitting beside it.
			this.commands.removeElement(DISMISS_COMMAND);
			base.addCommand(cmd);
		}

		public override void removeCommand(Command cmd)
		{
			base.removeCommand(cmd);
			// Done returns only once the last command is gone, so the alert keeps a way to be
			// dismissed.
			if (this.commands.size() == 0)
			{
				this.commands.addElement(DISMISS_COMMAND);
				this.updateCommands();
			}
		}

		// Without a listener of the MIDlet's, a command dismisses the alert.
		internal override void fireCommand(Command c)
		{
			if (this.commandsListener != null)
			{
				base.fireCommand(c);
				return;
			}
			// menuinit is cleared so the command menu is not still open when the next screen
			// shows.
			menuinit = false;
			Emulator.getCurrentDisplay().show(this.next);
		}

		protected internal override void paint(Graphics g)
		{
			int y = this.bounds[1] + 2;
			if (this.image != null)
			{
				g.drawImage(this.image, this.width >> 1, y, Graphics.TOP | Graphics.HCENTER);
				// Each stacked part advances y by its height plus a 2-pixel gap.
				y += this.image.getHeight() + 2;
			}
			if (this.text != null)
			{
				g.setColor(0);
				g.setFont(Screen.TitleFont);
				// Lines wrap to the content width minus a 4-pixel margin, matching the x = 4
				// start.
				string[] lines = TextWrapper.wrap(this.text, Screen.TitleFont, this.bounds[2] - 4, this.bounds[2] - 4);
				for (int i = 0; i < lines.Length; i++)
				{
					g.drawString(lines[i], 4, y, Graphics.TOP | Graphics.LEFT);
					y += Screen.FontHeight + 2;
				}
			}
		}
	}
}
