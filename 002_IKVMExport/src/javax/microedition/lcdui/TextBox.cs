/*
 * Wraps one TextField as a whole screen: the constructor attaches and focuses the field directly,
 * the text methods pass straight through to it, and paint places it at the top of the content
 * area.
 */
using java.lang;

namespace javax.microedition.lcdui
{
	// A screen that is one TextField.
	public class TextBox : Screen
	{
		private TextField textField;

		public TextBox(string title, string text, int maxSize, int constraints) : base(title)
		{
			this.textField = new TextField(null, text, maxSize, constraints);
			this.textField.owner = this;
			this.textField.isLocked = true;
			this.items.addElement(this.textField);
			this.focusedItem = this.textField;
			this.textField.focus();
		}

		public virtual string getString()
		{
			return this.textField.getString();
		}

		public virtual void setString(string text)
		{
			this.textField.setString(text);
		}

		public virtual int setMaxSize(int maxSize)
		{
			return this.textField.setMaxSize(maxSize);
		}

		public virtual void setConstraints(int constraints)
		{
			this.textField.setConstraints(constraints);
		}

		protected internal override void paint(Graphics g)
		{
			this.textField.layout();
			// The field's vertical position is set to the content top on each paint.
			this.textField.bounds[1] = this.bounds[1];
			this.textField.paint(g);
		}

		public override void invokeKeyPressed(int keyCode)
		{
			// While the command popup is open, keys skip the field and go to the screen.
			if (!menuinit && this.textField.keyPressed(keyCode))
			{
				return;
			}
			base.invokeKeyPressed(keyCode);
		}
	}
}
