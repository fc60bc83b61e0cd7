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
using emulator;
using emulator.ui.swt;
using Net.Connection;
using vn.me.core;

namespace Tests
{
	// The game (GoFarm.jad) against the stand-in server started once in this process, worked as a user does:
	// the login screen's fields and soft keys, the device's keys, what the screen shows.
	public static class GameSession
	{
		public static GameServer.Server Server;

		// The stand-in running; the game running and pointed at it (as the .jad's GoFarm-Server-Host/Port do), with no saved
		// server list (the login screen's list is the one entry the game builds from those settings).
		public static void Open()
		{
			// The server is made once; LogIn(fresh) stops it and sets it to null, so the next Open
			// makes a new one.
			if (Server == null)
			{
				Server = new GameServer.Server();
				Server.Start(0, 0);
			}
			TestEmulator.Start(TestEmulator.GameJad);
			TestEmulator.Until(() => Title != null, 20000);
			TestEmulator.OnGame(() =>
			{
				// Each host and port setting the game connects by is pointed at the local server.
				ClientNetwork.ServerHost = ClientNetwork.ConfiguredHost = ConnectionManager.ServerHost = "127.0.0.1";
				ClientNetwork.ServerPort = ClientNetwork.ConfiguredPort = ConnectionManager.ServerPort = Server.GamePort;
				App.Client.GameClient.DeleteRecord("server_list");
			});
		}

		// The program ended (Midlet > Exit) and started again with this .jad, up to its login screen. The game's statics outlive
		// the restart in this process: its socket is closed first, as the end of the program's process closes it.
		public static void Restart(string jad)
		{
			// Kept so that the old login screen is not taken for the new one.
			object old = BaseCanvas.CurrentScreen;
			TestEmulator.OnGame(() => ClientNetwork.Disconnect());
			TestEmulator.Exit();
			TestEmulator.Start(jad);
			TestEmulator.Until(() => BaseCanvas.CurrentScreen is LoginScreen && BaseCanvas.CurrentScreen != old, 20000);
		}

		// Logged in as user (in the hub unless the account has no character yet); does nothing if already so.
		// Fresh: logged out first and logged in to a new stand-in, whose seeded accounts are as they start.
		public static void LogIn(string user = "nongdan_an", string password = "123456", bool remember = false, bool fresh = false)
		{
			Open();
			if (fresh)
			{
				// The game is disconnected before the server stops, and the new server starts with
				// its seeded accounts as they start.
				LogOut();
				TestEmulator.OnGame(() => ClientNetwork.Disconnect());
				Server.Stop();
				Server = null;
				Open();
			}
			else if (BaseCanvas.CurrentScreen is LoginScreen == false && GameState.CurrentPlayer != null && GameState.CurrentPlayer.Title == user && ClientNetwork.IsConnectedToServer())
			{
				return;
			}
			LogOut();
			Type(user, password, remember);
			TestEmulator.Until(() => BaseCanvas.CurrentScreen is AreaSelectScreen, 20000);
			System.Threading.Thread.Sleep(500);
			// After 500 ms, a notice left from the old session is put away.
			PutAwayNotice();
		}

		// A notice left from the last session (its connection closed) is put away, as a user closes it.
		private static void PutAwayNotice()
		{
			TestEmulator.OnGame(() =>
			{
				if (GameScreen.ActivePopup is MessageBox)
				{
					((GameScreen)BaseCanvas.CurrentScreen).ClearPopups();
				}
			});
		}

		// On the login screen: fills name and password, sets "remember me", presses the login soft key and picks the server.
		public static void Type(string user, string password, bool remember = false)
		{
			Fill(user, password, remember);
			Key(-5);
		}

