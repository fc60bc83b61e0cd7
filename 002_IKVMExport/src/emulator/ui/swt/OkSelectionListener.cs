/*
 * Handles OK by collecting the settings, saving properties and then disposing the options shell.
 * Disposal comes last because disposing a shell also disposes every child widget it holds.
 */
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	internal sealed class OkSelectionListener : SelectionAdapter
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal OkSelectionListener(OptionsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void widgetSelected(SelectionEvent e)
		{
			OptionsDialog.InvokeCollectSettings(dialog);
			dialog.saveProperties();
			OptionsDialog.GetOptionsShell(dialog).dispose();
		}
	}
}
