// Replaces SWT's org.eclipse.swt.widgets Shell, Item, Menu, MenuItem and the dialogs (Dialog, MessageBox, FileDialog, DirectoryDialog), on Windows Forms.
using System.Collections.Generic;
using org.eclipse.swt.events;
using SD = System.Drawing;
using WF = System.Windows.Forms;

namespace org.eclipse.swt.widgets
{
	public class Shell : Decorations
	{
		internal Shell parentShell;

		private bool releasing;

		// Under X (Mono), Form.Activate asks a window manager for the keyboard focus; with none (as under Xvfb) the keys
		// go to the window under the pointer. SWT on GTK then sets the X input focus itself, as setActive does with this display.
		private static readonly System.IntPtr xDisplay = System.Environment.OSVersion.Platform == System.PlatformID.Unix ? XOpenDisplay(System.IntPtr.Zero) : System.IntPtr.Zero;

		[System.Runtime.InteropServices.DllImport("libX11")]
		private static extern System.IntPtr XOpenDisplay(System.IntPtr name);

		[System.Runtime.InteropServices.DllImport("libX11")]
		private static extern int XSetInputFocus(System.IntPtr display, System.IntPtr window, int revertTo, System.IntPtr time);

		[System.Runtime.InteropServices.DllImport("libX11")]
		private static extern int XFlush(System.IntPtr display);

		public Shell(int style)
			: this((Display)null, null, style)
		{
		}

		public Shell(Shell parent, int style)
			: this(parent == null ? null : parent.display, parent, style)
		{
		}

		private Shell(Display display, Shell parent, int style)
			: base(style, NewForm(style, parent))
		{
			if (display != null)
			{
				this.display = display;
			}
			parentShell = parent;
			this.display.shells.Add(this);
			WF.Form form = (WF.Form)handle;
			if (parent != null)
			{
				form.Owner = (WF.Form)parent.handle;
			}
			form.FormClosing += delegate(object s, WF.FormClosingEventArgs a)
			{
				if (!releasing && !Send(SWT.Close).doit)
				{
					a.Cancel = true;
				}
			};
			form.FormClosed += delegate { dispose(); };
			form.Activated += delegate { Send(SWT.Activate); };
			form.Deactivate += delegate { Send(SWT.Deactivate); };
		}

		private static WF.Form NewForm(int style, Shell parent)
		{
			WF.Form form = new WF.Form();
			form.StartPosition = WF.FormStartPosition.Manual;
			bool tool = (style & SWT.TOOL) != 0;
			if ((style & SWT.NO_TRIM) != 0)
			{
				form.FormBorderStyle = WF.FormBorderStyle.None;
			}
			else if ((style & SWT.RESIZE) != 0)
			{
				form.FormBorderStyle = tool ? WF.FormBorderStyle.SizableToolWindow : WF.FormBorderStyle.Sizable;
			}
			else if ((style & SWT.MAX) == 0 && (style & SWT.MIN) == 0 && (style & SWT.TITLE) != 0)
			{
				form.FormBorderStyle = tool ? WF.FormBorderStyle.FixedToolWindow : WF.FormBorderStyle.FixedDialog;
			}
			else
			{
				form.FormBorderStyle = tool ? WF.FormBorderStyle.FixedToolWindow : WF.FormBorderStyle.FixedSingle;
			}
			form.ControlBox = (style & (SWT.CLOSE | SWT.MIN | SWT.MAX)) != 0;
			form.MinimizeBox = (style & SWT.MIN) != 0;
			form.MaximizeBox = (style & SWT.MAX) != 0;
			form.TopMost = (style & SWT.ON_TOP) != 0;
			form.ShowInTaskbar = parent == null;
			return form;
		}

		internal override SD.Size Trim
		{
			get
			{
				WF.Form form = (WF.Form)handle;
				return new SD.Size(form.Width - form.ClientSize.Width, form.Height - form.ClientSize.Height);
			}
		}

		public void addShellListener(ShellListener listener)
		{
			AddTyped(listener, SWT.Activate, SWT.Deactivate, SWT.Close, SWT.Iconify, SWT.Deiconify);
		}

		public void open()
		{
			layout(true);
			handle.Show();
			setActive();
		}

		public void close()
		{
			if (Send(SWT.Close).doit)
			{
				dispose();
			}
		}

		public void setActive()
		{
			WF.Form form = (WF.Form)handle;
			form.Activate();
			if (xDisplay != System.IntPtr.Zero)
			{
				XSetInputFocus(xDisplay, handle.Handle, 2, System.IntPtr.Zero);
				XFlush(xDisplay);
			}
			if (form.ActiveControl != null)
			{
				form.ActiveControl.Focus(); // as SWT: the shell's focus control has the keys again
			}
		}

		/// <summary>
		/// Only activates the shell, as setActive does. SWT's forceActive also brings the shell
		/// forward when another application is active.
		/// </summary>
		public void forceActive()
		{
			setActive();
		}

