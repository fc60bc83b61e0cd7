using System;
using System.Reflection;
using App.Login;
using vn.me.core;

namespace Tests
{
	// The game against the stand-in server started in this process, logged in as a user; keys, taps and what the game shows.
	public static class MarketSession
	{
		public static GameServer.Server Server;

		// Logs in as a user does on the login screen (logging out first through the game when someone is in).
		public static void LogIn(string user)
		{
			if (Server == null)
			{
				Server = new GameServer.Server();
				Server.Start(0, 0);
			}
			TestEmulator.Start(TestEmulator.GameJad);
			if (!(BaseCanvas.l is LoginScreen))
			{
				TestEmulator.On(() => App.Callbacks2.ClientNetwork.Logout());
			}
			TestEmulator.Until(() => BaseCanvas.l is LoginScreen, 20000);
			TestEmulator.On(() =>
			{
				App.Callbacks2.ClientNetwork.ServerHost = App.Callbacks2.ClientNetwork.ConfiguredHost = "127.0.0.1";
				App.Callbacks2.ClientNetwork.ServerPort = App.Callbacks2.ClientNetwork.ConfiguredPort = Server.GamePort;
				Net.Connection.ConnectionManager.ServerHost = "127.0.0.1";
				Net.Connection.ConnectionManager.ServerPort = Server.GamePort;
				LoginScreen.Login(user, "123456", false);
			});
			TestEmulator.Until(() => BaseCanvas.l is App.Buddy.Screens.AreaSelectScreen, 20000);
			System.Threading.Thread.Sleep(1000);
			// A notice left from the last session (the connection closed by the logout) is dismissed as a user does.
			for (int i = 0; i < 5 && App.Me.Screens.GameScreen.ActivePopup != null; i++)
			{
				Key(-5);
				System.Threading.Thread.Sleep(500);
			}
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

		// Waits until f gives something, and returns it.
		public static T Wait<T>(Func<T> f, int millis = 10000) where T : class
		{
			T result = null;
			try
			{
				TestEmulator.Until(() => (result = f()) != null, millis);
			}
			catch (Exception)
			{
				Shot("timeout");
				throw;
			}
			System.Threading.Thread.Sleep(700);
			return result;
		}

		public static App.Me.Screens.GameScreen Current
		{
			get { return (App.Me.Screens.GameScreen)BaseCanvas.l; }
		}

		// The contents of the list rows the current screen shows.
		public static System.Collections.Generic.List<T> Rows<T>()
		{
			var rows = new System.Collections.Generic.List<T>();
			TestEmulator.On(() => Collect(Current.MainContainer, rows));
			return rows;
		}

		private static void Collect<T>(App.Me.Screens.Widget w, System.Collections.Generic.List<T> rows)
		{
			if (w is App.Me.Screens.MessageItem item && item.content is T t)
			{
				rows.Add(t);
			}
			if (w is App.Me.Screens.Container c && c.Children != null)
			{
				foreach (App.Me.Screens.Widget child in c.Children)
				{
					if (child != null)
					{
						Collect(child, rows);
					}
				}
			}
		}

		// The texts of the message boxes shown (null while there is none).
		public static string Message()
		{
			return TestEmulator.On(() =>
			{
				string text = null;
				java.util.Vector popups = (java.util.Vector)typeof(App.Me.Screens.GameScreen).GetField("popups", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
				for (int i = 0; popups != null && i < popups.size(); i++)
				{
					if (popups.elementAt(i) is App.Me.Screens.MessageBox box)
					{
						text += string.Join(" ", (string[])typeof(App.Me.Screens.MessageBox).GetField("lines", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)) + " ";
					}
				}
				return text == null ? null : System.Text.RegularExpressions.Regex.Replace(text, "\\s+", " ");
			});
		}

		// Types text on the keypad of a phone with a keyboard (a key code is the character).
		public static void Type(string text)
		{
			foreach (char c in text)
			{
				Key(c);
			}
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
