// Replaces SWT's org.eclipse.swt.widgets controls (Button, Text, Combo, Spinner, Scale, Link, Group, Table, TableColumn, TableItem, Tree, TreeColumn, TreeItem), on Windows Forms.
using System.Collections.Generic;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using SD = System.Drawing;
using WF = System.Windows.Forms;

namespace org.eclipse.swt.widgets
{
	public class Button : Control
	{
		public Button(Composite parent, int style)
			: base(parent, style, NewButton(style))
		{
			// Click fires only on the clicked button, so a radio button that loses its selection
			// sends no Selection here, while SWT notifies the deselected radio button too.
			handle.Click += delegate { Send(SWT.Selection); };
			if ((style & SWT.ARROW) != 0)
			{
				handle.Paint += delegate(object s, WF.PaintEventArgs a) { PaintArrow(a.Graphics); };
			}
		}

		private static WF.Control NewButton(int style)
		{
			WF.ButtonBase button;
			if ((style & SWT.CHECK) != 0)
			{
				button = new WF.CheckBox();
			}
			else if ((style & SWT.RADIO) != 0)
			{
				button = new WF.RadioButton();
			}
			else if ((style & SWT.TOGGLE) != 0)
			{
				button = new WF.CheckBox { Appearance = WF.Appearance.Button, TextAlign = SD.ContentAlignment.MiddleCenter };
			}
			else
			{
				button = new PushButton();
			}
			if ((style & SWT.FLAT) != 0 && (style & (SWT.CHECK | SWT.RADIO)) == 0)
			{
				button.FlatStyle = WF.FlatStyle.Flat;
			}
			return button;
		}

		// Mono's button leaves out a label that is taller than its inner area (buttons of 19-21 px): draw it over the face then.
		private sealed class PushButton : WF.Button
		{
			protected override void OnPaint(WF.PaintEventArgs e)
			{
				base.OnPaint(e);
				if (Text.Length > 0 && ClientSize.Height < Font.Height + 10)
				{
					WF.TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SD.SystemColors.GrayText,
						WF.TextFormatFlags.HorizontalCenter | WF.TextFormatFlags.VerticalCenter | WF.TextFormatFlags.SingleLine);
				}
			}
		}

		private void PaintArrow(SD.Graphics g)
		{
			SD.Size size = handle.ClientSize;
			int cx = size.Width / 2;
			int cy = size.Height / 2;
			int r = System.Math.Max(2, System.Math.Min(size.Width, size.Height) / 4);
			SD.Point[] points;
			if ((style & SWT.DOWN) != 0)
			{
				points = new SD.Point[] { new SD.Point(cx - r, cy - r / 2), new SD.Point(cx + r, cy - r / 2), new SD.Point(cx, cy + r / 2 + 1) };
			}
			else if ((style & SWT.LEFT) != 0)
			{
				points = new SD.Point[] { new SD.Point(cx + r / 2, cy - r), new SD.Point(cx + r / 2, cy + r), new SD.Point(cx - r / 2 - 1, cy) };
			}
			else if ((style & SWT.RIGHT) != 0)
			{
				points = new SD.Point[] { new SD.Point(cx - r / 2, cy - r), new SD.Point(cx - r / 2, cy + r), new SD.Point(cx + r / 2 + 1, cy) };
			}
			else
			{
				points = new SD.Point[] { new SD.Point(cx - r, cy + r / 2), new SD.Point(cx + r, cy + r / 2), new SD.Point(cx, cy - r / 2 - 1) };
			}
			using (SD.SolidBrush brush = new SD.SolidBrush(handle.Enabled ? handle.ForeColor : SD.SystemColors.GrayText))
			{
				g.FillPolygon(brush, points);
			}
		}

		public void setText(string text)
		{
			if ((style & SWT.ARROW) != 0)
			{
				return; // as SWT: an arrow button shows its arrow only
			}
			handle.Text = text;
		}