		// On the login screen: fills name and password, sets "remember me" and presses the login soft key: the server list shows.
		public static void Fill(string user, string password, bool remember = false)
		{
			// Any popup goes first, so the keys reach the login screen.
			TestEmulator.OnGame(() => GameScreen.ActivePopup = null);
			// A login screen whose mode is not 0 is first brought back with the left soft key and
			// fire.
			if (Private<byte>(BaseCanvas.CurrentScreen, "mode") != 0)
			{
				Key(-6);
				Key(-5);
			}
			TestEmulator.OnGame(() =>
			{
				Field("userNameField").SetText(user);
				Field("passwordField").SetText(password);
				// Fields and toggle are set on the game thread rather than typed.
				Private<BoardCell>(BaseCanvas.CurrentScreen, "optionToggle").toggled = remember;
			});
			Key(-5);
			// Waits for the screen's own server dialog, not just any popup.
			TestEmulator.Until(() => GameScreen.ActivePopup != null && GameScreen.ActivePopup == Private<AlertBox>(BaseCanvas.CurrentScreen, "serverDialog"));
		}

		// Back on the login screen, as the hub's "Thoát" does from any screen (or after the connection is gone).
		public static void LogOut()
		{
			if (BaseCanvas.CurrentScreen is LoginScreen)
			{
				// A socket left logged in by an earlier start of the program in this process is not the login screen's.
				TestEmulator.OnGame(() =>
				{
					// Only a client whose listener is not the login screen's is disconnected.
					if (ClientNetwork.ActiveClient != null && ClientNetwork.ActiveClient.wk != LoginListener.GetInstance())
					{
						ClientNetwork.Disconnect();
					}
				});
				return;
			}
			TestEmulator.OnGame(() =>
			{
				GameScreen.ActivePopup = null;
				ConnectionManager.Shutdown();
				// Still connected after Shutdown: the selection is cleared and the game is left to
				// show the login screen, which the wait below covers.
				if (ClientNetwork.IsConnectedToServer())
				{
					MenuHandler.ClearSelection();
					return;
				}
				ClientNetwork.Disconnect();
				new LoginScreen().Navigate(0);
			});
			TestEmulator.Until(() => BaseCanvas.CurrentScreen is LoginScreen);
		}

		public static TextField Field(string name)
		{
			return Private<TextField>(BaseCanvas.CurrentScreen, name);
		}

		// Moves the stand-in's clock forward (crops grow, water dries up) without waiting.
		public static void AdvanceClock(TimeSpan by)
		{
			// Under the world's lock; each later reading of the server's clock is this much ahead.
			lock (Server.World.Lock) Server.World.ClockOffsetMs += (long)by.TotalMilliseconds;
		}

