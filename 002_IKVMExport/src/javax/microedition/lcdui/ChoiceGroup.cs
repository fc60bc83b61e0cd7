/*
 * Keeps four parallel Vectors indexed alike: strings, images, fonts and selected flags. Every
 * insert and delete touches all four, so they stay the same length. Outside MULTIPLE, exactly one
 * flag is set whenever the group has elements; MULTIPLE flags are independent. highlighted is the
 * row that keys move and itemApplyCommand acts on, and firstVisible is the first painted row,
 * which paint adjusts so the highlighted row fits. Every change calls changed, which refreshes the
 * owner's soft menu.
 */
using java.lang;
using java.util;

namespace javax.microedition.lcdui
{
	// A list of choices, on a Form or filling a List (listMode); UP/DOWN move the highlight, FIRE selects.
	public class ChoiceGroup : Item, Choice
	{
		/// <summary>
		/// One of EXCLUSIVE to POPUP; the constructor allows IMPLICIT only in listMode.
		/// </summary>
		internal int choiceType;

		internal bool listMode;

		internal bool handlesPointer;

		/// <summary>
		/// In a list-mode IMPLICIT group, selecting a row fires this command on the owner in place
		/// of the base apply.
		/// </summary>
		internal Command preferSelectCommand;

		private Vector strings;

		private Vector images;

		private Vector fonts;

		private Vector selected;

		/// <summary>
		/// Index of the highlighted row; delete keeps it within 0 to size-1, and it is 0 when the
		/// group is empty.
		/// </summary>
		private int highlighted;

		private int fitPolicy;

		/// <summary>
		/// Index of the first row painted; paint moves it to keep the highlighted row on screen.
		/// </summary>
		private int firstVisible;

		internal ChoiceGroup(string label, int choiceType, string[] stringElements, Image[] imageElements, bool listMode) : base(label)
		{
			// For example, IMPLICIT without listMode throws, and so do types 0 and 5.
			if (choiceType < Choice.__Fields.EXCLUSIVE || choiceType > Choice.__Fields.POPUP || (choiceType == Choice.__Fields.IMPLICIT && !listMode))
			{
				throw new IllegalArgumentException();
			}
			this.choiceType = choiceType;
			this.listMode = listMode;
			this.handlesPointer = listMode;
			this.isLocked = true;
			this.strings = new Vector();
			this.images = new Vector();
			this.fonts = new Vector();
			this.selected = new Vector();
			for (int i = 0; i < stringElements.Length; i++)
			{
				// A null or shorter image array leaves the remaining rows without images.
				this.append(stringElements[i], (imageElements != null && i < imageElements.Length) ? imageElements[i] : null);
			}
		}

		private void changed()
		{
			if (this.owner != null)
			{
				this.owner.refreshSoftMenu();
			}
		}

		public virtual int append(string stringPart, Image imagePart)
		{
			this.insert(this.strings.size(), stringPart, imagePart);
			return this.strings.size() - 1;
		}

		public virtual void insert(int elementNum, string stringPart, Image imagePart)
		{
			if (stringPart == null)
			{
				throw new NullPointerException();
			}
			if (elementNum < 0 || elementNum > this.strings.size())
			{
				throw new IndexOutOfBoundsException();
			}
			this.strings.insertElementAt(stringPart, elementNum);
			this.images.insertElementAt(imagePart, elementNum);
			this.fonts.insertElementAt(null, elementNum);
			// Only the first element added to an empty non-MULTIPLE group starts selected.
			// Appending "A" then "B" to an EXCLUSIVE group selects "A" and leaves "B" unselected.
			bool first = this.choiceType != Choice.__Fields.MULTIPLE && this.getSelectedIndex() == -1;
			this.selected.insertElementAt(new java.lang.Boolean(first), elementNum);
			this.changed();
		}

