using App.Me.Screens;
using javax.microedition.lcdui;
using Xunit;
using static Tests.GameDriver;
using static Tests.TestEmulator;

namespace Tests
{
	[Collection("Emulator")]
	public class GameStartTests
	{
		[Fact]
		public void TypingIntoTheUserFieldGoesThroughTheNativeTextBoxAndBack()
		{
			StartGame();
			Widget user = Focused;
			Tap(user);
			Assert.IsType<TextBox>(Current);
			Key('2', '3');
			Assert.Equal("ad", ((TextBox)Current).getString());
			Key(LeftSoft);
			Until(() => Current is vn.me.core.BaseCanvas);
			Settle();
			TestEmulator.Screen.getScreenImg().getBitmap().Save("/tmp/t1.png");
			System.Console.WriteLine("user " + user.GetAbsoluteX() + "," + user.GetAbsoluteY() + " " + user.Width + "x" + user.Height);
			Assert.Equal("ad", ((App.Me.Screens.TextField)user).GetText());
		}
	}
}
