using System;
using System.Collections.Generic;
using System.Linq;
using emulator.ui.swt;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using static Tests.TestEmulator;
using WF = System.Windows.Forms;

namespace Tests
{
	// Finds the program's windows and their widgets as a user sees them (by title and label text). Call on the UI thread.
	// What the widgets show is read from their Windows Forms controls (handle), or from the display's own list of windows.
	public static class Windows
	{
		public static Shell Main
		{
			get { return EmulatorScreen.GetShell(Screen); }
		}

		// The open window with this title, or null.
		public static Shell Find(string title)
		{
			// Disposed and hidden shells are skipped, so a closed window reads as null.
			return Shells().FirstOrDefault(s => !s.isDisposed() && s.isVisible() && Text(s) == title);
		}

		public static Shell[] Shells()
		{
			// Read from the display's private list and copied, so windows opening meanwhile do not
			// change what the caller walks.
			return GameSession.Private<List<Shell>>(Main.getDisplay(), "shells").ToArray();
		}

		// Waits (off the UI thread) until the window with this title is open.
		public static Shell WaitFor(string title)
		{
			Until(() => On(() => Find(title) != null));
			return On(() => Find(title));
		}

		/// <summary>
		/// Depth first in child order; a matching control is returned before its own children, and
		/// null means none matched.
		/// </summary>
		public static T Find<T>(Composite root, Func<T, bool> match) where T : Control
		{
			foreach (Control c in root.getChildren())
			{
				if (c is T && match((T)c))
				{
					return (T)c;
				}
				T inner = c is Composite ? Find(c as Composite, match) : null;
				if (inner != null)
				{
					return inner;
				}
			}
			return null;
		}

		// The widget placed right after the one showing this text (a field after its label).
		public static T After<T>(Composite root, string label) where T : Control
		{
			Control l = Find<Control>(root, c => Text(c) == label);
			Control[] siblings = GameSession.Private<Composite>(l, "parent").getChildren();
			// Only siblings after the label count; First throws if none of them is a T.
			return (T)siblings.Skip(Array.IndexOf(siblings, l) + 1).First(c => c is T);
		}

		public static string Text(Control c)
		{
			return c.handle.Text;
		}

		// A combo's choices, a table's first column, a tab folder's tab titles.
		public static string[] Items(Control c)
		{
			if (c.handle is WF.ComboBox)
			{
				return ((WF.ComboBox)c.handle).Items.Cast<string>().ToArray();
			}
			if (c.handle is WF.ListView)
			{
				return ((WF.ListView)c.handle).Items.Cast<WF.ListViewItem>().Select(i => i.Text).ToArray();
			}
			// Anything that is neither a combo nor a list view is cast to a tab control, so other
			// controls throw here.
			return ((WF.TabControl)c.handle).TabPages.Cast<WF.TabPage>().Select(p => p.Text).ToArray();
		}

		// The items of the window's menus (of the one with this title if given); PerformClick() is a click.
		public static WF.MenuItem[] MenuItems(Shell shell, string menu = null)
		{
			// Without a menu title the items of all top menus are joined; only one level deep.
			return ((WF.Form)shell.handle).Menu.MenuItems.Cast<WF.MenuItem>().Where(m => menu == null || m.Text == menu).SelectMany(m => m.MenuItems.Cast<WF.MenuItem>()).ToArray();
		}

		public static void Click(Widget w)
		{
			// The event carries no position or key, only the selection.
			w.notifyListeners(SWT.Selection, new Event());
		}

		// Keys and pointer through the X server (xdotool), as the user's keyboard and mouse give them.
		public static void Xdotool(string args)
		{
			using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
			{
				// Waits for xdotool to end, so the input has been sent, though not yet handled,
				// when this returns.
				p.WaitForExit();
			}
		}

		public static void Press(Widget w, int keyCode)
		{
			// Straight to the listeners, down then up, without the operating system's keyboard.
			w.notifyListeners(SWT.KeyDown, new Event { keyCode = keyCode });
			w.notifyListeners(SWT.KeyUp, new Event { keyCode = keyCode });
		}
	}
}
