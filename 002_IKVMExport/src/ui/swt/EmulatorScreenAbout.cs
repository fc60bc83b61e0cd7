namespace emulator.ui.swt
{
	public sealed partial class EmulatorScreen
	{
		partial void OpenAbout()
		{
			new AboutDialog().ShowAndWait(this.shell);
		}
	}
}