		public override void setVisible(bool visible)
		{
			if (visible)
			{
				layout(true);
			}
			base.setVisible(visible);
		}

		/// <summary>
		/// Returns only the shells whose direct parent is this one. SWT also returns their
		/// descendants, so a grandchild shell is left out here.
		/// </summary>
		public Shell[] getShells()
		{
			List<Shell> list = new List<Shell>();
			foreach (Shell shell in display.shells)
			{
				if (shell.parentShell == this)
				{
					list.Add(shell);
				}
			}
			return list.ToArray();
		}

		internal override void Release()
		{
			releasing = true;
			foreach (Shell shell in getShells())
			{
				shell.dispose();
			}
			if (parentShell != null && WF.Form.ActiveForm == handle)
			{
				parentShell.setActive(); // as SWT: the active shell gone, its parent takes the focus back
			}
			display.shells.Remove(this);
			base.Release();
		}
	}

	public abstract class Item : Widget
	{
		internal string text = "";

		internal Item(Widget parent, int style)
			: base(parent, style)
		{
		}

		public virtual void setText(string text)
		{
			this.text = text ?? "";
		}

		public string getText()
		{
			return text;
		}
	}

	public class Menu : Widget
	{
		// MainMenu for a bar, ContextMenu for a pop-up (and for a drop-down until a cascade item takes it).
		internal WF.Menu holder;

		internal MenuItem cascade;

		internal readonly List<MenuItem> items = new List<MenuItem>();

		public Menu(Decorations parent, int style)
			: base(parent, style)
		{
			holder = (style & SWT.BAR) != 0 ? (WF.Menu)new WF.MainMenu() : new WF.ContextMenu();
		}

		internal WF.Menu.MenuItemCollection Owner
		{
			get { return cascade != null ? cascade.handle.MenuItems : holder.MenuItems; }
		}

		internal override void Release()
		{
			foreach (MenuItem item in items.ToArray())
			{
				item.dispose();
			}
			holder.Dispose();
		}
	}

	public class MenuItem : Item
	{
		internal WF.MenuItem handle;

		internal Menu parent;

		public MenuItem(Menu parent, int style)
			: base(parent, style)
		{
			this.parent = parent;
			handle = new WF.MenuItem();
			if ((style & SWT.SEPARATOR) != 0)
			{
				handle.Text = "-";
			}
			handle.RadioCheck = (style & SWT.RADIO) != 0;
			parent.items.Add(this);
			parent.Owner.Add(handle);
			handle.Click += delegate
			{
				if ((style & SWT.CHECK) != 0)
				{
					handle.Checked = !handle.Checked;
				}
				else if ((style & SWT.RADIO) != 0)
				{
					// Clears every radio item in the whole menu. SWT clears only the unbroken run
					// of radio items around the chosen one, so radio items split by a separator or
					// a plain item still form one group here.
					foreach (MenuItem item in parent.items)
					{
						if ((item.style & SWT.RADIO) != 0)
						{
							item.handle.Checked = item == this;
						}
					}
				}
				Send(SWT.Selection);
			};
		}

		public override void setText(string text)
		{
			base.setText(text);
			if ((style & SWT.SEPARATOR) == 0)
			{
				handle.Text = this.text;
			}
		}

		public void setMenu(Menu menu)
		{
			// A null menu is ignored, so an earlier cascade stays attached. SWT's setMenu(null)
			// detaches it.
			if (menu == null)
			{
				return;
			}
			menu.cascade = this;
			foreach (MenuItem item in menu.items)
			{
				menu.holder.MenuItems.Remove(item.handle);
				handle.MenuItems.Add(item.handle);
			}
		}

		public void setSelection(bool selected)
		{
			// Sets the check mark on any item. SWT ignores setSelection on items without the CHECK
			// or RADIO style.
			handle.Checked = selected;
		}

		public bool getSelection()
		{
			return handle.Checked;
		}

		public void setEnabled(bool enabled)
		{
			handle.Enabled = enabled;
		}

		public void addSelectionListener(SelectionListener listener)
		{
			AddTyped(listener, SWT.Selection, SWT.DefaultSelection);
		}

		internal override void Release()
		{
			parent.items.Remove(this);
			if (handle.Parent != null)
			{
				handle.Parent.MenuItems.Remove(handle);
			}
			handle.Dispose();
		}
	}

	public abstract class Dialog : java.lang.Object
	{
		private readonly Shell parentShell;

		private readonly int dialogStyle;

		private string title = "";

		/// <summary>
		/// A null parent is accepted, and the dialog then opens with no owner. SWT's Dialog
		/// constructor throws for a null parent.
		/// </summary>
		public Dialog(Shell parent, int style)
		{
			parentShell = parent;
			dialogStyle = style;
		}

		public Shell getParent()
		{
			return parentShell;
		}

		public int getStyle()
		{
			return dialogStyle;
		}

		public string getText()
		{
			return title;
		}

		public void setText(string text)
		{
			title = text ?? "";
		}

