/*
 * Holds a length-bounded string with input-mode and flag constraints, edits it from phone keypad
 * codes, and draws it as a labelled, wrapped box. keyPressed either appends digits directly
 * (numeric modes) or runs a multi-tap cycle using lastKey, lastKeyTime and tapIndex, while '#'
 * deletes and '*' inserts a mode symbol or toggles case. Each handled key then notifies the owning
 * Form's item state listener and refreshes the owner's soft menu. layout must run before paint,
 * because it sets wrappedLines and the height in bounds[3] that paint relies on.
 */
using emulator;
using emulator.lcdui;
using java.lang;

namespace javax.microedition.lcdui
{
	// An editable text: keypad keys type as on a phone (multi-tap letters, or digits for numeric input), '#' deletes.
	public class TextField : Item
	{
		public const int NUMERIC = 2;

		public const int PHONENUMBER = 3;

		public const int DECIMAL = 5;

		public const int PASSWORD = 65536;

		public const int UNEDITABLE = 131072;

		public const int CONSTRAINT_MASK = 65535;

		/// <summary>
		/// Indexed by digit: each string is that key's multi-tap cycle and ends with the digit
		/// itself, so key 0 gives a space, then '0'.
		/// </summary>
		private static readonly string[] KeyLetters = new string[] { " 0", ".,?!'\"-()@/:_1", "abc2", "def3", "ghi4", "jkl5", "mno6", "pqrs7", "tuv8", "wxyz9" };

		private string text;

		private int maxSize;

		private int constraints;

		/// <summary>
		/// Key code of the previous multi-tap press; 0 makes the next press start a new character.
		/// </summary>
		private int lastKey;

		private long lastKeyTime;

		private int tapIndex;

		private bool upperCase;

		public TextField(string label, string text, int maxSize, int constraints) : base(label)
		{
			if (maxSize <= 0)
			{
				throw new IllegalArgumentException();
			}
			this.isLocked = true;
			// maxSize is stored before setString runs, because setString rejects text longer than
			// it.
			this.maxSize = maxSize;
			this.setConstraints(constraints);
			this.setString(text);
		}

		public virtual string getString()
		{
			return this.text;
		}

		public virtual void setString(string text)
		{
			// Null becomes empty, so text is never null and the Length calls elsewhere hold.
			text = (text != null) ? text : "";
			if (text.Length > this.maxSize)
			{
				throw new IllegalArgumentException();
			}
			this.text = text;
			// A new string ends any pending multi-tap, so the next press appends instead of
			// replacing the last character.
			this.lastKey = 0;
			this.repaintOwner();
		}

		public virtual int setMaxSize(int maxSize)
		{
			if (maxSize <= 0)
			{
				throw new IllegalArgumentException();
			}
			this.maxSize = maxSize;
			// Shrinking cuts the text to its first maxSize characters, so "hello" with 3 becomes
			// "hel"; unlike setString, this neither repaints nor resets the multi-tap state.
			if (this.text != null && this.text.Length > maxSize)
			{
				this.text = this.text.Substring(0, maxSize);
			}
			return maxSize;
		}

		public virtual void setConstraints(int constraints)
		{
			// Only the low 16 bits pick the mode and must be 0 to 5; PASSWORD and UNEDITABLE sit
			// above the mask. NUMERIC|PASSWORD (65538) masks to 2 and passes, while 6 throws.
			if ((constraints & CONSTRAINT_MASK) > DECIMAL)
			{
				throw new IllegalArgumentException();
			}
			this.constraints = constraints;
			this.repaintOwner();
		}

		private void repaintOwner()
		{
			if (this.owner != null)
			{
				this.owner.refreshSoftMenu();
			}
		}

		private bool numeric()
		{
			int mode = this.constraints & CONSTRAINT_MASK;
			return mode == NUMERIC || mode == PHONENUMBER || mode == DECIMAL;
		}

