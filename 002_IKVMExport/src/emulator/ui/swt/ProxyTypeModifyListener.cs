/*
 * Keeps the proxy fields in step with the proxy type combo each time the combo's text changes.
 */
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	internal sealed class ProxyTypeModifyListener : java.lang.Object, ModifyListener
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ProxyTypeModifyListener(OptionsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void modifyText(ModifyEvent e)
		{
			int proxyType = OptionsDialog.GetProxyTypeCombo(dialog).getSelectionIndex();
			// Index 0, or -1 with nothing selected, clears the proxy properties and disables every
			// field and the connect button. Index 1 enables all of them, domain included, and
			// index 2 enables all but domain.
			if (proxyType <= 0)
			{
				OptionsDialog.InvokeClearProxyProperties(dialog);
			}
			bool enabled = proxyType > 0;
			OptionsDialog.GetProxyHostText(dialog).setEnabled(enabled);
			OptionsDialog.GetProxyPortText(dialog).setEnabled(enabled);
			OptionsDialog.GetProxyUserText(dialog).setEnabled(enabled);
			OptionsDialog.GetProxyPassText(dialog).setEnabled(enabled);
			OptionsDialog.GetProxyDomainText(dialog).setEnabled(proxyType == 1);
			OptionsDialog.GetConnectButton(dialog).setEnabled(enabled);
		}
	}
}