		public virtual void delete(int elementNum)
		{
			this.checkIndex(elementNum);
			// The flag is read before removal, because it is lost with the element.
			bool wasSelected = this.isSelected(elementNum);
			this.strings.removeElementAt(elementNum);
			this.images.removeElementAt(elementNum);
			this.fonts.removeElementAt(elementNum);
			this.selected.removeElementAt(elementNum);
			if (wasSelected && this.choiceType != Choice.__Fields.MULTIPLE && this.size() > 0)
			{
				// The selection passes to the element that moved into the freed index, or to the
				// new last one. Deleting selected index 2 of 3 selects index 1.
				this.selected.setElementAt(new java.lang.Boolean(true), System.Math.Min(elementNum, this.size() - 1));
			}
			if (this.highlighted >= this.size())
			{
				// The highlight clamps to the last row, or to 0 when the group is empty.
				this.highlighted = System.Math.Max(0, this.size() - 1);
			}
			this.changed();
		}

		public virtual void deleteAll()
		{
			this.strings.removeAllElements();
			this.images.removeAllElements();
			this.fonts.removeAllElements();
			this.selected.removeAllElements();
			this.highlighted = 0;
			// Only deleteAll resets firstVisible; after delete, paint corrects it.
			this.firstVisible = 0;
			this.changed();
		}

		public virtual void set(int elementNum, string stringPart, Image imagePart)
		{
			this.checkIndex(elementNum);
			if (stringPart == null)
			{
				throw new NullPointerException();
			}
			// The element keeps its font and its selection flag.
			this.strings.setElementAt(stringPart, elementNum);
			this.images.setElementAt(imagePart, elementNum);
			this.changed();
		}

		private void checkIndex(int elementNum)
		{
			if (elementNum < 0 || elementNum >= this.strings.size())
			{
				throw new IndexOutOfBoundsException();
			}
		}

		public virtual string getString(int elementNum)
		{
			this.checkIndex(elementNum);
			return (string)this.strings.get(elementNum);
		}

		public virtual Image getImage(int elementNum)
		{
			this.checkIndex(elementNum);
			return (Image)this.images.get(elementNum);
		}

		public virtual Font getFont(int elementNum)
		{
			this.checkIndex(elementNum);
			Font font = (Font)this.fonts.get(elementNum);
			// A null font slot stands for the default font.
			return (font != null) ? font : Font.getDefaultFont();
		}

		public virtual void setFont(int elementNum, Font font)
		{
			this.checkIndex(elementNum);
			this.fonts.setElementAt(font, elementNum);
			this.changed();
		}

		public virtual int getFitPolicy()
		{
			return this.fitPolicy;
		}

		public virtual void setFitPolicy(int fitPolicy)
		{
			// Only values 0 to 2 are accepted.
			if (fitPolicy < Choice.__Fields.TEXT_WRAP_DEFAULT || fitPolicy > Choice.__Fields.TEXT_WRAP_OFF)
			{
				throw new IllegalArgumentException();
			}
			this.fitPolicy = fitPolicy;
		}

		public virtual bool isSelected(int elementNum)
		{
			this.checkIndex(elementNum);
			return ((java.lang.Boolean)this.selected.get(elementNum)).booleanValue();
		}

		public virtual int getSelectedIndex()
		{
			if (this.choiceType == Choice.__Fields.MULTIPLE)
			{
				// MULTIPLE has no single selected index, so it always gives -1.
				return -1;
			}
			for (int i = 0; i < this.selected.size(); i++)
			{
				if (((java.lang.Boolean)this.selected.get(i)).booleanValue())
				{
					return i;
				}
			}
			return -1;
		}

		public virtual int getSelectedFlags(bool[] selectedArray_return)
		{
			if (selectedArray_return.Length < this.size())
			{
				throw new IllegalArgumentException();
			}
			int count = 0;
			// The whole array is filled, and slots past size() become false. With 2 elements and
			// an array of 4, the last two entries are false.
			for (int i = 0; i < selectedArray_return.Length; i++)
			{
				selectedArray_return[i] = i < this.size() && this.isSelected(i);
				if (selectedArray_return[i])
				{
					count++;
				}
			}
			return count;
		}

