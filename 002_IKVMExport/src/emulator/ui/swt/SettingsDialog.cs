/*
 * Show builds the shell and tree unless one is already open. Fill lists each class's static fields
 * as rows carrying their FieldInfo, and Reload writes the values into column 1. A default
 * selection lays a Text editor over a value cell; a parses the typed text, sets the field,
 * rewrites the cell and disposes the editor. RefreshRunnable, obtained from GetRunnable, rebuilds
 * the rows when the MIDlet object has changed and otherwise only reloads them.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using java.lang;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace emulator.ui.swt
{
	// The watcher: the running MIDlet's static fields (the types of its namespace), class by class in a tree, with
	// their values; a double-click (or Enter) on a field edits its value in place, Refresh reloads the values.
	public sealed class SettingsDialog : Object, SelectionListener
	{
		/// <summary>
		/// Selects fields declared by the type itself, of any visibility, excluding instance and
		/// inherited fields.
		/// </summary>
		private const BindingFlags StaticFields = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private Shell shell;

		private Tree tree;

		private TreeEditor editor;

		private Button refreshButton;

		/// <summary>
		/// Built once and handed out by GetRunnable; its run touches widgets, so it has to run on
		/// the display thread.
		/// </summary>
		private Runnable refreshRunnable;

		/// <summary>
		/// Holds the MIDlet object the rows were built from, which RefreshRunnable compares by
		/// reference.
		/// </summary>
		private object listedMidlet;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsDialog()
		{
			refreshRunnable = new RefreshRunnable(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Runnable GetRunnable(SettingsDialog dialog)
		{
			return dialog.refreshRunnable;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void a(SettingsDialog dialog, TreeItem item, string text)
		{
			FieldInfo field = (FieldInfo)item.getData();
			// A null result means the text did not parse. For an Int32 field, " 42 " sets 42,
			// while "4x" prints "'4x' is not a value of type Int32" and leaves the field alone.
			object value = ParseValue(field.FieldType, text);
			if (value != null)
			{
				try
				{
					field.SetValue(null, value);
				}
				catch (System.Exception ex)
				{
					java.lang.System.@out.println(new StringBuffer().append("Watcher: cannot set ").append(field.Name).append(": ").append(ex.Message).toString());
				}
			}
			else
			{
				java.lang.System.@out.println(new StringBuffer().append("Watcher: '").append(text).append("' is not a value of type ").append(field.FieldType.Name).toString());
			}
			// The cell is rewritten from a fresh read, so it shows what the field really holds
			// whether or not the set took effect.
			item.setText(1, FormatValue(field.GetValue(null)));
			if (dialog.editor.getEditor() != null)
			{
				dialog.editor.getEditor().dispose();
			}
		}

		public bool IsOpened()
		{
			// The shell is disposed when the user closes it, so this turns false and the next Show
			// builds a new one.
			return shell != null && !shell.isDisposed();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Show(Shell parent)
		{
			if (IsOpened())
			{
				shell.setActive();
				return;
			}
			shell = new Shell(parent, 1264);
			shell.setText(Localization.GetLocalizedString("WATCHER_FRAME_TITLE", "Watcher"));
			GridLayout gridLayout = new GridLayout();
			gridLayout.numColumns = 1;
			shell.setLayout(gridLayout);
			GridData treeData = new GridData();
			treeData.horizontalAlignment = 4;
			treeData.verticalAlignment = 4;
			treeData.grabExcessHorizontalSpace = true;
			treeData.grabExcessVerticalSpace = true;
			tree = new Tree(shell, 67584);
			tree.setLayoutData(treeData);
			tree.setHeaderVisible(true);
			tree.setLinesVisible(true);
			TreeColumn nameColumn = new TreeColumn(tree, 0);
			nameColumn.setText(Localization.GetLocalizedString("WATCHER_NAME", "Name"));
			nameColumn.setWidth(220);
			TreeColumn valueColumn = new TreeColumn(tree, 0);
			valueColumn.setText(Localization.GetLocalizedString("WATCHER_VALUE", "Value"));
			valueColumn.setWidth(160);
			tree.addSelectionListener(this);
			editor = new TreeEditor(tree);
			editor.grabHorizontal = true;
			refreshButton = new Button(shell, 8388608);
			refreshButton.setText(Localization.GetLocalizedString("WATCHER_REFRESH", "Refresh"));
			refreshButton.addSelectionListener(new ButtonSelectionAdapter(this));
			// Fill can run before open because IsOpened only checks that the shell exists and is
			// not disposed.
			Fill();
			shell.setSize(420, 480);
			// Places the window at the parent's right edge: a parent at (100, 50) that is 300 wide
			// puts it at (400, 50).
			shell.setLocation(parent.getLocation().x + parent.getSize().x, parent.getLocation().y);
			shell.open();
		}

		public void widgetSelected(SelectionEvent e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void widgetDefaultSelected(SelectionEvent e)
		{
			TreeItem item = (TreeItem)e.item;
			// Class rows carry no FieldInfo, and const fields cannot be set through reflection, so
			// neither gets an editor.
			if (item == null || !(item.getData() is FieldInfo) || ((FieldInfo)item.getData()).IsLiteral)
			{
				return;
			}
			if (editor.getEditor() != null)
			{
				editor.getEditor().dispose();
			}
			Text text = new Text(tree, 0);
			text.setText(item.getText(1));
			text.addKeyListener(new EditKeyListener(this, item, text));
			editor.setEditor(text, item, 1);
			text.selectAll();
			text.setFocus();
		}

		// Lists the classes of the running MIDlet's namespace with their static fields.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Fill()
		{
			if (!IsOpened())
			{
				return;
			}
			// Cleared first so that a rebuild does not add rows to the old ones.
			tree.removeAll();
			object midlet = MIDletLauncher.getMIDlet();
			// Recorded even when null. RefreshRunnable then only reloads, and the lone message row
			// has no children for Reload to touch.
			listedMidlet = midlet;
			if (midlet == null)
			{
				new TreeItem(tree, 0).setText(0, Localization.GetLocalizedString("WATCHER_NO_MIDLET", "No MIDlet is running"));
				return;
			}
			System.Type midletType = midlet.GetType();
			System.Type[] types = midletType.Assembly.GetTypes();
			System.Array.Sort(types, (x, y) => string.CompareOrdinal(x.FullName, y.FullName));
			foreach (System.Type type in types)
			{
				// Static fields of an open generic type cannot be read, so those types are
				// skipped.
				if (type.Namespace != midletType.Namespace || type.IsGenericTypeDefinition)
				{
					continue;
				}
				FieldInfo[] fields = type.GetFields(StaticFields);
				if (fields.Length == 0)
				{
					continue;
				}
				TreeItem classItem = new TreeItem(tree, 0);
				classItem.setText(0, type.Name);
				foreach (FieldInfo field in fields)
				{
					TreeItem fieldItem = new TreeItem(classItem, 0);
					fieldItem.setData(field);
					fieldItem.setText(0, new StringBuffer().append(field.Name).append(" : ").append(field.FieldType.Name).toString());
				}
			}
			Reload();
		}

		// Reads every listed field's value again.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Reload()
		{
			if (!IsOpened())
			{
				return;
			}
			foreach (TreeItem classItem in tree.getItems())
			{
				foreach (TreeItem fieldItem in classItem.getItems())
				{
					object value;
					try
					{
						value = ((FieldInfo)fieldItem.getData()).GetValue(null);
					}
					catch (System.Exception ex)
					{
						// A failing read shows the exception's type name, for example
						// "TypeInitializationException" when the class's static constructor
						// throws.
						value = ex.GetType().Name;
					}
					fieldItem.setText(1, FormatValue(value));
				}
			}
		}

		private static string FormatValue(object value)
		{
			if (value == null)
			{
				return "null";
			}
			if (value is bool)
			{
				return ((bool)value) ? "true" : "false";
			}
			if (value is System.Array)
			{
				// Arrays show only their element type and total length, so an int[2,3] gives
				// "Int32[6]".
				return new StringBuffer().append(value.GetType().GetElementType().Name).append("[").append(((System.Array)value).Length).append("]").toString();
			}
			if (value is string || value.GetType().IsPrimitive)
			{
				return System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
			}
			// Everything else, enums and decimal included, shows as its type name plus its
			// identity hash in hex, such as "Foo@2b".
			return new StringBuffer().append(value.GetType().Name).append("@").append(Integer.toHexString(System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(value))).toString();
		}

		// The text as a value of the field's type, or null when it is none (or the type can't be edited).
		private static object ParseValue(System.Type type, string text)
		{
			System.Globalization.CultureInfo invariant = System.Globalization.CultureInfo.InvariantCulture;
			text = text.Trim();
			try
			{
				if (type == typeof(string))
				{
					return text;
				}
				if (type == typeof(bool))
				{
					// bool.Parse accepts "true" or "false" in any case; anything else throws and
					// ends as null.
					return bool.Parse(text);
				}
				if (type == typeof(char))
				{
					return text.Length == 1 ? (object)text[0] : null;
				}
				if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(sbyte) || type == typeof(byte) || type == typeof(float) || type == typeof(double))
				{
					// Format or range errors, such as "300" for a byte, throw and end as null.
					// Unlisted types like uint or decimal fall through to null as well.
					return System.Convert.ChangeType(text, type, invariant);
				}
			}
			catch (System.Exception)
			{
			}
			return null;
		}

		private sealed class RefreshRunnable : Object, Runnable
		{
			private SettingsDialog dialog;

			internal RefreshRunnable(SettingsDialog dialog)
			{
				this.dialog = dialog;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void run()
			{
				// A different MIDlet object means the rows are stale, so they are rebuilt; the
				// same object only needs fresh values.
				if (MIDletLauncher.getMIDlet() != dialog.listedMidlet)
				{
					dialog.Fill();
				}
				else
				{
					dialog.Reload();
				}
			}
		}
	}
}