		// A keypad key typed into the field; false when the key does not edit (it then moves the focus or goes to commands).
		internal virtual bool keyPressed(int keyCode)
		{
			if ((this.constraints & UNEDITABLE) != 0)
			{
				return false;
			}
			long now = java.lang.System.currentTimeMillis();
			if (keyCode == Canvas.KEY_POUND)
			{
				// '#' on empty text changes nothing but still counts as handled and notifies.
				if (this.text.Length > 0)
				{
					this.text = this.text.Substring(0, this.text.Length - 1);
				}
				this.lastKey = 0;
			}
			else if (keyCode == Canvas.KEY_STAR)
			{
				int mode = this.constraints & CONSTRAINT_MASK;
				if (mode == PHONENUMBER)
				{
					this.type("+");
				}
				else if (mode == DECIMAL)
				{
					this.type(".");
				}
				else if (mode == NUMERIC)
				{
					this.type("-");
				}
				else
				{
					// Letters typed afterwards follow the toggle; letters already typed keep their
					// case.
					this.upperCase = !this.upperCase;
				}
				this.lastKey = 0;
			}
			else if (keyCode >= Canvas.KEY_NUM0 && keyCode <= Canvas.KEY_NUM9)
			{
				int digit = keyCode - Canvas.KEY_NUM0;
				if (this.numeric())
				{
					// KEY_NUM0 to KEY_NUM9 equal the character codes of '0' to '9', so the cast
					// yields the digit.
					this.type(String.valueOf((char)keyCode));
					this.lastKey = 0;
				}
				else
				{
					string letters = KeyLetters[digit];
					// Pressing key 2 quickly four times gives 'a', 'b', 'c', then '2', and a fifth
					// press wraps back to 'a' ("abc2" has length 4). A gap of 1000 ms or more, or
					// a different key, starts a new character at index 0.
					if (keyCode == this.lastKey && now - this.lastKeyTime < 1000L && this.text.Length > 0)
					{
						this.tapIndex = (this.tapIndex + 1) % letters.Length;
						this.text = this.text.Substring(0, this.text.Length - 1);
					}
					else
					{
						this.tapIndex = 0;
					}
					string ch = letters.Substring(this.tapIndex, 1);
					this.type(this.upperCase ? ch.ToUpperInvariant() : ch);
					this.lastKey = keyCode;
					this.lastKeyTime = now;
				}
			}
			else
			{
				return false;
			}
			if (this.owner is Form && ((Form)this.owner).itemStateListener != null)
			{
				((Form)this.owner).itemStateListener.itemStateChanged(this);
			}
			this.repaintOwner();
			return true;
		}

		private void type(string s)
		{
			// At maxSize the input is dropped silently, while keyPressed still reports the key as
			// handled.
			if (this.text.Length < this.maxSize)
			{
				this.text = this.text + s;
			}
		}

		private string shownText()
		{
			if ((this.constraints & PASSWORD) != 0)
			{
				return new string('*', this.text.Length);
			}
			return this.text;
		}

		private string[] lines()
		{
			string[] lines = TextWrapper.wrap(this.shownText(), Screen.TitleFont, this.bounds[2] - 12, this.bounds[2] - 12);
			// Empty text still yields one line, so the box keeps its height and paint has a last
			// line for the cursor.
			return (lines.Length > 0) ? lines : new string[] { "" };
		}

		protected internal override void layout()
		{
			base.layout();
			// Two text lines at a font height of 14 with no label give 4 + 28 + 6 = 38. Each label
			// line adds the label font height plus 2, the same step paint uses.
			int h = 4 + this.lines().Length * Screen.FontHeight + 6;
			if (this.label != null)
			{
				this.wrappedLines = TextWrapper.wrap(this.label, Item.LabelFont, this.bounds[2] - 8, this.bounds[2] - 8);
				h += this.wrappedLines.Length * (Item.LabelFont.getHeight() + 2);
			}
			else
			{
				this.wrappedLines = null;
			}
			this.bounds[3] = h;
		}

		protected internal override void paint(Graphics g)
		{
			base.paint(g);
			int x = this.bounds[0] + 4;
			int y = this.bounds[1] + 2;
			g.setColor(0);
			if (this.wrappedLines != null)
			{
				g.setFont(Item.LabelFont);
				for (int i = 0; i < this.wrappedLines.Length; i++)
				{
					g.drawString(this.wrappedLines[i], x, y, Graphics.TOP | Graphics.LEFT);
					y += Item.LabelFont.getHeight() + 2;
				}
			}
			string[] lines = this.lines();
			int boxHeight = lines.Length * Screen.FontHeight + 4;
			g.setColor(this.focused ? 0xFFFFFF : 0xF0F0F0);
			g.fillRect(x, y, this.bounds[2] - 8, boxHeight);
			g.setColor(0x808080);
			g.drawRect(x, y, this.bounds[2] - 9, boxHeight - 1);
			g.setColor(0);
			g.setFont(Screen.TitleFont);
			for (int i = 0; i < lines.Length; i++)
			{
				g.drawString(lines[i], x + 2, y + 2 + i * Screen.FontHeight, Graphics.TOP | Graphics.LEFT);
			}
			if (this.focused)
			{
				string last = lines[lines.Length - 1];
				// Edits only append or remove at the end, so the cursor is drawn after the width
				// of the last wrapped line and spans that line's height.
				int cx = x + 2 + Screen.TitleFont.stringWidth(last);
				g.drawLine(cx, y + 2 + (lines.Length - 1) * Screen.FontHeight, cx, y + 1 + lines.Length * Screen.FontHeight);
			}
		}
	}
}