		public virtual void setSelectedFlags(bool[] selectedArray)
		{
			if (selectedArray.Length < this.size())
			{
				throw new IllegalArgumentException();
			}
			if (this.choiceType != Choice.__Fields.MULTIPLE)
			{
				// The first true entry wins; if there is none, index 0 is selected. For example,
				// [false, true, true] selects 1, so a non-empty group never ends up with no
				// selection.
				for (int i = 0; i < this.size(); i++)
				{
					if (selectedArray[i])
					{
						this.setSelectedIndex(i, true);
						return;
					}
				}
				if (this.size() > 0)
				{
					this.setSelectedIndex(0, true);
				}
				return;
			}
			for (int i = 0; i < this.size(); i++)
			{
				this.selected.setElementAt(new java.lang.Boolean(selectedArray[i]), i);
			}
			this.changed();
		}

		public virtual void setSelectedIndex(int elementNum, bool selected)
		{
			this.checkIndex(elementNum);
			// Outside MULTIPLE, passing false leaves the flags alone, but changed still runs.
			if (this.choiceType == Choice.__Fields.MULTIPLE)
			{
				this.selected.setElementAt(new java.lang.Boolean(selected), elementNum);
			}
			else if (selected)
			{
				for (int i = 0; i < this.size(); i++)
				{
					this.selected.setElementAt(new java.lang.Boolean(i == elementNum), i);
				}
				// Selecting a row also moves the highlight onto it.
				this.highlighted = elementNum;
			}
			this.changed();
		}

		public virtual int size()
		{
			return this.strings.size();
		}

		private int rowHeight(int i)
		{
			Image image = (Image)this.images.get(i);
			// A row is as tall as the taller of its font and its image, plus 4 pixels. A 16-pixel
			// font with a 20-pixel image gives 24.
			return System.Math.Max(this.getFont(i).getHeight(), (image != null) ? image.getHeight() : 0) + 4;
		}

		private int labelHeight()
		{
			return (this.label != null) ? (Item.LabelFont.getHeight() + 4) : 0;
		}

		protected internal override void layout()
		{
			base.layout();
			int h = this.labelHeight();
			for (int i = 0; i < this.size(); i++)
			{
				h += this.rowHeight(i);
			}
			// The height is capped at the owner's height, so a long list scrolls inside the item.
			this.bounds[3] = System.Math.Min(h + 4, this.owner.bounds[3]);
		}

