/*
 * Implements a single-line text input widget that takes both phone keypad multi-tap entry and
 * direct character keys, with optional masking, a label and a mode indicator. HandleKey turns key
 * codes into edits of Text and caretPosition. Each edit then calls UpdateMaskedText and
 * UpdateLayout, which recompute the starred copy, the box geometry and the horizontal scroll, and
 * notify Listener. Animate runs once per tick to close the multi-tap window, blink the caret and
 * scroll an over-long label, and the Paint methods draw from the state these leave behind.
 * Releasing the pointer on an armed field hands editing to a platform text box instead.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

using App.Widgets.Animation;
using vn.me.Callbacks;
using vn.me.Ui;
using vn.me.core;

using game.platform;

namespace App.Me.Screens
{
	[ImplementsAttribute(new string[]{"vn.me.c.c.a"})]
	[SourceFileAttribute(null)]
	public sealed partial class TextField : Widget, IDataCallback
	{
		// Number of ticks a multi-tap character stays open for replacement; only element 0 is
		// read, giving 18 ticks.
		[ModifiersAttribute(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static int[] multiTapDelays;
		// Static, so it is shared by all instances and overwritten by each construction with that
		// field's font height minus one.
		private static int caretHeight;
		// Multi-tap tables indexed by keyCode - 48, so digit keys 0-9 use entries 0-9 and the
		// remapped star and hash keys use 10 and 11; caseMode 3 takes a string's last character,
		// which is the digit for keys 0-9.
		private static string[] keyCharacters;
		private static string[] plainKeyCharacters;
		protected internal string Text;
		private string maskedText;
		private string displayText;
		private int caretPosition;
		private int tickCount;
		public int MaxLength;
		private int scrollOffset;
		private int lastKey;
		private int multiTapTimer;
		private int multiTapIndex;
		private int caretHoldTicks;
		public int InputMode;
		// Static and set once a key in the letter range arrives, so it switches every field to
		// direct-entry handling and hides the mode indicator.
		private static bool qwertyKeyboard;
		private bool showModeIndicator;
		private int modeIndicatorWidth;
		private bool pendingEdit;
		private string label;
		public int LabelWidth;
		// Index into caseModeNames: 0 lowercases, 1 and 2 uppercase, and 3 takes the key string's
		// last character; 1 drops back to 0 after one letter.
		private int caseMode;
		private static string[] caseModeNames;
		private static int modeSwitchKey;
		private static int smileyKey;
		private RichText textFont;
		private RichText hintFont;
		private RichText indicatorFont;
		private int borderColor;
		private int reservedValue;
		private MenuCommand clearCommand;
		private static MenuCommand smileyCommand;
		private int boxX;
		private int boxY;
		private int boxWidth;
		private int boxHeight;
		private string hint;
		public IDataCallback Listener;
		private int reservedCounter;
		private int labelScroll;
		private long lastScrollTime;
		static TextField()
		{
			Widget.EnsureInitialized();
			multiTapDelays = new int[]{18, 14, 11, 9, 6, 4, 2};
			caretHeight = 0;
			keyCharacters = new string[]{" 0", ".,@?!_1\"/$-():*+<=>;%&~#%^&*{}[];\'/1", "abc2áàảãạâấầẩẫậăắằẳẵặ2", "def3đéèẻẽẹêếềểễệ3", "ghi4íìỉĩị4", "jkl5", "mno6óòỏõọôốồổỗộơớờởỡợ6", "pqrs7", "tuv8úùủũụưứừửữự8", "wxyz9ýỳỷỹỵ9", "*", "#"};
			plainKeyCharacters = new string[]{"0", "1", "abc2", "def3", "ghi4", "jkl5", "mno6", "pqrs7", "tuv8", "wxyz9", "0", "0"};
			caseModeNames = new string[]{"abc", "Abc", "ABC", "123"};
			modeSwitchKey = 35;
			smileyKey = 42;
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public static void InitStatics()
		{
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public TextField() : this(0, 0, 0, 0, "")
		{
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public void SetInputMode(int mode)
		{
			this.InputMode = mode;
			this.UpdateMaskedText();
			// Mode 1 shows "123" in the indicator, while every other mode starts lowercase.
			switch (mode)
			{
				case 0: 
				case 2: 
				case 3: 
				
				{
					this.caseMode = 0;
					break;
				}
				
				case 1: 
				{
					this.caseMode = 3;
					break;
				}
				
			}
			this.modeIndicatorWidth = 0;
			if (this.showModeIndicator)
			{
				this.modeIndicatorWidth = indicatorFont.MeasureWidth("ABC") + 5;
			}
		}
		public string GetText()
		{
			return this.Text;
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public TextField(int x, int y, int width, int height) : this(x, y, width, height, ((string) null))
		{
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public TextField(int x, int y, int width, int height, string labelText) : this(x, y, width, height, labelText, Fonts.TextRenderer2, Fonts.TextRenderer2, Fonts.TextRenderer2)
		{
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public void SetText(string text)
		{
			if (text != null)
			{
				// -1982 is the sentinel for no pending key, so the next keypad press starts a new
				// character instead of cycling the last one.
				this.lastKey = - 1982;
				this.multiTapTimer = 0;
				this.multiTapIndex = 0;
				this.Text = text;
				this.displayText = text;
				this.UpdateMaskedText();
				// The caret moves to the end of the new text before UpdateLayout scrolls to it.
				this.caretPosition = text.Length;
				this.UpdateLayout();
			}
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public void Backspace()
		{
			// Deletes the character left of the caret: "abc" with the caret at 2 becomes "ac" with
			// the caret at 1.
			if (this.caretPosition > 0 && this.Text.Length > 0)
			{
				this.Text = this.Text.Substring(0, this.caretPosition - 1) + this.Text.Substring(this.caretPosition);
				this.caretPosition--;
				this.UpdateLayout();
				this.UpdateMaskedText();
			}
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public void SetLabel(string text)
		{
			// Margin << 1 adds the margin on both sides of the label.
			this.SetLabelWidth(Fonts.TextRenderer.MeasureWidth(text) + (Margin << 1));
			this.label = text;
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public void SetLabelWidth(int width)
		{
			// Caps the label so 60 pixels of the width remain for the input area.
			if (width > Width - 60)
			{
				width = Width - 60;
			}
			this.LabelWidth = width;
			this.UpdateLayout();
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private TextField(int x, int y, int width, int height, string labelText, RichText font, RichText hintTextFont, RichText modeFont) : base(x, y, width, height)
		{
			this.Text = "";
			this.maskedText = "";
			this.displayText = "";
			this.caretPosition = 0;
			this.tickCount = 0;
			this.MaxLength = 500;
			this.scrollOffset = 0;
			this.lastKey = - 1982;
			this.multiTapTimer = 0;
			this.multiTapIndex = 0;
			this.caretHoldTicks = 10;
			this.InputMode = 0;
			this.showModeIndicator = true;
			this.pendingEdit = false;
			this.LabelWidth = 0;
			this.caseMode = 0;
			this.textFont = Fonts.TextRenderer2;
			this.hintFont = Fonts.TextRenderer2;
			this.indicatorFont = Fonts.TextRenderer2;
			this.borderColor = Theme.SelectionColor;
			this.reservedValue = 0;
			this.hint = "";
			this.reservedCounter = 0;
			this.labelScroll = 0;
			this.lastScrollTime = 0L;
			this.textFont = font;
			this.hintFont = hintTextFont;
			this.indicatorFont = modeFont;
			// Without label text the input box starts at x = 0; with one, IconPadding is added on
			// both sides.
			this.LabelWidth = labelText != null?font.MeasureWidth(labelText) + 2 * Theme.IconPadding:0;
			this.label = labelText;
			this.pendingEdit = false;
			this.Text = "";
			caretHeight = this.textFont.GetHeight() - 1;
			// The right soft command acts as backspace through OnMessage.
			this.RightCommand = (this.clearCommand = new MenuCommand(0, ImageItem.GetLocalizedText(3), this));
			this.modeIndicatorWidth = indicatorFont.MeasureWidth("ABC") + 5;
			this.Padding = 1;
			this.UpdateLayout();
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private bool InsertCharacter(int ch)
		{
			// Mode 3 accepts only ASCII digits and letters, and mode 1 only digits. A rejected
			// character returns false so the key stays unhandled, while a character dropped for
			// exceeding MaxLength still returns true.
			if (this.InputMode == 3)
			{
				if ((ch < 48 || ch > 57) && (ch < 65 || ch > 90) && (ch < 97 || ch > 122))
				{
					return false;
				}
			}
			else if (this.InputMode == 1)
			{
				if (ch < 48 || ch > 57)
				{
					return false;
				}
			}
			if (this.Text.Length < this.MaxLength)
			{
				string newText = this.Text.Substring(0, this.caretPosition) + ((char) ch);
				if (this.caretPosition < this.Text.Length)
				{
					newText = newText + this.Text.Substring(this.caretPosition);
				}
				this.Text = newText;
				this.caretPosition++;
				this.UpdateMaskedText();
				this.UpdateLayout();
			}
			return true;
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void UpdateLayout()
		{
			if (this.Text.Length == 0)
			{
				this.displayText = this.hint;
				this.displayText = this.maskedText;
			}
			else
			{
				this.displayText = this.Text;
			}
			// The input box starts right after the label and spans the rest of the width, one
			// pixel short for the border.
			this.boxX = this.LabelWidth;
			this.boxY = 0;
			this.boxWidth = Width - 1 - this.LabelWidth;
			this.boxHeight = Height - 1;
			// When shorter text no longer reaches the right edge, scrolling is pulled back so its
			// end sits against the mode indicator.
			if (this.scrollOffset < 0 && (this.textFont.MeasureWidth(this.displayText) + this.scrollOffset < this.boxWidth - this.Margin - 13 - this.modeIndicatorWidth))
			{
				this.scrollOffset = this.boxWidth - 10 - this.modeIndicatorWidth - this.textFont.MeasureWidth(this.displayText);
			}
			// If the caret falls at or left of the box start, the text scrolls so the caret lands
			// 40 pixels in: a prefix 200 wide gives scrollOffset -160.
			if (this.scrollOffset + this.textFont.MeasureWidth(this.displayText.Substring(0, this.caretPosition)) <= 0)
			{
				this.scrollOffset = - this.textFont.MeasureWidth(this.displayText.Substring(0, this.caretPosition));
				this.scrollOffset += 40;
			}
			else if (this.scrollOffset + this.textFont.MeasureWidth(this.displayText.Substring(0, this.caretPosition)) >= this.boxWidth - 12 - this.modeIndicatorWidth)
			{
				// Past the right limit, the text shifts left so the caret sits just inside the
				// indicator, less twice the margin.
				this.scrollOffset = this.boxWidth - 10 - this.modeIndicatorWidth - this.textFont.MeasureWidth(this.displayText.Substring(0, this.caretPosition)) - (this.Margin << 1);
			}
			// The offset is never left positive, so short text always starts at the left edge.
			if (this.scrollOffset > 0)
			{
				this.scrollOffset = 0;
			}
			if (this.Listener != null)
			{
				// Listeners hear of every layout change through a command with code -6, with this
				// field as the second element.
				this.Listener.Receive(new object[]{new MenuCommand(- 6, null, null), this});
			}
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void UpdateMaskedText()
		{
			// Masking applies only in mode 2. Each character becomes '*', except that while a
			// multi-tap window is open the character before the caret stays visible: "abc" with
			// the caret at 3 gives "**c".
			if (this.InputMode == 2)
			{
				this.maskedText = "";
				int index = 0;
				while (true)
				{
					if (index >= this.Text.Length)
					{
						break;
					}
					this.maskedText = this.maskedText + "*";
					index++;
				}
				if (this.multiTapTimer > 0 && this.caretPosition > 0)
				{
					this.maskedText = (this.maskedText.Substring(0, this.caretPosition - 1) + this.Text[this.caretPosition - 1]) + this.maskedText.Substring(this.caretPosition);
				}
			}
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public sealed override void SetBounds(int x, int y, int width, int height)
		{
			base.SetBounds(x, y, width, height);
			if (this.LabelWidth != 0)
			{
				string shortLabel = this.label;
				// The label is cut one character at a time until its width fits in two thirds of
				// the field; at a width of 240 the limit is 160 pixels.
				this.LabelWidth = this.textFont.MeasureWidth(shortLabel) + this.Margin;
				while (true)
				{
					if (this.LabelWidth <= (Width << 1) / 3)
					{
						break;
					}
					shortLabel = shortLabel.Substring(0, shortLabel.Length - 1);
					this.LabelWidth = this.textFont.MeasureWidth(shortLabel) + this.Margin;
				}
				this.label = shortLabel;
				this.UpdateLayout();
			}
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		protected internal sealed override void PaintOverlay()
		{
			// Style variant 0 hands drawing to the theme; otherwise a border is drawn, plus an
			// inner selection-colour border when focused.
			if (Theme.StyleVariant == 0)
			{
				Theme.DrawTabBackground(this);
				return;
			}
			if (this.Focused)
			{
				BaseCanvas.Graphics.setColor(1655180);
			}
			else
			{
				BaseCanvas.Graphics.setColor(3033945);
			}
			BaseCanvas.Graphics.drawRect(this.boxX, this.boxY, this.boxWidth, this.boxHeight);
			if (this.Focused)
			{
				BaseCanvas.Graphics.setColor(Theme.SelectionColor);
				BaseCanvas.Graphics.drawRect(this.boxX + 1, 1, this.boxWidth - 2, this.boxHeight - 2);
			}
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public sealed override void PaintBackground()
		{
			// Outside style 1, a focused field is filled behind the input area only. The case mode
			// name is shown in the indicator unless direct-entry handling is active.
			if (Theme.StyleVariant != 1)
			{
				if (this.Focused)
				{
					BaseCanvas.Graphics.setColor(Theme.BlackColor);
					if (this.LabelWidth == 0)
					{
						BaseCanvas.Graphics.fillRoundRect(0, 0, Width - 1, Height - 1, Theme.CornerRadius, Theme.CornerRadius);
					}
					else
					{
						BaseCanvas.Graphics.fillRoundRect(0 + this.LabelWidth, 0, Width - 1 - this.LabelWidth, Height - 1, Theme.CornerRadius, Theme.CornerRadius);
					}
				}
				if (!qwertyKeyboard && this.showModeIndicator)
				{
					BaseCanvas.Graphics.setColor(Theme.MutedColor);
					BaseCanvas.Graphics.fillRect(Width - this.modeIndicatorWidth - 3, 3, this.modeIndicatorWidth, this.boxHeight - 4);
					BaseCanvas.Graphics.fillRect(Width - 3, 4, 1, this.boxHeight - 6);
					this.indicatorFont.Draw(BaseCanvas.Graphics, caseModeNames[this.caseMode], Width - 4, this.boxHeight - this.indicatorFont.GetHeight() >> 1, 24);
				}
			}
			else
			{
				// Style 1 fills the input area when focused or padded, and shows the indicator
				// unless digit mode is set.
				if (this.Focused || this.Padding > 0)
				{
					BaseCanvas.Graphics.setColor(16777215);
					BaseCanvas.Graphics.fillRect(this.boxX + 1, 1, this.boxWidth - 1, Height - 2);
				}
				if (!qwertyKeyboard && this.InputMode != 1)
				{
					BaseCanvas.Graphics.setColor(8955067);
					BaseCanvas.Graphics.fillRect(Width - this.modeIndicatorWidth - 3, 3, this.modeIndicatorWidth, this.boxHeight - 5);
					this.indicatorFont.Draw(BaseCanvas.Graphics, caseModeNames[this.caseMode], Width - 3, this.boxHeight - this.indicatorFont.GetHeight() >> 1, 24);
				}
			}
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public sealed override void PaintContent()
		{
			RichText font = this.textFont;
			int textX = Theme.IconPadding + this.scrollOffset;
			int fieldHeight = Height;
			int fontHeight = this.textFont.GetHeight();
			// The hint stands in for empty text, and mode 2 draws the starred copy.
			if (this.Text.Length == 0)
			{
				this.displayText = this.hint;
			}
			else if (this.InputMode == 2)
			{
				this.displayText = this.maskedText;
			}
			else
			{
				this.displayText = this.Text;
			}
			if (this.LabelWidth == 0)
			{
				font.Draw(BaseCanvas.Graphics, this.displayText, textX, fieldHeight - fontHeight - this.Margin - this.Padding >> 1, 20);
			}
			else
			{
				// With a label, drawing is first clipped to the label area, which scrolls while
				// focused. It is then clipped to the input box, so scrolled text cannot spill over
				// the label or the indicator.
				BaseCanvas.Graphics.clipRect(0, this.boxY, this.boxX + this.boxWidth - this.modeIndicatorWidth - 6, this.boxHeight);
				if (this.Focused)
				{
					Fonts.TextRenderer.Draw(BaseCanvas.Graphics, this.label, - this.labelScroll, Height - this.textFont.GetHeight() >> 1, 20);
				}
				else
				{
					Fonts.TextRenderer.Draw(BaseCanvas.Graphics, this.label, 0, Height - this.textFont.GetHeight() >> 1, 20);
				}
				BaseCanvas.Graphics.setClip(this.boxX + 3, this.boxY, this.boxWidth - this.modeIndicatorWidth - 6, this.boxHeight);
				this.textFont.Draw(BaseCanvas.Graphics, this.displayText, Theme.IconPadding + this.scrollOffset + this.LabelWidth, this.boxHeight - this.textFont.GetHeight() >> 1, 20);
			}
			// The caret hides while a multi-tap character can still change and stays solid for
			// caretHoldTicks after a move. Otherwise it blinks by tickCount / 5 % 2: on for ticks
			// 0-4, off for 5-9.
			if (this.Focused && this.multiTapTimer == 0 && (this.caretHoldTicks > 0 || this.tickCount / 5 % 2 == 0))
			{
				BaseCanvas.Graphics.setColor(Theme.WhiteColor);
				if (this.LabelWidth == 0)
				{
					// Caret x is the scrolled text start plus the width of the text before the
					// caret.
					BaseCanvas.Graphics.fillRect(Theme.IconPadding + this.scrollOffset + this.textFont.MeasureWidth(this.displayText.Substring(0, this.caretPosition)) + 1, (Height - caretHeight >> 1) + 1, 1, caretHeight);
				}
				else
				{
					BaseCanvas.Graphics.fillRect(Theme.IconPadding + this.scrollOffset + this.LabelWidth + this.textFont.MeasureWidth(this.displayText.Substring(0, this.caretPosition)) + 1, (Height - caretHeight >> 1) + 1, 1, caretHeight);
				}
			}
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public sealed override void Animate()
		{
			base.Animate();
			this.tickCount++;
			if (this.multiTapTimer > 0)
			{
				this.multiTapTimer--;
				// Closing the window commits the character. The sentinel is restored so the same
				// key starts a new character, a one-letter capital mode drops back to lowercase,
				// and masking hides the last character again.
				if (this.multiTapTimer == 0)
				{
					this.multiTapIndex = 0;
					if (this.caseMode == 1 && this.lastKey != modeSwitchKey)
					{
						this.caseMode = 0;
					}
					this.lastKey = - 1982;
					this.UpdateMaskedText();
				}
			}
			if (this.caretHoldTicks > 0)
			{
				this.caretHoldTicks--;
			}
			// An over-wide label scrolls one pixel per tick. Once it has scrolled its full width
			// it restarts from -LabelWidth, entering from the right.
			if (java.lang.System.currentTimeMillis() - this.lastScrollTime > 100L && this.label != null && this.LabelWidth < this.textFont.MeasureWidth(this.label))
			{
				this.labelScroll = ++this.labelScroll < this.textFont.MeasureWidth(this.label)?this.labelScroll:- this.LabelWidth;
			}
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public sealed override bool HandlePointerReleased(int x, int y)
		{
			// A tap on an armed field opens a platform text box prefilled with the current text
			// and MaxLength. Its constraint follows InputMode, and its commands go to a
			// TextInputListener.
			if (this.Armed)
			{
				this.Armed = false;
				ITextBox textBox = DriverManager.textBoxFactory.create("", "", 500, 0);
				textBox.addCommand(new J2MECommand(ImageItem.GetLocalizedText(6), 4, 0));
				textBox.addCommand(new J2MECommand(ImageItem.GetLocalizedText(0), 2, 0));
				textBox.setCommandListener(new TextInputListener(this, textBox));
				if (this.InputMode == 2)
				{
					textBox.setConstraints(65536);
				}
				else if (this.InputMode == 1)
				{
					textBox.setConstraints(2);
				}
				else
				{
					textBox.setConstraints(0);
				}
				textBox.setString(this.Text);
				textBox.setMaxSize_(this.MaxLength);
				DriverManager.currentDisplay.setCurrent(textBox);
				return true;
			}
			return false;
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public sealed override bool HandleKey(int eventType, int keyCode)
		{
			// Events of type 1 are left unhandled, and -8 deletes like the clear command.
			if (eventType == 1)
			{
				return false;
			}
			if (keyCode == - 8)
			{
				this.Backspace();
				return true;
			}
			// A key code in the range 65-122 (ASCII 'A' to 'z') marks the device as having a full
			// keyboard.
			if (keyCode >= 65 && keyCode <= 122)
			{
				qwertyKeyboard = true;
				this.modeIndicatorWidth = 0;
			}
			if (qwertyKeyboard)
			{
				if (keyCode == 45)
				{
					// Pressing '-' again while it is lastKey and the timer is under
					// multiTapDelays[0] replaces the character before the caret with '_', except
					// in digit mode.
					if (keyCode == this.lastKey && this.multiTapTimer < multiTapDelays[0] && this.InputMode != 1)
					{
						this.Text = this.Text.Substring(0, this.caretPosition != 0?this.caretPosition - 1:0) + '_' + this.Text.Substring(this.caretPosition);
						this.displayText = this.Text;
						this.UpdateMaskedText();
						this.UpdateLayout();
						this.lastKey = - 1982;
						return true;
					}
					this.lastKey = 45;
				}
				if (this.Visible && RichText.UseSmileys && keyCode == smileyKey && this.InputMode == 0 && smileyCommand != null)
				{
					smileyCommand.Dispatch(new object[]{smileyCommand, this});
					return true;
				}
				// Direct entry inserts the key's character, and digit mode rejects non-digits. In
				// other modes, codes below 32 fall through to keypad and navigation handling.
				if (this.InputMode == 1)
				{
					if (keyCode >= 48 && keyCode <= 57)
					{
						return this.InsertCharacter(keyCode);
					}
					return false;
				}
				else if (keyCode >= 32)
				{
					return this.InsertCharacter(keyCode);
				}
			}
			// The hash key cycles abc, Abc, ABC, 123 except in digit mode. Setting multiTapTimer
			// to 1 lets Animate restore the sentinel on the next tick without resetting caseMode
			// 1.
			if (keyCode == modeSwitchKey)
			{
				if (this.InputMode != 1)
				{
					this.caseMode = (this.caseMode + 1) % 4;
				}
				this.multiTapTimer = 1;
				this.lastKey = keyCode;
				return true;
			}
			if (this.Visible && RichText.UseSmileys && keyCode == smileyKey && this.InputMode == 0 && smileyCommand != null)
			{
				smileyCommand.Dispatch(new object[]{smileyCommand, this});
				return true;
			}
			// Star and hash become 58 and 59, so they index entries 10 and 11 of the key tables.
			if (keyCode == 42)
			{
				keyCode = 58;
			}
			if (keyCode == 35)
			{
				keyCode = 59;
			}
			if (keyCode >= 48 && keyCode <= 59)
			{
				// Digit mode inserts the digit itself, while modes 0, 2 and 3 use multi-tap.
				if (this.InputMode != 0 && this.InputMode != 2 && this.InputMode != 3)
				{
					if (this.InputMode == 1)
					{
						this.InsertCharacter(keyCode);
						this.multiTapTimer = 1;
					}
				}
				else
				{
					string[] keys;
					if (this.InputMode == 3)
					{
						keys = plainKeyCharacters;
					}
					else
					{
						keys = keyCharacters;
					}
					char ch;
					string newText;
					// Repeating the last key cycles its string and replaces the character before
					// the caret. In mode 0, pressing 2 gives 'a', a second press within the window
					// gives 'b' and a third gives 'c'.
					if (keyCode == this.lastKey)
					{
						this.multiTapIndex = (this.multiTapIndex + 1) % keys[keyCode - 48].Length;
						ch = keys[keyCode - 48][this.multiTapIndex];
						if (this.caseMode == 0)
						{
							ch = char.ToLowerInvariant(ch);
						}
						else if (this.caseMode == 1)
						{
							ch = char.ToUpperInvariant(ch);
						}
						else if (this.caseMode == 2)
						{
							ch = char.ToUpperInvariant(ch);
						}
						else
						{
							ch = keys[keyCode - 48][keys[keyCode - 48].Length - 1];
						}
						newText = this.Text.Substring(0, this.caretPosition <= 0?0:this.caretPosition - 1) + ch;
						if (this.caretPosition < this.Text.Length)
						{
							newText = newText + this.Text.Substring(this.caretPosition);
						}
						this.Text = newText;
						this.multiTapTimer = multiTapDelays[0];
						this.UpdateMaskedText();
					}
					else if (this.Text.Length < this.MaxLength)
					{
						// Starting a new character after an earlier key has been recorded ends the
						// one-letter capital mode.
						if (this.caseMode == 1 && this.lastKey != - 1982)
						{
							this.caseMode = 0;
						}
						this.multiTapIndex = 0;
						ch = keys[keyCode - 48][this.multiTapIndex];
						if (this.caseMode == 0)
						{
							ch = char.ToLowerInvariant(ch);
						}
						else if (this.caseMode == 1)
						{
							ch = char.ToUpperInvariant(ch);
						}
						else if (this.caseMode == 2)
						{
							ch = char.ToUpperInvariant(ch);
						}
						else
						{
							ch = keys[keyCode - 48][keys[keyCode - 48].Length - 1];
						}
						// New characters are inserted at the caret; when Text is already at
						// MaxLength, the press is consumed without change.
						newText = this.Text.Substring(0, this.caretPosition) + ch;
						if (this.caretPosition < this.Text.Length)
						{
							newText = newText + this.Text.Substring(this.caretPosition);
						}
						this.Text = newText;
						this.multiTapTimer = multiTapDelays[0];
						this.caretPosition++;
						this.UpdateMaskedText();
						this.UpdateLayout();
					}
					this.lastKey = keyCode;
				}
				return true;
			}
			// Any other key ends multi-tap, so a later keypad press starts a fresh character.
			this.multiTapIndex = 0;
			this.lastKey = - 1982;
			// -3 and -4 move the caret left and right and keep it solid for 10 ticks; at either
			// end they return false.
			if (keyCode == - 3)
			{
				if (this.caretPosition > 0)
				{
					this.caretPosition--;
					this.UpdateLayout();
					this.caretHoldTicks = 10;
					return true;
				}
			}
			else if (keyCode == - 4)
			{
				if (this.caretPosition < this.Text.Length)
				{
					this.caretPosition++;
					this.UpdateLayout();
					this.caretHoldTicks = 10;
					return true;
				}
			}
			else
			{
				this.lastKey = keyCode;
			}
			return false;
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public void OnMessage(object message)
		{
			// Only the clear command is acted on, deleting one character.
			if (((object[]) message)[0] == (object) this.clearCommand)
			{
				this.Backspace();
			}
		}
		void IDataCallback.Receive(object message)
		{
			this.OnMessage(message);
		}
	}
}
