// Replaces SWT's org.eclipse.swt.custom (CLabel, StyledText, StyleRange, CTabFolder, CTabItem, TreeEditor), on Windows Forms.
using System.Collections.Generic;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using SD = System.Drawing;
using WF = System.Windows.Forms;

namespace org.eclipse.swt.custom
{
	public class CLabel : Canvas
	{
		public CLabel(Composite parent, int style)
			: base(parent, style, new WF.Label
			{
				AutoSize = false,
				Padding = new WF.Padding(3),
				TextAlign = (style & SWT.CENTER) != 0 ? SD.ContentAlignment.MiddleCenter : (style & SWT.RIGHT) != 0 ? SD.ContentAlignment.MiddleRight : SD.ContentAlignment.MiddleLeft,
				BorderStyle = (style & SWT.BORDER) != 0 ? WF.BorderStyle.Fixed3D : WF.BorderStyle.None
			})
		{
		}

		public void setText(string text)
		{
			handle.Text = text;
		}

		public override Point computeSize(int wHint, int hHint, bool changed)
		{
			SD.Size text = Measure(handle.Text, handle.Font);
			int width = text.Width + 8;
			int height = text.Height + 6;
			return new Point(wHint != SWT.DEFAULT ? wHint : width, hHint != SWT.DEFAULT ? hHint : height);
		}
	}

	public class StyleRange : java.lang.Object
	{
		public int start;

		public int length;

		public Color foreground;

		public Color background;

		public StyleRange(int start, int length, Color foreground, Color background)
		{
			this.start = start;
			this.length = length;
			this.foreground = foreground;
			this.background = background;
		}
	}

	public class StyledText : Canvas
	{
		private int indent;

		public StyledText(Composite parent, int style)
			: base(parent, style, new WF.RichTextBox
			{
				Multiline = (style & SWT.MULTI) != 0,
				WordWrap = (style & SWT.WRAP) != 0,
				ReadOnly = (style & SWT.READ_ONLY) != 0,
				ScrollBars = (style & SWT.V_SCROLL) != 0 ? ((style & SWT.H_SCROLL) != 0 ? WF.RichTextBoxScrollBars.Both : WF.RichTextBoxScrollBars.Vertical) : (style & SWT.H_SCROLL) != 0 ? WF.RichTextBoxScrollBars.Horizontal : WF.RichTextBoxScrollBars.None,
				BorderStyle = (style & SWT.BORDER) != 0 ? WF.BorderStyle.Fixed3D : WF.BorderStyle.None
			})
		{
			// Mono drops text formatting applied before the handle exists.
			System.IntPtr created = handle.Handle;
			handle.TextChanged += delegate { Send(SWT.Modify); };
		}

		private WF.RichTextBox Box
		{
			get { return (WF.RichTextBox)handle; }
		}

		public void append(string text)
		{
			int start = Box.TextLength;
			int caret = Box.SelectionStart; // as SWT: the caret (and the view) stays where it was
			Box.AppendText(text);
			Box.Select(start, Box.TextLength - start);
			Box.SelectionColor = Box.ForeColor;
			if (indent > 0)
			{
				Box.SelectionIndent = indent;
			}
			Box.Select(caret, 0);
			Box.ScrollToCaret();
		}

		public int getCharCount()
		{
			return Box.TextLength;
		}

		public void setEditable(bool editable)
		{
			Box.ReadOnly = !editable;
		}

		/// <summary>
		/// The indent is only stored here and used by later append calls, so text already in the
		/// box keeps its old indent, unlike SWT, where setIndent applies to every line of the
		/// widget at once.
		/// </summary>
		public void setIndent(int indent)
		{
			this.indent = indent;
		}

		public void setStyleRange(StyleRange range)
		{
			int selectionStart = Box.SelectionStart;
			int selectionLength = Box.SelectionLength;
			Box.Select(range.start, range.length);
			Box.SelectionColor = range.foreground == null ? Box.ForeColor : range.foreground.handle;
			// A null background leaves the range's current back color as it is, unlike SWT, where
			// a null background gives the default background for that range.
			if (range.background != null)
			{
				Box.SelectionBackColor = range.background.handle;
			}
			Box.Select(selectionStart, selectionLength);
		}