		protected internal override void paint(Graphics g)
		{
			base.paint(g);
			int x = this.bounds[0] + 4;
			int y = this.bounds[1] + 2;
			if (this.label != null)
			{
				g.setColor(0);
				g.setFont(Item.LabelFont);
				g.drawString(this.label, x, y, Graphics.TOP | Graphics.LEFT);
				y += this.labelHeight();
			}
			int bottom = this.bounds[1] + this.bounds[3];
			// A highlight above the first visible row pulls firstVisible up to it.
			if (this.highlighted < this.firstVisible)
			{
				this.firstVisible = this.highlighted;
			}
			// Rows drop off the top until the rows from firstVisible through the highlight fit.
			// With 20-pixel rows, 60 pixels free and highlighted 4, firstVisible ends at 2.
			while (this.firstVisible < this.highlighted && this.rowsHeight(this.firstVisible, this.highlighted + 1) > bottom - y)
			{
				this.firstVisible++;
			}
			// The loop stops once y reaches bottom, so the last row drawn may run past it.
			for (int i = this.firstVisible; i < this.size() && y < bottom; i++)
			{
				int h = this.rowHeight(i);
				// The highlight is shown only while the item has focus.
				if (i == this.highlighted && this.focused)
				{
					g.setColor(0xC8D8F0);
					g.fillRect(this.bounds[0] + 2, y, this.bounds[2] - 4, h);
				}
				g.setColor(0);
				int tx = x;
				int fontHeight = this.getFont(i).getHeight();
				if (this.choiceType == Choice.__Fields.MULTIPLE)
				{
					// MULTIPLE rows get a square box, filled when selected, and the text is
					// shifted right by the font height.
					g.drawRect(tx, y + (h - fontHeight) / 2 + 2, fontHeight - 5, fontHeight - 5);
					if (this.isSelected(i))
					{
						g.fillRect(tx + 2, y + (h - fontHeight) / 2 + 4, fontHeight - 8, fontHeight - 8);
					}
					tx += fontHeight;
				}
				else if (this.choiceType != Choice.__Fields.IMPLICIT)
				{
					// EXCLUSIVE and POPUP rows get a circle, filled when selected; IMPLICIT rows
					// get no marker.
					g.drawArc(tx, y + (h - fontHeight) / 2 + 2, fontHeight - 5, fontHeight - 5, 0, 360);
					if (this.isSelected(i))
					{
						g.fillArc(tx + 2, y + (h - fontHeight) / 2 + 4, fontHeight - 8, fontHeight - 8, 0, 360);
					}
					tx += fontHeight;
				}
				Image image = (Image)this.images.get(i);
				if (image != null)
				{
					g.drawImage(image, tx, y + 2, Graphics.TOP | Graphics.LEFT);
					tx += image.getWidth() + 2;
				}
				g.setFont(this.getFont(i));
				g.drawString((string)this.strings.get(i), tx, y + (h - fontHeight) / 2, Graphics.TOP | Graphics.LEFT);
				y += h;
			}
		}

		private int rowsHeight(int from, int to)
		{
			int h = 0;
			for (int i = from; i < to; i++)
			{
				h += this.rowHeight(i);
			}
			return h;
		}

		protected internal override bool scrollUp()
		{
			// Returns true when the highlight cannot move up, including when the group is empty;
			// otherwise it moves the highlight and returns false.
			if (this.highlighted <= 0)
			{
				return true;
			}
			this.highlighted--;
			return false;
		}

		protected internal override bool scrollDown()
		{
			// With no elements, size()-1 is -1, so this also returns true and leaves highlighted
			// at 0.
			if (this.highlighted >= this.size() - 1)
			{
				return true;
			}
			this.highlighted++;
			return false;
		}

		protected internal override void pointerPressed(int x, int y)
		{
			// Rows are measured from firstVisible, below the label, as paint lays them out. x is
			// ignored, and a press below the last row does nothing.
			int top = this.bounds[1] + 2 + this.labelHeight();
			for (int i = this.firstVisible; i < this.size(); i++)
			{
				int h = this.rowHeight(i);
				if (y >= top && y < top + h)
				{
					this.highlighted = i;
					this.itemApplyCommand();
					return;
				}
				top += h;
			}
		}

		protected internal override void itemApplyCommand()
		{
			// An empty group skips selection and goes straight to the base apply.
			if (this.size() == 0)
			{
				base.itemApplyCommand();
				return;
			}
			if (this.choiceType == Choice.__Fields.MULTIPLE)
			{
				// MULTIPLE toggles the highlighted row; the other types select it.
				this.setSelectedIndex(this.highlighted, !this.isSelected(this.highlighted));
			}
			else
			{
				this.setSelectedIndex(this.highlighted, true);
			}
			// The Form's listener hears every apply, even when the row was already selected.
			if (this.owner is Form && ((Form)this.owner).itemStateListener != null)
			{
				((Form)this.owner).itemStateListener.itemStateChanged(this);
			}
			if (this.listMode && this.choiceType == Choice.__Fields.IMPLICIT && this.preferSelectCommand != null)
			{
				// Returning here skips the base apply, so only the preferred command runs.
				this.owner.fireCommand(this.preferSelectCommand);
				return;
			}
			base.itemApplyCommand();
		}
	}
}