		public static T Private<T>(object o, string name)
		{
			// The field must be declared on the object's own class; this lookup does not return
			// private fields of base classes.
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		public static string Title
		{
			get { return BaseCanvas.CurrentScreen == null ? null : ((GameScreen)(object)BaseCanvas.CurrentScreen).Title; }
		}

		// A key pressed and released on the device.
		public static void Key(int code)
		{
			TestEmulator.Screen.KeyPressed(code);
			// 60 ms held between press and release.
			System.Threading.Thread.Sleep(60);
			TestEmulator.Screen.KeyReleased(code);
			GameDriver.Settle();
		}

		// Presses a key until the game shows what is awaited (a key pressed while a screen slides in is lost).
		public static void Press(int key, Func<bool> shown)
		{
			// Up to five presses with up to 3 s after each (15 s in all), and none if it already
			// shows; the assert fails the test otherwise.
			for (int i = 0; i < 5 && !shown(); i++)
			{
				Key(key);
				DateTime end = DateTime.UtcNow.AddSeconds(3);
				while (!shown() && DateTime.UtcNow < end)
				{
					System.Threading.Thread.Sleep(100);
				}
			}
			Xunit.Assert.True(shown());
		}

		// A tap on the device's screen.
		public static void Tap(int x, int y)
		{
			Emulator.getEventQueue().sendPointerEvent(0, x, y);
			System.Threading.Thread.Sleep(60);
			Emulator.getEventQueue().sendPointerEvent(1, x, y);
			GameDriver.Settle();
		}

		// What the message box (or text dialog) on top says.
		public static string Popup()
		{
			return TestEmulator.OnGame(() =>
			{
				// Null when nothing is on top or the popup has no lines field.
				FieldInfo lines = GameScreen.ActivePopup?.GetType().GetField("lines", BindingFlags.NonPublic | BindingFlags.Instance);
				return lines == null ? null : string.Join(" ", (string[])lines.GetValue(GameScreen.ActivePopup));
			});
		}

		public static long Money
		{
			get { return GameState.CurrentPlayer.Position; }
		}

		// The emulator's log window text (SMS sent, platform requests).
		public static string Log
		{
			get { return TestEmulator.On(() => LogConsole.GetLogText((LogConsole)Emulator.getEmulator().getLogStream()).getText()); }
		}

		// Back in the hub from a scene, as leaving it does (9/3 leave, the hub shown).
		public static void Hub()
		{
			if (BaseCanvas.CurrentScreen is AreaSelectScreen)
			{
				return;
			}
			TestEmulator.OnGame(() =>
			{
				if (GameMenu.IsMenuOpen)
				{
					GameMenu.SetMenuOpen(false);
				}
				// The leave message goes out before the hub is shown.
				App.Client.GameClient.SendTradeRequest(GameState.SelectedId, GameState.CurrentPlayer.Id);
				GameScreen.ActivePopup = null;
				new AreaSelectScreen().Navigate(0);
			});
			// The hub must also show no options menu.
			TestEmulator.Until(() => BaseCanvas.CurrentScreen is AreaSelectScreen && Current.OptionsMenu == null);
		}

		// Area n of the hub chosen with the arrow keys and entered (0 home, 1 farm, 2 barn, 3 villages, 4 riverside, 5 rankings, 6 top-up).
		public static void Area(int n)
		{
			Hub();
			FieldInfo selected = typeof(AreaSelectScreen).GetField("selectedIndex", BindingFlags.NonPublic | BindingFlags.Static);
			// Up to 20 Downs; a notice that arrives meanwhile is put away before each key.
			for (int i = 0; (int)selected.GetValue(null) != n; i++)
			{
				Xunit.Assert.True(i < 20, "area " + n + " is not selected");
				PutAwayNotice();
				Key(-2);
			}
			// The figure is noted before fire, so Entered can tell the new scene's figure from it.
			figureLeft = Actor.y;
			Key(-5);
		}

		// The player's figure in the scene left last, which the next scene entered (Area) replaces with its own.
		private static Actor figureLeft;

		// Waits for the scene entered from the hub (Area): loaded, with the player's figure made for it, not the one an earlier
		// scene left (the game keeps the scene's number and the figure between scenes and logins).
		public static void Entered(int scene)
		{
			TestEmulator.Until(() => TestEmulator.OnGame(() => FarmScene.SceneId == scene && Actor.y != null && Actor.y != figureLeft));
		}

		// Menu > "Bạn bè tôi" in a scene (from the hub: the riverside): the mailbox's menu of gifts, friend requests, notices and friends.
		public static void FriendsMenu()
		{
			if (BaseCanvas.CurrentScreen is AreaSelectScreen)
			{
				Area(4);
				// The riverside's map screen, once no popup is on top.
				Wait(() => GameScreen.ActivePopup == null ? BaseCanvas.CurrentScreen as App.Callbacks.MapScreen : null);
			}
			Pick(App.Game.Farm.Messages.GameMessageHub.GetText(23));
			Wait(() => BaseCanvas.CurrentScreen as App.Contacts.Items.MessageScreen);
		}

		// The friend list as a user opens it in a scene (whence "Thăm bạn" visits homes): the friends row of FriendsMenu.
		public static BuddyScreen Friends()
		{
			FriendsMenu();
			// Three Downs reach the fourth row, the friends.
			for (int i = 0; i < 3; i++)
			{
				Key(-2);
			}
			Key(-5);
			return (BuddyScreen)Wait(() => GameScreen.ActivePopup == null ? BaseCanvas.CurrentScreen as BuddyScreen : null);
		}

		public static GameScreen Current
		{
			get { return (GameScreen)BaseCanvas.CurrentScreen; }
		}

		// The local player walks onto the thing (again while an animal wanders off), the scene marks it under him, fire opens its command slots.
		// A server's update puts a new copy of an animal (same name) or a board or good (same id, as the scene's SyncEntities keeps it) in the scene.
		public static void Choose(IsoTile thing, int tries = 3)
		{
			IsoTile now = thing;
			TestEmulator.Until(() =>
			{
				TestEmulator.OnGame(() =>
				{
					// The copy now in the scene is looked up on each try; the one passed in is
					// kept if none is found.
					now = thing is App.Barn.Animal animal ? FarmScene.FindActorByName(animal.Record.Text) ?? thing
						: thing is App.Game.Views.ShopItem item ? All(FarmScene.Entities).OfType<App.Game.Views.ShopItem>().FirstOrDefault(e => e.ShopId == item.ShopId) ?? thing : thing;
					Actor.y.X = now.X;
					Actor.y.Y = now.Y;
					Actor.y.a();
				});
				GameDriver.Settle();
				// Repeated until the scene marks that copy as hovered.
				return FarmScene.HoveredEntity == now;
			});
			Key(-5);
			TestEmulator.Until(() => GameMenu.IsMenuOpen);
			// An animal that walked off before the fire key leaves its neighbour's slots open (the game holds the one it opened for): closed, and chosen again.
			if (thing is App.Barn.Animal wanted && FarmScene.HeroActor?.Record.Text != wanted.Record.Text)
			{
				// With tries 3 by default, at most three attempts are made before the test fails.
				Xunit.Assert.True(tries > 1, wanted.Record.Text + " walked off each time");
				Key(-7);
				TestEmulator.Until(() => !GameMenu.IsMenuOpen);
				Choose(thing, tries - 1);
			}
		}

		// Fire where the player stands on nothing: once a frame has offered the profile menu, with no message on top.
		public static void OpenProfileMenu()
		{
			TestEmulator.Until(() => Current.MiddleCommand == GameMenu.ProfileMenuCommand && GameScreen.ActivePopup == null);
			Key(-5);
		}

		// Selects the open command slot with this label.
		public static void Slot(string label)
		{
			TestEmulator.Until(() => GameMenu.IsMenuOpen && GameMenu.CommandSlots.Any(s => s.isActive && s.view != null && s.view.Label == label));
			TestEmulator.OnGame(() =>
			{
				// Dispatched on the game thread with the command and a null second argument.
				vn.me.Ui.MenuCommand c = GameMenu.CommandSlots.First(s => s.isActive && s.view != null && s.view.Label == label).view;
				c.Dispatch(new object[] { c, null });
			});
		}

		// Waits until f gives something, and returns it.
		public static T Wait<T>(Func<T> f, int millis = 20000) where T : class
		{
			T result = null;
			TestEmulator.Until(() => (result = f()) != null, millis);
			// 700 ms more once found, before the result is used.
			System.Threading.Thread.Sleep(700);
			return result;
		}

		// The contents of the list rows the current screen shows.
		public static System.Collections.Generic.List<T> Rows<T>()
		{
			var rows = new System.Collections.Generic.List<T>();
			TestEmulator.OnGame(() => Collect(Current.MainContainer, rows));
			return rows;
		}

		private static void Collect<T>(Widget w, System.Collections.Generic.List<T> rows)
		{
			// Only message items whose content is a T; null children are skipped.
			if (w is App.Me.Screens.MessageItem item && item.content is T t)
			{
				rows.Add(t);
			}
			if (w is Container c && c.Children != null)
			{
				foreach (Widget child in c.Children)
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
			return TestEmulator.OnGame(() =>
			{
				string text = null;
				java.util.Vector popups = (java.util.Vector)typeof(GameScreen).GetField("popups", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
				for (int i = 0; popups != null && i < popups.size(); i++)
				{
					if (popups.elementAt(i) is MessageBox box)
					{
						// text starts as null, and C# concatenation treats null as empty, so the
						// first box begins the text.
						text += string.Join(" ", (string[])typeof(MessageBox).GetField("lines", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)) + " ";
					}
				}
				// Runs of whitespace become one space; a single trailing space remains.
				return text == null ? null : System.Text.RegularExpressions.Regex.Replace(text, "\\s+", " ");
			});
		}

		// Whether the screen shows text in the 60 x 18 box whose top is this many pixels above the actor's feet (78: his name);
		// a box not wholly on the screen shows none.
		public static bool TextAbove(Actor a, int above)
		{
			int[] rgb = new int[60 * 18];
			bool onScreen = TestEmulator.OnGame(() =>
			{
				// The box spans 30 pixels either side of a.L, with its top above pixels over a.M,
				// shifted by the camera.
				int x = a.L - 30 + FarmScene.CameraX, y = a.M - above + FarmScene.CameraY;
				if (x < 0 || y < 0 || x + 60 > BaseCanvas.ScreenWidth || y + 18 > BaseCanvas.ScreenHeight)
				{
					return false;
				}
				emulator.graphics2D.IImage img = TestEmulator.Screen.getScreenImg();
				// Rows 60 pixels wide, laid out one after another.
				lock (img) img.getRGB(rgb, 0, 60, x, y, 60, 18);
				return true;
			});
			// More than five pixels with every channel under 0x60 counts as text.
			return onScreen && rgb.Count(p => (p & 0xFF) < 0x60 && ((p >> 8) & 0xFF) < 0x60 && ((p >> 16) & 0xFF) < 0x60) > 5;
		}

		// Types text on the keypad of a phone with a keyboard (a key code is the character).
		public static void TypeKeys(string text)
		{
			foreach (char c in text)
			{
				// The char goes through as its code, so '3' is sent as 51.
				Key(c);
			}
		}

		// The screen's options menu (left soft key) opened unless it is, and the item with this label picked with the arrow keys.
		public static void Pick(string label)
		{
			FieldInfo items = typeof(ListMenu).GetField("items", BindingFlags.NonPublic | BindingFlags.Instance);
			FieldInfo selected = typeof(ListMenu).GetField("selectedIndex", BindingFlags.NonPublic | BindingFlags.Instance);
			Press(-6, () => Current.OptionsMenu != null && items.GetValue(Current.OptionsMenu) != null);
			// Down until the selected item's label matches, up to 20 steps.
			for (int i = 0; ((vn.me.Ui.MenuCommand)((java.util.Vector)items.GetValue(Current.OptionsMenu)).elementAt((int)selected.GetValue(Current.OptionsMenu))).Label != label; i++)
			{
				Xunit.Assert.True(i < 20, label + " is not in the menu");
				Key(-2);
			}
			Key(-5);
		}

		// A Vector's elements, for LINQ.
		public static object[] All(java.util.Vector v)
		{
			object[] a = new object[v.size()];
			v.copyInto(a);
			return a;
		}

		// Saves the X screen to $GAME_SHOTS/name.png (for looking at while writing tests).
		public static void Shot(string name)
		{
			string dir = Environment.GetEnvironmentVariable("GAME_SHOTS");
			if (dir != null)
			{
				// Only when GAME_SHOTS is set: 300 ms pass, then import captures the root window.
				System.Threading.Thread.Sleep(300);
				System.Diagnostics.Process.Start("import", "-window root " + System.IO.Path.Combine(dir, name + ".png")).WaitForExit();
			}
		}
	}
}