		public override Point computeSize(int wHint, int hHint, bool changed)
		{
			// The default size is a fixed 64 by 64 here, unlike SWT, which measures the text.
			return new Point(wHint != SWT.DEFAULT ? wHint : 64, hHint != SWT.DEFAULT ? hHint : 64);
		}
	}

	public class CTabFolder : Composite
	{
		internal readonly List<CTabItem> items = new List<CTabItem>();

		public CTabFolder(Composite parent, int style)
			: base(parent, style, new WF.TabControl())
		{
			Tabs.SelectedIndexChanged += delegate
			{
				Event e = new Event();
				e.item = Tabs.SelectedIndex < 0 ? null : items[Tabs.SelectedIndex];
				notifyListeners(SWT.Selection, e);
			};
		}

		internal WF.TabControl Tabs
		{
			get { return (WF.TabControl)handle; }
		}

		// Children wait outside the tab control until a CTabItem shows them (a TabControl holds only pages).
		internal override void AddChildHandle(Control child)
		{
		}

		/// <summary>
		/// These setters have empty bodies in this stub, unlike SWT, where they change how the tabs
		/// look.
		/// </summary>
		public void setSimple(bool simple)
		{
		}

		public void setMRUVisible(bool show)
		{
		}

		public void setUnselectedCloseVisible(bool visible)
		{
		}

		public void setUnselectedImageVisible(bool visible)
		{
		}

		public void setSelectionBackground(Color color)
		{
		}

		public override Point computeSize(int wHint, int hHint, bool changed)
		{
			int width = 64;
			int height = 64;
			int tabs = 0;
			foreach (CTabItem item in items)
			{
				tabs += Measure(item.getText(), handle.Font).Width + 16;
				if (item.control != null)
				{
					Point size = item.control.computeSize(SWT.DEFAULT, SWT.DEFAULT, changed);
					width = System.Math.Max(width, size.x);
					height = System.Math.Max(height, size.y);
				}
			}
			width = System.Math.Max(width, tabs);
			return new Point((wHint != SWT.DEFAULT ? wHint : width) + trim.Width, (hHint != SWT.DEFAULT ? hHint : height) + trim.Height);
		}
	}

	public class CTabItem : Item
	{
		internal readonly WF.TabPage handle;

		private readonly CTabFolder parent;

		internal Control control;

		public CTabItem(CTabFolder parent, int style)
			: base(parent, style)
		{
			this.parent = parent;
			handle = new WF.TabPage();
			handle.UseVisualStyleBackColor = true;
			parent.items.Add(this);
			parent.Tabs.TabPages.Add(handle);
		}

		public override void setText(string text)
		{
			base.setText(text);
			handle.Text = this.text;
		}

		public void setControl(Control control)
		{
			if (this.control != null)
			{
				handle.Controls.Remove(this.control.handle);
			}
			this.control = control;
			if (control != null)
			{
				control.handle.Dock = WF.DockStyle.Fill;
				handle.Controls.Add(control.handle);
			}
		}

		internal override void Release()
		{
			parent.items.Remove(this);
			parent.Tabs.TabPages.Remove(handle);
			handle.Dispose();
		}
	}

	// Places an editor control over a tree cell.
	public class TreeEditor : java.lang.Object
	{
		private readonly Tree tree;

		private Control editor;

		public bool grabHorizontal;

		public int minimumWidth;

		public TreeEditor(Tree tree)
		{
			this.tree = tree;
		}

		public void setEditor(Control editor, TreeItem item, int column)
		{
			this.editor = editor;
			if (editor == null || item == null)
			{
				return;
			}
			Rectangle cell = item.getBounds();
			TreeColumn[] columns = tree.columns.ToArray();
			int x = cell.x;
			int width = tree.handle.ClientSize.Width - cell.x;
			if (column > 0 && column < columns.Length)
			{
				x = 0;
				for (int i = 0; i < column; i++)
				{
					x += columns[i].width;
				}
				width = columns[column].width;
			}
			if (!grabHorizontal)
			{
				width = System.Math.Min(width, System.Math.Max(minimumWidth, editor.computeSize(SWT.DEFAULT, SWT.DEFAULT).x));
			}
			editor.setBounds(x, cell.y, System.Math.Max(minimumWidth, width), cell.height);
			editor.handle.BringToFront();
		}

		public Control getEditor()
		{
			return editor;
		}
	}
}
