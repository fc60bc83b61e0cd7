using System;
using System.Linq;
using emulator.ui.swt;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using static Tests.TestEmulator;

namespace Tests
{
	// Finds the program's windows and their widgets as a user sees them (by title and label text). Call on the UI thread.
	public static class Windows
	{
		public static Shell Main
		{
			get { return EmulatorScreen.ivw(Screen); }
		}

		// The open window with this title, or null.
		public static Shell Find(string title)
		{
			return Main.getDisplay().getShells().FirstOrDefault(s => !s.isDisposed() && s.isVisible() && s.getText() == title);
		}

		// Waits (off the UI thread) until the window with this title is open.
		public static Shell WaitFor(string title)
		{
			Until(() => On(() => Find(title) != null));
			return On(() => Find(title));
		}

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
			Control[] siblings = l.getParent().getChildren();
			return (T)siblings.Skip(Array.IndexOf(siblings, l) + 1).First(c => c is T);
		}

		public static string Text(Control c)
		{
			var m = c.GetType().GetMethod("getText", Type.EmptyTypes);
			return m == null ? null : m.Invoke(c, null) as string;
		}

		public static void Click(Widget w)
		{
			w.notifyListeners(SWT.Selection, new Event());
		}

		// Keys and pointer through the X server (xdotool), as the user's keyboard and mouse give them.
		public static void Xdotool(string args)
		{
			using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
			{
				p.WaitForExit();
			}
		}

		public static void Press(Widget w, int keyCode)
		{
			w.notifyListeners(SWT.KeyDown, new Event { keyCode = keyCode });
			w.notifyListeners(SWT.KeyUp, new Event { keyCode = keyCode });
		}
	}
}