		public void setSelection(bool selected)
		{
			WF.CheckBox check = handle as WF.CheckBox;
			if (check != null)
			{
				check.Checked = selected;
			}
			WF.RadioButton radio = handle as WF.RadioButton;
			if (radio != null)
			{
				radio.Checked = selected;
			}
		}

		public bool getSelection()
		{
			WF.CheckBox check = handle as WF.CheckBox;
			if (check != null)
			{
				return check.Checked;
			}
			WF.RadioButton radio = handle as WF.RadioButton;
			return radio != null && radio.Checked;
		}

		public void addSelectionListener(SelectionListener listener)
		{
			AddTyped(listener, SWT.Selection, SWT.DefaultSelection);
		}

		internal override Point Preferred(int wHint, int hHint)
		{
			if ((style & SWT.ARROW) != 0)
			{
				return new Point(17, 17);
			}
			SD.Size text = Measure(handle.Text, handle.Font);
			if ((style & (SWT.CHECK | SWT.RADIO)) != 0)
			{
				return new Point(text.Width + 22, System.Math.Max(text.Height + 4, 17));
			}
			return new Point(text.Width + 16, text.Height + 10);
		}
	}

	public class Text : Control
	{
		public Text(Composite parent, int style)
			: base(parent, style, NewText(style))
		{
			handle.TextChanged += delegate { Send(SWT.Modify); };
		}

		private static WF.Control NewText(int style)
		{
			WF.TextBox text = new WF.TextBox();
			text.Multiline = (style & SWT.MULTI) != 0;
			text.WordWrap = (style & SWT.WRAP) != 0;
			text.ScrollBars = (style & SWT.V_SCROLL) != 0 ? ((style & SWT.H_SCROLL) != 0 ? WF.ScrollBars.Both : WF.ScrollBars.Vertical) : (style & SWT.H_SCROLL) != 0 ? WF.ScrollBars.Horizontal : WF.ScrollBars.None;
			text.ReadOnly = (style & SWT.READ_ONLY) != 0;
			text.BorderStyle = (style & SWT.BORDER) != 0 ? WF.BorderStyle.Fixed3D : WF.BorderStyle.None;
			if ((style & SWT.PASSWORD) != 0)
			{
				text.PasswordChar = '*';
			}
			text.TextAlign = (style & SWT.CENTER) != 0 ? WF.HorizontalAlignment.Center : (style & SWT.RIGHT) != 0 ? WF.HorizontalAlignment.Right : WF.HorizontalAlignment.Left;
			return text;
		}

		private WF.TextBox Box
		{
			get { return (WF.TextBox)handle; }
		}

		private string Lines(string text)
		{
			if (!Box.Multiline || text == null)
			{
				return text;
			}
			return text.Replace("\r\n", "\n").Replace("\n", "\r\n");
		}

		public void setText(string text)
		{
			// A null text becomes empty here, while SWT throws IllegalArgumentException for it.
			handle.Text = Lines(text);
		}

		public string getText()
		{
			return handle.Text;
		}

		public void append(string text)
		{
			Box.AppendText(Lines(text));
		}

		public void setEditable(bool editable)
		{
			Box.ReadOnly = !editable;
		}

		public int getLineCount()
		{
			if (!Box.Multiline)
			{
				return 1;
			}
			string text = handle.Text;
			int count = 1;
			for (int i = text.IndexOf('\n'); i >= 0; i = text.IndexOf('\n', i + 1))
			{
				count++;
			}
			return count;
		}

		public void setTopIndex(int index)
		{
			// The caret moves to the line start (or the text end) and is scrolled into view, so
			// the selection changes and the line need not end up on top, while SWT's setTopIndex
			// scrolls that line to the top and leaves the selection alone.
			if (index >= getLineCount() - 1)
			{
				Box.SelectionStart = Box.TextLength;
			}
			else
			{
				Box.SelectionStart = Box.GetFirstCharIndexFromLine(System.Math.Max(0, index));
			}
			Box.SelectionLength = 0;
			Box.ScrollToCaret();
		}

		public void selectAll()
		{
			Box.SelectAll();
		}

		public void addModifyListener(ModifyListener listener)
		{
			AddTyped(listener, SWT.Modify);
		}

		internal override Point Preferred(int wHint, int hHint)
		{
			int border = (style & SWT.BORDER) != 0 ? 4 : 0;
			if (Box.Multiline)
			{
				SD.Size lines = Measure(handle.Text, handle.Font);
				return new Point(System.Math.Max(64, lines.Width + 6) + border + 17, System.Math.Max(64, lines.Height + 4) + border);
			}
			SD.Size text = Measure(handle.Text, handle.Font);
			return new Point(System.Math.Max(64, text.Width + 6) + border, text.Height + 3 + border);
		}
	}

	public class Combo : Control
	{
		private bool programmatic;

		public Combo(Composite parent, int style)
			: base(parent, style, NewCombo(style))
		{
			WF.ComboBox box = Box;
			if (box.DropDownStyle == WF.ComboBoxStyle.DropDownList)
			{
				box.SelectedIndexChanged += delegate { Send(SWT.Modify); };
			}
			else
			{
				box.TextChanged += delegate { Send(SWT.Modify); };
			}
			box.SelectedIndexChanged += delegate
			{
				if (!programmatic)
				{
					Send(SWT.Selection);
				}
			};
		}

		private static WF.Control NewCombo(int style)
		{
			WF.ComboBox box = new WF.ComboBox();
			box.DropDownStyle = (style & SWT.READ_ONLY) != 0 ? WF.ComboBoxStyle.DropDownList : (style & SWT.SIMPLE) != 0 ? WF.ComboBoxStyle.Simple : WF.ComboBoxStyle.DropDown;
			return box;
		}

		private WF.ComboBox Box
		{
			get { return (WF.ComboBox)handle; }
		}

		public void add(string item)
		{
			Box.Items.Add(item);
		}

		public void removeAll()
		{
			programmatic = true;
			Box.Items.Clear();
			programmatic = false;
		}

		public void select(int index)
		{
			if (index < 0 || index >= Box.Items.Count)
			{
				return;
			}
			programmatic = true;
			Box.SelectedIndex = index;
			programmatic = false;
		}

		public int getSelectionIndex()
		{
			return Box.SelectedIndex;
		}

		public string getText()
		{
			return handle.Text;
		}

		public void setText(string text)
		{
			programmatic = true;
			if (Box.DropDownStyle == WF.ComboBoxStyle.DropDownList)
			{
				int index = Box.Items.IndexOf(text);
				if (index >= 0)
				{
					Box.SelectedIndex = index;
				}
			}
			else
			{
				handle.Text = text;
			}
			programmatic = false;
		}

		public void addModifyListener(ModifyListener listener)
		{
			AddTyped(listener, SWT.Modify);
		}

		internal override Point Preferred(int wHint, int hHint)
		{
			int width = Measure(handle.Text, handle.Font).Width;
			foreach (object item in Box.Items)
			{
				width = System.Math.Max(width, Measure((string)item, handle.Font).Width);
			}
			return new Point(System.Math.Max(width, 40) + 30, Measure("", handle.Font).Height + 9);
		}
	}

	public class Spinner : Control
	{
		private bool programmatic;

		public Spinner(Composite parent, int style)
			: base(parent, style, new WF.NumericUpDown { Minimum = 0, Maximum = 100, BorderStyle = (style & SWT.BORDER) != 0 ? WF.BorderStyle.Fixed3D : WF.BorderStyle.None, ReadOnly = (style & SWT.READ_ONLY) != 0 })
		{
			Box.ValueChanged += delegate
			{
				Send(SWT.Modify);
				if (!programmatic)
				{
					Send(SWT.Selection);
				}
			};
		}

		private WF.NumericUpDown Box
		{
			get { return (WF.NumericUpDown)handle; }
		}

		public void setMinimum(int value)
		{
			programmatic = true;
			// A minimum above the maximum raises the NumericUpDown maximum to match, while SWT's
			// Spinner ignores a minimum that is not below its maximum.
			Box.Minimum = value;
			programmatic = false;
		}

		public void setSelection(int value)
		{
			programmatic = true;
			Box.Value = System.Math.Min(Box.Maximum, System.Math.Max(Box.Minimum, value));
			programmatic = false;
		}

		public int getSelection()
		{
			return (int)Box.Value;
		}

		public void addModifyListener(ModifyListener listener)
		{
			AddTyped(listener, SWT.Modify);
		}

		internal override Point Preferred(int wHint, int hHint)
		{
			SD.Size text = Measure(Box.Maximum.ToString(), handle.Font);
			return new Point(text.Width + 30, text.Height + 9);
		}
	}

	public class Scale : Control
	{
		public Scale(Composite parent, int style)
			: base(parent, style, new WF.TrackBar { Minimum = 0, Maximum = 100, SmallChange = 1, LargeChange = 10, Orientation = (style & SWT.VERTICAL) != 0 ? WF.Orientation.Vertical : WF.Orientation.Horizontal })
		{
			Bar.Scroll += delegate { Send(SWT.Selection); };
		}

		private WF.TrackBar Bar
		{
			get { return (WF.TrackBar)handle; }
		}

		public void setMinimum(int value)
		{
			// As with Spinner, a minimum above the maximum moves the TrackBar maximum, and a
			// maximum below the minimum moves the minimum, while SWT's Scale ignores such values.
			Bar.Minimum = value;
		}

		public void setMaximum(int value)
		{
			Bar.Maximum = value;
		}

		public void setIncrement(int value)
		{
			Bar.SmallChange = value;
		}

		public void setPageIncrement(int value)
		{
			Bar.LargeChange = value;
			Bar.TickFrequency = value;
		}

		public void setSelection(int value)
		{
			Bar.Value = System.Math.Min(Bar.Maximum, System.Math.Max(Bar.Minimum, value));
		}

		public int getSelection()
		{
			return Bar.Value;
		}

		public void addSelectionListener(SelectionListener listener)
		{
			AddTyped(listener, SWT.Selection, SWT.DefaultSelection);
		}

		internal override Point Preferred(int wHint, int hHint)
		{
			return (style & SWT.VERTICAL) != 0 ? new Point(45, 100) : new Point(100, 45);
		}
	}

	public class Link : Control
	{
		private string text = "";

		private readonly List<string> hrefs = new List<string>();

		public Link(Composite parent, int style)
			: base(parent, style, new WF.LinkLabel { AutoSize = false })
		{
			((WF.LinkLabel)handle).LinkClicked += delegate(object s, WF.LinkLabelLinkClickedEventArgs a)
			{
				// The event gets no text here, while SWT's Link Selection event carries the href,
				// or the link's text if it has none.
				Event e = new Event();
				notifyListeners(SWT.Selection, e);
			};
		}

		// "<a>text</a>" or "<a href=\"x\">text</a>": plain text with link areas; the event text is the href, else the link text.
		public void setText(string text)
		{
			this.text = text ?? "";
			WF.LinkLabel label = (WF.LinkLabel)handle;
			System.Text.StringBuilder plain = new System.Text.StringBuilder();
			List<int[]> areas = new List<int[]>();
			hrefs.Clear();
			int pos = 0;
			while (true)
			{
				int open = this.text.IndexOf("<a", pos, System.StringComparison.OrdinalIgnoreCase);
				int tagEnd = open < 0 ? -1 : this.text.IndexOf('>', open);
				int close = tagEnd < 0 ? -1 : this.text.IndexOf("</a>", tagEnd, System.StringComparison.OrdinalIgnoreCase);
				if (close < 0)
				{
					plain.Append(this.text.Substring(pos));
					break;
				}
				plain.Append(this.text, pos, open - pos);
				string tag = this.text.Substring(open, tagEnd - open);
				string inner = this.text.Substring(tagEnd + 1, close - tagEnd - 1);
				int hrefAt = tag.IndexOf("href=\"", System.StringComparison.OrdinalIgnoreCase);
				string href = hrefAt < 0 ? inner : tag.Substring(hrefAt + 6, tag.IndexOf('"', hrefAt + 6) - hrefAt - 6);
				areas.Add(new int[] { plain.Length, inner.Length });
				hrefs.Add(href);
				plain.Append(inner);
				pos = close + 4;
			}
			label.Links.Clear();
			label.Text = plain.ToString();
			for (int i = 0; i < areas.Count; i++)
			{
				label.Links.Add(areas[i][0], areas[i][1], hrefs[i]);
			}
		}

		public void addSelectionListener(SelectionListener listener)
		{
			AddTyped(listener, SWT.Selection, SWT.DefaultSelection);
		}

		internal override Point Preferred(int wHint, int hHint)
		{
			SD.Size size = Measure(handle.Text, handle.Font);
			return new Point(size.Width + 4, size.Height + 2);
		}
	}

	public class Group : Composite
	{
		public Group(Composite parent, int style)
			: base(parent, style, new WF.GroupBox())
		{
		}

		public void setText(string text)
		{
			handle.Text = text;
		}

		public override Point computeSize(int wHint, int hHint, bool changed)
		{
			Point size = base.computeSize(wHint, hHint, changed);
			size.x = System.Math.Max(size.x, Measure(handle.Text, handle.Font).Width + 16);
			return size;
		}
	}

	public class Table : Composite
	{
		internal readonly List<TableItem> items = new List<TableItem>();

		internal readonly List<TableColumn> columns = new List<TableColumn>();

		private WF.ColumnHeader implicitColumn;

		public Table(Composite parent, int style)
			: base(parent, style, new WF.ListView
			{
				View = WF.View.Details,
				CheckBoxes = (style & SWT.CHECK) != 0,
				FullRowSelect = (style & SWT.FULL_SELECTION) != 0,
				MultiSelect = (style & SWT.MULTI) != 0,
				HideSelection = false,
				HeaderStyle = WF.ColumnHeaderStyle.None,
				BorderStyle = (style & SWT.BORDER) != 0 ? WF.BorderStyle.Fixed3D : WF.BorderStyle.None
			})
		{
			// No item is set on this event, while SWT's Table Selection event names the selected
			// TableItem in item.
			View.SelectedIndexChanged += delegate { Send(SWT.Selection); };
			View.ItemChecked += delegate(object s, WF.ItemCheckedEventArgs a)
			{
				Event e = new Event();
				// detail stays unset here, while SWT marks a checkbox change with detail
				// SWT.CHECK.
				e.item = (Widget)a.Item.Tag;
				notifyListeners(SWT.Selection, e);
			};
		}

		internal WF.ListView View
		{
			get { return (WF.ListView)handle; }
		}

		internal void EnsureColumn()
		{
			if (View.Columns.Count == 0)
			{
				implicitColumn = View.Columns.Add("", System.Math.Max(64, handle.ClientSize.Width - 4));
			}
		}

		internal void DropImplicitColumn()
		{
			if (implicitColumn != null)
			{
				View.Columns.Remove(implicitColumn);
				implicitColumn = null;
			}
		}

		public void setHeaderVisible(bool show)
		{
			View.HeaderStyle = show ? WF.ColumnHeaderStyle.Nonclickable : WF.ColumnHeaderStyle.None;
		}

		public void setLinesVisible(bool show)
		{
			View.GridLines = show;
		}

		public TableItem getItem(int index)
		{
			// An index out of range throws .NET's ArgumentOutOfRangeException, as in remove and
			// Tree.getItem, where SWT throws IllegalArgumentException.
			return items[index];
		}

		public int getItemCount()
		{
			return items.Count;
		}

		public void remove(int index)
		{
			items[index].dispose();
		}
	}

	public class TableColumn : Item
	{
		internal WF.ColumnHeader handle;

		private readonly Table parent;

		public TableColumn(Table parent, int style)
			: base(parent, style)
		{
			this.parent = parent;
			parent.DropImplicitColumn();
			handle = parent.View.Columns.Add("", 0, (style & SWT.RIGHT) != 0 ? WF.HorizontalAlignment.Right : (style & SWT.CENTER) != 0 ? WF.HorizontalAlignment.Center : WF.HorizontalAlignment.Left);
			parent.columns.Add(this);
		}

		public override void setText(string text)
		{
			base.setText(text);
			handle.Text = this.text;
		}

		public void setWidth(int width)
		{
			handle.Width = width;
		}

		internal override void Release()
		{
			parent.columns.Remove(this);
			parent.View.Columns.Remove(handle);
		}
	}

	public class TableItem : Item
	{
		internal WF.ListViewItem handle;

		private readonly Table parent;

		public TableItem(Table parent, int style)
			: base(parent, style)
		{
			this.parent = parent;
			parent.EnsureColumn();
			handle = new WF.ListViewItem("");
			handle.Tag = this;
			parent.items.Add(this);
			parent.View.Items.Add(handle);
		}

		public override void setText(string text)
		{
			setText(0, text);
		}

		public void setText(int index, string text)
		{
			if (index == 0)
			{
				base.setText(text);
			}
			while (handle.SubItems.Count <= index)
			{
				handle.SubItems.Add("");
			}
			handle.SubItems[index].Text = text ?? "";
		}

		public string getText(int index)
		{
			return index < handle.SubItems.Count ? handle.SubItems[index].Text : "";
		}

		public void setChecked(bool checkedState)
		{
			// Setting Checked raises the ListView's ItemChecked, so the Table sends Selection,
			// which SWT's setChecked does not do.
			handle.Checked = checkedState;
		}

		public bool getChecked()
		{
			return handle.Checked;
		}

		internal override void Release()
		{
			parent.items.Remove(this);
			parent.View.Items.Remove(handle);
		}
	}

	public class Tree : Composite
	{
		internal readonly List<TreeItem> items = new List<TreeItem>();

		internal readonly List<TreeColumn> columns = new List<TreeColumn>();

		public Tree(Composite parent, int style)
			: base(parent, style, new WF.TreeView
			{
				HideSelection = false,
				FullRowSelect = (style & SWT.FULL_SELECTION) != 0,
				BorderStyle = (style & SWT.BORDER) != 0 ? WF.BorderStyle.Fixed3D : WF.BorderStyle.None
			})
		{
			View.AfterSelect += delegate(object s, WF.TreeViewEventArgs a)
			{
				Event e = new Event();
				e.item = (Widget)a.Node.Tag;
				notifyListeners(SWT.Selection, e);
			};
			View.DrawNode += delegate(object s, WF.DrawTreeNodeEventArgs a)
			{
				TreeItem item = (TreeItem)a.Node.Tag;
				bool selected = (a.State & WF.TreeNodeStates.Selected) != 0;
				SD.Rectangle first = new SD.Rectangle(a.Bounds.X, a.Bounds.Y, WF.TextRenderer.MeasureText(item.getText(0), View.Font).Width + 4, a.Bounds.Height);
				using (SD.SolidBrush back = new SD.SolidBrush(selected ? SD.SystemColors.Highlight : View.BackColor))
				{
					a.Graphics.FillRectangle(back, first);
				}
				WF.TextRenderer.DrawText(a.Graphics, item.getText(0), View.Font, first, selected ? SD.SystemColors.HighlightText : View.ForeColor, WF.TextFormatFlags.VerticalCenter);
				int x = 0;
				for (int i = 1; i < columns.Count; i++)
				{
					x += columns[i - 1].width;
					WF.TextRenderer.DrawText(a.Graphics, item.getText(i), View.Font, new SD.Rectangle(x, a.Bounds.Y, columns[i].width, a.Bounds.Height), View.ForeColor, WF.TextFormatFlags.VerticalCenter | WF.TextFormatFlags.EndEllipsis);
				}
			};
			View.NodeMouseDoubleClick += delegate(object s, WF.TreeNodeMouseClickEventArgs a)
			{
				Event e = new Event();
				e.item = (Widget)a.Node.Tag;
				notifyListeners(SWT.DefaultSelection, e);
			};
		}

		internal WF.TreeView View
		{
			get { return (WF.TreeView)handle; }
		}

		public TreeItem[] getItems()
		{
			return items.ToArray();
		}

		public int getItemCount()
		{
			return items.Count;
		}

		public TreeItem getItem(int index)
		{
			return items[index];
		}

		public void setSelection(TreeItem item)
		{
			// WinForms raises AfterSelect for this programmatic change, so a Selection event is
			// sent, which SWT's setSelection does not do.
			View.SelectedNode = item.handle;
		}

		public void removeAll()
		{
			foreach (TreeItem item in items.ToArray())
			{
				item.dispose();
			}
		}

		/// <summary>
		/// The body is empty, so no column headers appear, while SWT's setHeaderVisible(true) shows
		/// them.
		/// </summary>
		public void setHeaderVisible(bool show)
		{
		}

		public void setLinesVisible(bool show)
		{
			// ShowLines draws the connectors between nodes, which WinForms shows by default, while
			// SWT's setLinesVisible controls grid lines between rows and columns.
			View.ShowLines = show;
		}

		public void addSelectionListener(SelectionListener listener)
		{
			AddTyped(listener, SWT.Selection, SWT.DefaultSelection);
		}
	}

	public class TreeColumn : Item
	{
		internal int width;

		public TreeColumn(Tree parent, int style)
			: base(parent, style)
		{
			parent.columns.Add(this);
			parent.View.DrawMode = parent.columns.Count > 1 ? WF.TreeViewDrawMode.OwnerDrawText : WF.TreeViewDrawMode.Normal;
		}

		public void setWidth(int width)
		{
			this.width = width;
		}
	}

	// A tree row; the texts of columns after the first are drawn at their column offsets.
	public class TreeItem : Item
	{
		internal WF.TreeNode handle;

		private readonly Tree tree;

		private readonly TreeItem parentItem;

		internal readonly List<TreeItem> items = new List<TreeItem>();

		private readonly List<string> texts = new List<string> { "" };

		public TreeItem(Tree parent, int style)
			: base(parent, style)
		{
			tree = parent;
			handle = new WF.TreeNode("");
			handle.Tag = this;
			parent.items.Add(this);
			parent.View.Nodes.Add(handle);
		}

		public TreeItem(TreeItem parentItem, int style)
			: base(parentItem, style)
		{
			tree = parentItem.tree;
			this.parentItem = parentItem;
			handle = new WF.TreeNode("");
			handle.Tag = this;
			parentItem.items.Add(this);
			parentItem.handle.Nodes.Add(handle);
		}

		public override void setText(string text)
		{
			setText(0, text);
		}

		public void setText(int index, string text)
		{
			if (index == 0)
			{
				base.setText(text);
			}
			while (texts.Count <= index)
			{
				texts.Add("");
			}
			texts[index] = text ?? "";
			if (index == 0)
			{
				handle.Text = texts[0];
			}
			else
			{
				tree.View.Invalidate();
			}
		}

		public string getText(int index)
		{
			return index < texts.Count ? texts[index] : "";
		}

		public TreeItem[] getItems()
		{
			return items.ToArray();
		}

		public Rectangle getBounds()
		{
			SD.Rectangle r = handle.Bounds;
			return new Rectangle(r.X, r.Y, r.Width, r.Height);
		}

		internal override void Release()
		{
			foreach (TreeItem item in items.ToArray())
			{
				item.dispose();
			}
			if (parentItem != null)
			{
				parentItem.items.Remove(this);
			}
			else
			{
				tree.items.Remove(this);
			}
			handle.Remove();
		}
	}
}
