namespace emulator.ui.swt
{
	internal sealed class ProxyTypeModifyListener : global::java.lang.Object, global::org.eclipse.swt.events.ModifyListener
	{
		private global::emulator.ui.swt.OptionsDialog dialog;
		internal ProxyTypeModifyListener(global::emulator.ui.swt.OptionsDialog dialog)
		{
			this.dialog = dialog;
		}
		public void modifyText(global::org.eclipse.swt.events.ModifyEvent e)
		{
			bool enabled = global::emulator.ui.swt.OptionsDialog.GetProxyTypeCombo(this.dialog).getSelectionIndex() > 0;
			global::emulator.ui.swt.OptionsDialog.GetProxyHostText(this.dialog).setEnabled(enabled);
			global::emulator.ui.swt.OptionsDialog.GetProxyPortText(this.dialog).setEnabled(enabled);
			global::emulator.ui.swt.OptionsDialog.GetProxyUserText(this.dialog).setEnabled(enabled);
			global::emulator.ui.swt.OptionsDialog.GetProxyPassText(this.dialog).setEnabled(enabled);
			global::emulator.ui.swt.OptionsDialog.GetProxyDomainText(this.dialog).setEnabled(enabled);
			global::emulator.ui.swt.OptionsDialog.GetConnectButton(this.dialog).setEnabled(enabled);
		}
	}
}
