using System;
using System.Linq;
using System.Reflection;
using App.Buddy.Screens;
using App.Callbacks2;
using App.Dialogs;
using App.Dispatch;
using App.Game.Sprites;
using App.Login;
using App.Me.Screens;
using vn.me.core;
using static Tests.TestEmulator;

namespace Tests
{
	// The program logged in to the stand-in server started in this process, as a user logs in on the login screen,
	// and the moves of a player in the game's scenes: areas of the hub, keys, the command slots of the scene menu.
	public static class SocialSession
	{
		public static GameServer.Server Server;

		// The program run that is logged in (a new run after Exit starts on the login screen again).
		private static object loggedInto;

		public static void LogIn(string user = "nongdan_an")
		{
			if (Server == null)
			{
				Server = new GameServer.Server();
				Server.Start(0, 0);
			}
			Start(GameJad);
			if (loggedInto != null && loggedInto == emulator.Emulator.getEmulator())
			{
				return;
			}
			Until(() => BaseCanvas.l is LoginScreen, 20000);
			On(() =>
			{
				ClientNetwork.ServerHost = ClientNetwork.ConfiguredHost = "127.0.0.1";
				ClientNetwork.ServerPort = ClientNetwork.ConfiguredPort = Server.GamePort;
				LoginScreen.Login(user, "123456", false);
			});
			Until(() => BaseCanvas.l is AreaSelectScreen, 20000);
			loggedInto = emulator.Emulator.getEmulator();
		}

		// Back to the hub, as leaving a scene does (menus and message boxes closed).
		public static void Hub()
		{
			On(() =>
			{
				if (GameMenu.IsMenuOpen)
				{
					GameMenu.SetMenuOpen(false);
				}
				App.Client.GameClient.SendTradeRequest(GameState.SelectedId, GameState.CurrentPlayer.Id);
				GameScreen.ActivePopup = null;
				new AreaSelectScreen().Navigate(0);
			});
			Until(() => BaseCanvas.l is AreaSelectScreen && ((GameScreen)BaseCanvas.l).OptionsMenu == null);
		}

		// The hub's area n chosen with the keys and entered.
		public static void Area(int n)
		{
			Hub();
			int at = (int)typeof(AreaSelectScreen).GetField("selectedIndex", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			for (int i = (n - at + 7) % 7; i > 0; i--)
			{
				Key(-3);
			}
			Key(-5);
		}

		public static void Key(int code)
		{
			Screen.KeyPressed(code);
			Screen.KeyReleased(code);
			System.Threading.Thread.Sleep(150);
		}

		// The local player walks onto the thing, the scene marks it under him, fire opens its command slots.
		public static void Choose(IsoTile thing)
		{
			On(() =>
			{
				Actor.y.X = thing.X;
				Actor.y.Y = thing.Y;
				Actor.y.a();
			});
			Until(() => FarmScene.HoveredEntity == thing || (thing is App.Barn.Animal && FarmScene.HoveredEntity is App.Barn.Animal a && a.Record.Text == ((App.Barn.Animal)thing).Record.Text));
			Key(-5);
			Until(() => GameMenu.IsMenuOpen);
		}

		// Selects the open command slot with this label.
		public static void Slot(string label)
		{
			Until(() => GameMenu.IsMenuOpen && GameMenu.CommandSlots.Any(s => s.isActive && s.view != null && s.view.Label == label));
			On(() =>
			{
				vn.me.Ui.MenuCommand c = GameMenu.CommandSlots.First(s => s.isActive && s.view != null && s.view.Label == label).view;
				c.Dispatch(new object[] { c, null });
			});
		}

		// What the message box on top says.
		public static string Popup()
		{
			return On(() => GameScreen.ActivePopup is MessageBox m ? string.Join(" ", (string[])typeof(MessageBox).GetField("lines", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m)) : null);
		}

		public static long Money
		{
			get { return GameState.CurrentPlayer.Position; }
		}
	}
}
