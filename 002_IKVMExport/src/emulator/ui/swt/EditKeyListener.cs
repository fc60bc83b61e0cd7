/*
 * Handles keys in an inline Text editor opened over a TreeItem. Key code 13 copies the editor text
 * into the item's second column and passes item and text to SettingsDialog.a. Key code 27 disposes
 * the editor, and every other key is ignored.
 */
using org.eclipse.swt.widgets;
using org.eclipse.swt.events;
using System.Runtime.CompilerServices;

namespace emulator.ui.swt
{
	internal sealed class EditKeyListener : KeyAdapter
	{
		private TreeItem item;

		private Text editor;

		private SettingsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal EditKeyListener(SettingsDialog dialog, TreeItem item, Text editor)
		{
			this.dialog = dialog;
			this.item = item;
			this.editor = editor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void keyPressed(KeyEvent e)
		{
			int keyCode = e.keyCode;
			if (keyCode != 13)
			{
				if (keyCode != 27)
				{
					return;
				}
				editor.dispose();
			}
			else
			{
				item.setText(1, editor.getText());
				SettingsDialog.a(dialog, item, editor.getText());
			}
		}
	}
}
