using System;
using System.IO;
using System.Reflection;
using App.Login;
using vn.me.core;

namespace Tests
{
	// The game against the stand-in server started in this process: a .jad beside the game's that names its ports,
	// and a login as a user does it (fill the two fields, "Đăng nhập", confirm the server).
	public static class MarketSession
	{
		public static GameServer.Server Server;

		public static void LogIn(string user)
		{
			if (Server == null)
			{
				Server = new GameServer.Server();
				Server.Start(0, 0);
				Server.Log = Console.Out;
			}
			string dir = Path.GetDirectoryName(TestEmulator.GameJad);
			string jad = Path.Combine(dir, "Market.jad");
			File.WriteAllText(jad, File.ReadAllText(TestEmulator.GameJad).Replace("19123", Server.GamePort.ToString()).Replace("19180", Server.HttpPort.ToString()));
			if (TestEmulator.Running)
			{
				TestEmulator.Exit();
			}
			TestEmulator.Start(jad);
			TestEmulator.Until(() => BaseCanvas.l is LoginScreen, 20000);
			TestEmulator.On(() =>
			{
				Field("userNameField").SetText(user);
				Field("passwordField").SetText("123456");
			});
			Key(-5);
			System.Threading.Thread.Sleep(2500);
			Key(-5);
			TestEmulator.Until(() => BaseCanvas.l is App.Buddy.Screens.AreaSelectScreen, 20000);
		}

		private static App.Me.Screens.TextField Field(string name)
		{
			return (App.Me.Screens.TextField)typeof(LoginScreen).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(BaseCanvas.l);
		}

		// A key pressed and released on the device, as the keypad sends it.
		public static void Key(int code)
		{
			TestEmulator.Screen.KeyPressed(code);
			System.Threading.Thread.Sleep(60);
			TestEmulator.Screen.KeyReleased(code);
			System.Threading.Thread.Sleep(200);
		}

		// Goes to area n of the hub with the arrow keys and picks it (0 home, 1 farm, 2 barn, 3 villages, 4 riverside, 5 rankings, 6 top-up).
		public static void Area(int n)
		{
			FieldInfo selected = typeof(App.Buddy.Screens.AreaSelectScreen).GetField("selectedIndex", BindingFlags.NonPublic | BindingFlags.Static);
			while ((int)selected.GetValue(null) != n)
			{
				Key(-2);
			}
			Key(-5);
		}

		// A tap on the device's screen.
		public static void Tap(int x, int y)
		{
			emulator.Emulator.getEventQueue().sendPointerEvent(0, x, y);
			System.Threading.Thread.Sleep(60);
			emulator.Emulator.getEventQueue().sendPointerEvent(1, x, y);
			System.Threading.Thread.Sleep(200);
		}

		// Saves what the screen shows (for looking at while writing tests).
		public static void Shot(string name)
		{
			TestEmulator.On(() => TestEmulator.Screen.getScreenImg().getBitmap().Save("/tmp/mk_" + name + ".png"));
		}
	}
}
