using emulator.ui.swt;

namespace emulator
{
	public sealed partial class Emulator
	{
		static partial void CreateOptions(ref IProperty property)
		{
			property = new OptionsDialog();
		}

		static partial void ApplyOptions(IProperty property)
		{
			((OptionsDialog)property).setCustomProperties();
		}
	}
}
