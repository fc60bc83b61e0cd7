/*
 * On each edit, this listener temporarily makes DeviceProfiles.dui the profile that isp returns
 * for the trimmed device combo text. It then updates and refills the dialog's custom properties
 * against that profile, restores the previous profile and updates again.
 */
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	internal sealed class CustomPropertyModifyListener : java.lang.Object, ModifyListener
	{
		private OptionsDialog dialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CustomPropertyModifyListener(OptionsDialog dialog)
		{
			this.dialog = dialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void modifyText(ModifyEvent e)
		{
			emulator.g previousProfile = DeviceProfiles.dui;
			DeviceProfiles.dui = DeviceProfiles.isp(OptionsDialog.GetDeviceCombo(dialog).getText().Trim());
			dialog.updateCustomProperties();
			OptionsDialog.InvokeFillCustomProperties(dialog);
			DeviceProfiles.dui = previousProfile;
			dialog.updateCustomProperties();
		}
	}
}
