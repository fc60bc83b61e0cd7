using System.Reflection;
using App.Dialogs;
using App.Login;
using App.Me.Screens;
using javax.microedition.lcdui;
using vn.me.core;
using Xunit;
using static Tests.GameDriver;
using static Tests.TestEmulator;
using TextField = App.Me.Screens.TextField;

namespace Tests
{
	// The program started with GoFarm's .jad, worked on its login screen as a user does.
	[Collection("Emulator")]
	public class GameStartTests
	{
		[Fact]
		public void TheJadStartsTheGameOnItsLoginScreen()
		{
			StartGame();
			Assert.Equal("KEmulator - GoFarm", On(() => Windows.Text(Windows.Main)));
			Assert.IsType<LoginScreen>(Showing);
			TextField user = Assert.IsType<TextField>(Focused);
			Assert.Equal(0xFBC45A, Pixel(user.GetAbsoluteX() + user.Width / 2, user.GetAbsoluteY() + user.Height / 2));
		}

		[Fact]
		public void KeysAndPointerMoveTheFocusAndOpenTheMenu()
		{
			StartGame();
			Widget user = Focused;
			Key(Down);
			Assert.IsType<TextField>(Focused);
			Assert.NotSame(user, Focused);
			Key(Down);
			App.Me.Screens.BoardCell remember = Assert.IsType<App.Me.Screens.BoardCell>(Focused);
			Key(Up, Up);
			Assert.Same(user, Focused);
			// The state is noted before the tap; the second tap puts it back.
			bool toggled = remember.toggled;
			Tap(remember);
			Assert.Same(remember, Focused);
			Assert.NotEqual(toggled, remember.toggled);
			Tap(remember);
			Key(Up, Up);
			Assert.Same(user, Focused);
			Key(LeftSoft);
			Assert.NotNull(Showing.OptionsMenu);
			Key(RightSoft);
			Assert.Null(Showing.OptionsMenu);
			// A tap four pixels in from the bottom left corner opens the menu, as the left soft
			// key does.
			Tap(4, BaseCanvas.ScreenHeight - 4);
			Assert.NotNull(Showing.OptionsMenu);
			Key(RightSoft);
		}

		// The field used to keep its text hidden under its own frame (Theme.DrawTabBackground filled over it).
		[Fact]
		public void TypingIntoAFieldGoesThroughTheNativeTextBoxAndShows()
		{
			StartGame();
			TextField user = (TextField)Focused;
			Assert.Equal(0, DarkPixels(user));
			Tap(user);
			TextBox box = Assert.IsType<TextBox>(Current);
			// On the keypad '2' gives 'a' and '3' gives 'd', so the box holds "ad".
			Key('2', '3');
			Assert.Equal("ad", box.getString());
			// The left soft key ends the native box and gives the screen back to the canvas.
			Key(LeftSoft);
			Until(() => Current is BaseCanvas);
			Settle();
			Assert.Equal("ad", user.GetText());
			Assert.True(DarkPixels(user) > 10, "the typed text is not on the screen");
			Exit();
		}

		// About and help open from the menu's help entry (they failed while MenuHandler.Instance was never set).
		[Fact]
		public void HelpAndAboutTextsOpen()
		{
			StartGame();
			Key(LeftSoft, Down, Down, Fire, Fire);
			Assert.Contains("Tên chương trình: GoFarm", Texts());
			Assert.Contains("Phiên bản: 3.0.2", Texts());
			Key(RightSoft);
			Assert.Null(GameScreen.ActivePopup);
			Key(LeftSoft, Down, Down, Fire, Down, Fire);
			Assert.Equal("Trợ giúp", Texts()[0]);
			Key(RightSoft);
			Assert.Null(GameScreen.ActivePopup);
		}

		// Exit in the game's menu ends the program (it used to end the whole process).
		[Fact]
		public void ExitInTheGameMenuLeaves()
		{
			StartGame();
			Key(LeftSoft, Down, Down, Down, Down, Fire);
			Until(() => !Running);
		}

		private static string[] Texts()
		{
			TextPanel panel = Assert.IsType<TextPanel>(GameScreen.ActivePopup);
			return (string[])typeof(TextPanel).GetField("lines", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
		}

		// Dark pixels in the field's box left half: its text (the label, caret and mode sign are elsewhere or light).
		private static int DarkPixels(TextField f)
		{
			int n = 0;
			// From just past the label to the middle of the field, over its whole height.
			for (int x = f.GetAbsoluteX() + f.LabelWidth + 2; x < f.GetAbsoluteX() + f.Width / 2; x++)
			{
				for (int y = f.GetAbsoluteY(); y < f.GetAbsoluteY() + f.Height; y++)
				{
					int p = Pixel(x, y);
					// Pixel masks to 24 bits, so p >> 16 is red alone; a pixel counts when each
					// channel is under 0x50.
					n += ((p >> 16) < 0x50 && ((p >> 8) & 0xFF) < 0x50 && (p & 0xFF) < 0x50) ? 1 : 0;
				}
			}
			return n;
		}
	}
}
