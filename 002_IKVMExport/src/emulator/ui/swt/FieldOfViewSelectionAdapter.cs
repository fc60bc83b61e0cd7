/*
 * On selection, opens a mode-0 ValueDialog seeded with the host's current field of view and waits
 * for it to close. A positive result is then passed to ControlHost.c, and the host is redrawn.
 */
namespace emulator.ui.swt
{
	internal sealed class FieldOfViewSelectionAdapter : global::org.eclipse.swt.events.SelectionAdapter
	{
		private global::emulator.ui.swt.ControlHost host;
		internal FieldOfViewSelectionAdapter(global::emulator.ui.swt.ControlHost host)
		{
			this.host = host;
		}
		public sealed override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
		{
			global::emulator.ui.swt.ValueDialog dialog = new global::emulator.ui.swt.ValueDialog(global::emulator.ui.swt.ControlHost.a(this.host), 0);
			dialog.setText(global::emulator.Localization.GetLocalizedString("M3G_VIEW_CAMEAR_FIELD_OF_VIEW", "Field of View"));
			dialog.SetValue(global::emulator.ui.swt.ControlHost.GetFieldOfView(this.host));
			// Blocks until the dialog's shell is disposed, so dialog.value is final when read
			// below.
			dialog.Open();
			if (dialog.value > 0f)
			{
				// Projection type 0 accepts only values strictly between 0 and 180. For example,
				// 200 is dropped, yet Redraw below still runs.
				if (global::emulator.ui.swt.ControlHost.GetProjectionType(this.host) == 0)
				{
					if (dialog.value < 180f)
					{
						global::emulator.ui.swt.ControlHost.c(this.host, dialog.value);
					}
				}
				else
				{
					global::emulator.ui.swt.ControlHost.c(this.host, dialog.value);
				}
				global::emulator.ui.swt.ControlHost.Redraw(this.host);
			}
		}
	}
}