		internal WF.IWin32Window Owner
		{
			get { return parentShell == null ? null : parentShell.handle; }
		}
	}

	public class MessageBox : Dialog
	{
		private string message = "";

		public MessageBox(Shell parent)
			: this(parent, SWT.OK | SWT.ICON_INFORMATION | SWT.APPLICATION_MODAL)
		{
		}

		public MessageBox(Shell parent, int style)
			: base(parent, style)
		{
		}

		public void setMessage(string message)
		{
			this.message = message ?? "";
		}

		public int open()
		{
			int style = getStyle();
			WF.MessageBoxButtons buttons = WF.MessageBoxButtons.OK;
			if ((style & (SWT.YES | SWT.NO | SWT.CANCEL)) == (SWT.YES | SWT.NO | SWT.CANCEL))
			{
				buttons = WF.MessageBoxButtons.YesNoCancel;
			}
			else if ((style & (SWT.YES | SWT.NO)) == (SWT.YES | SWT.NO))
			{
				buttons = WF.MessageBoxButtons.YesNo;
			}
			else if ((style & (SWT.ABORT | SWT.RETRY | SWT.IGNORE)) == (SWT.ABORT | SWT.RETRY | SWT.IGNORE))
			{
				buttons = WF.MessageBoxButtons.AbortRetryIgnore;
			}
			else if ((style & (SWT.RETRY | SWT.CANCEL)) == (SWT.RETRY | SWT.CANCEL))
			{
				buttons = WF.MessageBoxButtons.RetryCancel;
			}
			else if ((style & (SWT.OK | SWT.CANCEL)) == (SWT.OK | SWT.CANCEL))
			{
				buttons = WF.MessageBoxButtons.OKCancel;
			}
			WF.MessageBoxIcon icon = WF.MessageBoxIcon.None;
			if ((style & SWT.ICON_ERROR) != 0)
			{
				icon = WF.MessageBoxIcon.Error;
			}
			else if ((style & SWT.ICON_WARNING) != 0)
			{
				icon = WF.MessageBoxIcon.Warning;
			}
			else if ((style & SWT.ICON_QUESTION) != 0)
			{
				icon = WF.MessageBoxIcon.Question;
			}
			else if ((style & SWT.ICON_INFORMATION) != 0)
			{
				icon = WF.MessageBoxIcon.Information;
			}
			switch (WF.MessageBox.Show(Owner, message, getText(), buttons, icon))
			{
			case WF.DialogResult.Yes: return SWT.YES;
			case WF.DialogResult.No: return SWT.NO;
			case WF.DialogResult.Cancel: return SWT.CANCEL;
			case WF.DialogResult.Abort: return SWT.ABORT;
			case WF.DialogResult.Retry: return SWT.RETRY;
			case WF.DialogResult.Ignore: return SWT.IGNORE;
			default: return SWT.OK;
			}
		}
	}

	public class FileDialog : Dialog
	{
		private string[] filterExtensions;

		private string filterPath = "";

		private string fileName = "";

		public FileDialog(Shell parent, int style)
			: base(parent, style)
		{
		}

		public void setFilterExtensions(string[] extensions)
		{
			filterExtensions = extensions;
		}

		public void setFilterPath(string path)
		{
			filterPath = path ?? "";
		}

		public string open()
		{
			WF.FileDialog dialog = (getStyle() & SWT.SAVE) != 0 ? (WF.FileDialog)new WF.SaveFileDialog() : new WF.OpenFileDialog();
			using (dialog)
			{
				dialog.Title = getText();
				dialog.InitialDirectory = filterPath;
				dialog.FileName = fileName;
				if (filterExtensions != null)
				{
					List<string> parts = new List<string>();
					for (int i = 0; i < filterExtensions.Length; i++)
					{
						parts.Add(filterExtensions[i] + "|" + filterExtensions[i]);
					}
					dialog.Filter = string.Join("|", parts.ToArray());
				}
				if (dialog.ShowDialog(Owner) != WF.DialogResult.OK)
				{
					return null;
				}
				filterPath = System.IO.Path.GetDirectoryName(dialog.FileName);
				fileName = System.IO.Path.GetFileName(dialog.FileName);
				return dialog.FileName;
			}
		}
	}

	public class DirectoryDialog : Dialog
	{
		private string message = "";

		private string filterPath = "";

		public DirectoryDialog(Shell parent)
			: this(parent, SWT.APPLICATION_MODAL)
		{
		}

		public DirectoryDialog(Shell parent, int style)
			: base(parent, style)
		{
		}

		public void setFilterPath(string path)
		{
			filterPath = path ?? "";
		}

		public string open()
		{
			using (WF.FolderBrowserDialog dialog = new WF.FolderBrowserDialog())
			{
				dialog.Description = message.Length > 0 ? message : getText();
				dialog.SelectedPath = filterPath;
				if (dialog.ShowDialog(Owner) != WF.DialogResult.OK)
				{
					return null;
				}
				filterPath = dialog.SelectedPath;
				return filterPath;
			}
		}
	}
}
