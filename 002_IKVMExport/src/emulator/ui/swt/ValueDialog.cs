/*
 * SWT dialog for camera numbers, with a layout chosen by mode: 0 shows a field-of-view box, 1
 * shows near and far boxes, and any other value shows X, Y and Z boxes. Callers seed values with
 * SetValue, SetRange or SetPosition before Open, because InitUI copies them into the text boxes
 * once. Open runs its own event loop and returns only after the shell is disposed, and the caller
 * then reads the internal fields, such as value.
 */
using System;
using emulator;
namespace emulator.ui.swt
{
	public sealed class ValueDialog : global::org.eclipse.swt.widgets.Dialog
	{
		/// <summary>
		/// Result fields read after Open returns. The constructor sets value to 50, near to 1 and
		/// far to 10000, while x, y and z start at 0.
		/// </summary>
		internal float value;
		internal float near;
		internal float far;
		internal float x;
		internal float y;
		internal float z;
		private int mode;
		/// <summary>
		/// InitUI creates text boxes only for the current mode, so the others stay null; in mode 0,
		/// for example, only fovyText is set.
		/// </summary>
		private global::org.eclipse.swt.widgets.Text fovyText;
		private global::org.eclipse.swt.widgets.Text nearText;
		private global::org.eclipse.swt.widgets.Text farText;
		private global::org.eclipse.swt.widgets.Text xText;
		private global::org.eclipse.swt.widgets.Text yText;
		private global::org.eclipse.swt.widgets.Text zText;
		/// <summary>
		/// Only the mode comes from the arguments; the defaults below hold until a setter runs.
		/// </summary>
		public ValueDialog(global::org.eclipse.swt.widgets.Shell parent, int mode)
			: base(parent, 67680)
		{
			this.mode = mode;
			this.near = 1f;
			this.far = 10000f;
			this.value = 50f;
		}
		/// <summary>
		/// Affects the boxes only if called before Open, since InitUI reads x, y and z just once.
		/// </summary>
		public void SetPosition(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		/// <summary>
		/// Builds a new shell on every call, so the text boxes are recreated from the current
		/// fields.
		/// </summary>
		public void Open()
		{
			global::org.eclipse.swt.widgets.Shell shell = new global::org.eclipse.swt.widgets.Shell(this.getParent(), this.getStyle());
			shell.setText(this.getText());
			this.InitUI(shell);
			// Centers the shell on the parent: a parent at x 100 with width 400 and a shell width
			// of 200 gives 100 + (400 - 200) / 2 = 200, and y is computed the same way.
			shell.setLocation(this.getParent().getBounds().x + (this.getParent().getBounds().width - shell.getSize().x) / 2, this.getParent().getBounds().y + (this.getParent().getBounds().height - shell.getSize().y) / 2);
			shell.open();
			global::org.eclipse.swt.widgets.Display display = this.getParent().getDisplay();
			// Local event loop that dispatches events and sleeps when none are queued until the
			// shell is disposed, so Open blocks its caller.
			while (!shell.isDisposed())
			{
				if (!display.readAndDispatch())
				{
					display.sleep();
				}
			}
		}
		public void SetRange(float near, float far)
		{
			this.near = near;
			this.far = far;
		}
		/// <summary>
		/// Static accessors for other classes in the assembly; a text getter returns null if the
		/// current mode did not build that box.
		/// </summary>
		internal static int GetMode(global::emulator.ui.swt.ValueDialog dialog)
		{
			return dialog.mode;
		}
		internal static global::org.eclipse.swt.widgets.Text GetFovyText(global::emulator.ui.swt.ValueDialog dialog)
		{
			return dialog.fovyText;
		}
		internal static global::org.eclipse.swt.widgets.Text GetNearText(global::emulator.ui.swt.ValueDialog dialog)
		{
			return dialog.nearText;
		}
		internal static global::org.eclipse.swt.widgets.Text GetFarText(global::emulator.ui.swt.ValueDialog dialog)
		{
			return dialog.farText;
		}
		internal static global::org.eclipse.swt.widgets.Text GetXText(global::emulator.ui.swt.ValueDialog dialog)
		{
			return dialog.xText;
		}
		internal static global::org.eclipse.swt.widgets.Text GetYText(global::emulator.ui.swt.ValueDialog dialog)
		{
			return dialog.yText;
		}
		internal static global::org.eclipse.swt.widgets.Text GetZText(global::emulator.ui.swt.ValueDialog dialog)
		{
			return dialog.zText;
		}
		public void SetValue(float value)
		{
			this.value = value;
		}
		private void InitUI(global::org.eclipse.swt.widgets.Shell shell)
		{
			// Two equal-width columns filled left to right; horizontalSpan = 2 gives one widget a
			// whole row.
			shell.setLayout(new global::org.eclipse.swt.layout.GridLayout(2, true));
			global::org.eclipse.swt.layout.GridData gridData = new global::org.eclipse.swt.layout.GridData(768);
			if (this.mode == 0)
			{
				global::org.eclipse.swt.widgets.Group group = new global::org.eclipse.swt.widgets.Group(shell, 0);
				group.setText(global::emulator.Localization.GetLocalizedString("M3G_VIEW_DIALOG_FOVY", "Fovy"));
				// The fovy group spans both columns, so the buttons land together on the next row.
				gridData.horizontalSpan = 2;
				group.setLayoutData(gridData);
				group.setLayout(new global::org.eclipse.swt.layout.GridLayout(1, true));
				this.fovyText = new global::org.eclipse.swt.widgets.Text(group, 133120);
				// A new GridData is needed because the previous one now carries horizontalSpan 2.
				gridData = new global::org.eclipse.swt.layout.GridData(768);
				this.fovyText.setLayoutData(gridData);
				this.fovyText.setText(global::java.lang.String.valueOf(this.value));
			}
			else if (this.mode == 1)
			{
				// Near and far share one GridData object and sit side by side in the two columns.
				global::org.eclipse.swt.widgets.Group group2 = new global::org.eclipse.swt.widgets.Group(shell, 0);
				group2.setText(global::emulator.Localization.GetLocalizedString("M3G_VIEW_DIALOG_NEAR", "Near"));
				group2.setLayoutData(gridData);
				group2.setLayout(new global::org.eclipse.swt.layout.GridLayout(1, true));
				this.nearText = new global::org.eclipse.swt.widgets.Text(group2, 133120);
				this.nearText.setLayoutData(gridData);
				this.nearText.setText(global::java.lang.String.valueOf(this.near));
				group2 = new global::org.eclipse.swt.widgets.Group(shell, 0);
				group2.setText(global::emulator.Localization.GetLocalizedString("M3G_VIEW_DIALOG_FAR", "Far"));
				group2.setLayoutData(gridData);
				group2.setLayout(new global::org.eclipse.swt.layout.GridLayout(1, true));
				this.farText = new global::org.eclipse.swt.widgets.Text(group2, 133120);
				this.farText.setLayoutData(gridData);
				this.farText.setText(global::java.lang.String.valueOf(this.far));
			}
			else
			{
				// X and Y share a row, and Z gets a new GridData with horizontalSpan 2 so it fills
				// the next row alone.
				global::org.eclipse.swt.widgets.Group group3 = new global::org.eclipse.swt.widgets.Group(shell, 0);
				group3.setText("X");
				group3.setLayoutData(gridData);
				group3.setLayout(new global::org.eclipse.swt.layout.GridLayout(1, true));
				this.xText = new global::org.eclipse.swt.widgets.Text(group3, 133120);
				this.xText.setLayoutData(gridData);
				this.xText.setText(global::java.lang.String.valueOf(this.x));
				group3 = new global::org.eclipse.swt.widgets.Group(shell, 0);
				group3.setText("Y");
				group3.setLayoutData(gridData);
				group3.setLayout(new global::org.eclipse.swt.layout.GridLayout(1, true));
				this.yText = new global::org.eclipse.swt.widgets.Text(group3, 133120);
				this.yText.setLayoutData(gridData);
				this.yText.setText(global::java.lang.String.valueOf(this.y));
				group3 = new global::org.eclipse.swt.widgets.Group(shell, 0);
				group3.setText("Z");
				gridData = new global::org.eclipse.swt.layout.GridData(768);
				gridData.horizontalSpan = 2;
				group3.setLayoutData(gridData);
				group3.setLayout(new global::org.eclipse.swt.layout.GridLayout(1, true));
				this.zText = new global::org.eclipse.swt.widgets.Text(group3, 133120);
				gridData = new global::org.eclipse.swt.layout.GridData(768);
				this.zText.setLayoutData(gridData);
				this.zText.setText(global::java.lang.String.valueOf(this.z));
			}
			// OK and Cancel fill the final row's two columns, each with a width hint of 80.
			global::org.eclipse.swt.widgets.Button button = new global::org.eclipse.swt.widgets.Button(shell, 8388616);
			button.setText(global::emulator.Localization.GetLocalizedString("DIALOG_OK", "OK"));
			gridData = new global::org.eclipse.swt.layout.GridData(768);
			gridData.widthHint = 80;
			button.setLayoutData(gridData);
			button.addSelectionListener(new global::emulator.ui.swt.ConfirmSelectionAdapter(this, shell));
			button = new global::org.eclipse.swt.widgets.Button(shell, 8388616);
			button.setText(global::emulator.Localization.GetLocalizedString("DIALOG_CANCEL", "Cancel"));
			gridData = new global::org.eclipse.swt.layout.GridData(768);
			gridData.widthHint = 80;
			button.setLayoutData(gridData);
			button.addSelectionListener(new global::emulator.ui.swt.aU(this, shell));
			// Sizes the shell to its contents; Open reads this size to center it.
			shell.pack();
		}
	}
}
