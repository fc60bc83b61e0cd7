namespace emulator.ui.swt
{
	public sealed partial class EmulatorScreen
	{
		partial void OpenOptions()
		{
			((OptionsDialog)Emulator.getEmulator().getProperty()).ShowDialog(this.shell);
		}

		partial void OpenAbout()
		{
			new AboutDialog().ShowAndWait(this.shell);
		}

		partial void SaveOptions()
		{
			((OptionsDialog)Emulator.getEmulator().getProperty()).saveProperties();
		}
	}
}
