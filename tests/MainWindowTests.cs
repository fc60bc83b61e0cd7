using emulator;
using emulator.ui.swt;
using Xunit;
using static Tests.TestEmulator;

namespace Tests
{
	[Collection("Emulator")]
	public class MainWindowTests
	{
		[Fact]
		public void ExitClosesTheProgramAndItStartsAgain()
		{
			Start();
			Exit();
			Start();
			Assert.True(On(() => EmulatorScreen.ivw(Screen).isVisible()));
			Exit();
		}
	}
}
