/*
 * Drives the game's login screen, hub and farm menu with key codes and with direct edits of fields
 * and popups. Each account job is checked by the popup text shown, the screen reached, the test
 * server's World, and the SMS and platformRequest lines in GameSession.Log. Key -6 opens the login
 * options, -2 moves down a list and -5 confirms. The tests share the server, its accounts and the
 * game's record stores, so those that change them put them back: the server is restarted in a
 * finally, nick and pass are emptied and the Hotline record is deleted.
 */
using System;
using System.IO;
using System.Linq;
using App.Callbacks2;
using App.Client;
using App.Dialogs;
using App.Login;
using App.Game.Farm.Messages;
using App.Game.Views;
using App.Me.Screens;
using App.Screens;
using vn.me.core;
using Xunit;
using static Tests.GameSession;
using static Tests.TestEmulator;

namespace Tests
{
	// The account jobs of the login screen and the hub against the stand-in server.
	public class AccountTests
	{
		/// <summary>
		/// Counts the names NewName has made in this run; with accounts at 3 and the clock at
		/// second 7, the name is nguoimoi37.
		/// </summary>
		private static int accounts;

		// Login screen > options (left soft key), item n of the list, chosen with the arrow keys.
		private static void Option(int n)
		{
			// Any popup is cleared first, so none is showing when the keys go to the login screen.
			OnGame(() => GameScreen.ActivePopup = null);
			// Option(2) sends -6, -2, -2, -5: the list opens on its first item, moves down twice
			// and picks the third.
			GameSession.Key(-6);
			for (int i = 0; i < n; i++)
			{
				GameSession.Key(-2);
			}
			GameSession.Key(-5);
		}

		// Options > "Đăng ký" (unless the register form shows), the three fields filled, the register soft key: the server list shows.
		private static void Register(string user, string password, string confirm = null)
		{
			Open();
			LogOut();
			// mode is read from the screen's private field; at 0 the register form is not showing,
			// so option 0 switches to it, and any other value is left as it is.
			if (Private<byte>(BaseCanvas.CurrentScreen, "mode") == 0)
			{
				Option(0);
			}
			OnGame(() =>
			{
				GameScreen.ActivePopup = null;
				Field("userNameField").SetText(user);
				Field("passwordField").SetText(password);
				// A null confirm repeats the password, so the fields differ only when a caller
				// passes a different third argument.
				Field("confirmPasswordField").SetText(confirm ?? password);
			});
			// -5 sends the form; a caller that wants the account made presses -5 again on the
			// server list.
			GameSession.Key(-5);
		}

		private static string NewName()
		{
			return "nguoimoi" + (++accounts) + DateTime.Now.Second;
		}

		[Fact]
		public void RefreshedServerListIsTheOnePicked()
		{
			Open();
			// Account.jad is the game's jad with each "19180" replaced by the test server's HTTP
			// port, written beside the game's own jad, and the game restarts on it.
			string jad = Path.Combine(Path.GetDirectoryName(GameJad), "Account.jad");
			File.WriteAllText(jad, File.ReadAllText(GameJad).Replace("19180", Server.HttpPort.ToString()));
			Restart(jad);
			Fill("nongdan_an", "123456");
			Assert.Equal(19123, ((LabelEntry)ClientNetwork.ServerList.elementAt(0)).Count);
			// -6 asks for the list again: Until holds out for a single entry whose Count is the
			// test server's game port, in place of the entry with Count 19123 seen before.
			GameSession.Key(-6);
			Until(() => ClientNetwork.ServerList.size() == 1 && ((LabelEntry)ClientNetwork.ServerList.elementAt(0)).Count == Server.GamePort);
			Assert.Equal("May chu 1", ((LabelEntry)ClientNetwork.ServerList.elementAt(0)).Title);
			// The refreshed list must also be saved in the server_list record store.
			Assert.NotNull(OnGame(() => GameClient.ReadRecord("server_list")));
			Shot("server-list");
			// -5 goes on from the list with the filled name and password, ending in the hub as
			// nongdan_an.
			GameSession.Key(-5);
			Until(() => BaseCanvas.CurrentScreen is App.Buddy.Screens.AreaSelectScreen);
			Assert.Equal("nongdan_an", GameState.CurrentPlayer.Title);
		}

		[Fact]
		public void NewAccountSendsTheServersSmsAndIsActivated()
		{
			string name = NewName();
			Register(name, "matkhau");
			// This -5 picks on the server list Register ended on; the server then answers with the
			// activation popup, and the log must show the register SMS.
			GameSession.Key(-5);
			Until(() => Popup() == "Tài khoản " + name + " đã được kích hoạt. Xin đăng nhập.");
			Assert.Contains("SMS to sms://8085: GF DK " + name, GameSession.Log);
			Shot("registered");
			LogIn(name, "matkhau");
			// A new account lands on the ProfileDialog after login, the dialog
			// NewAccountCreatesItsCharacterAShortNameIsRefused fills in.
			Assert.IsType<ProfileDialog>(GameScreen.ActivePopup);
		}

		[Fact]
		public void TakenNameIsRefused()
		{
			// nongdan_an already exists in the server's world, as other tests log in with it, so
			// this register is refused.
			Register("nongdan_an", "matkhau");
			GameSession.Key(-5);
			Until(() => Popup() == "nongdan_an đã được người khác sử dụng. Xin chọn tên khác.");
			// A refused name must not have sent the register SMS.
			Assert.DoesNotContain("GF DK nongdan_an", GameSession.Log);
			Shot("taken");
		}

		[Fact]
		public void WrongPasswordShowsTheServersErrorTheRightOneReachesTheHub()
		{
			Open();
			LogOut();
			// With 654321 the server refuses and the login screen stays; 123456 reaches the hub as
			// player 12.
			Type("nongdan_binh", "654321");
			Until(() => Popup() == "Sai tên đăng nhập hoặc mật khẩu.");
			Assert.IsType<LoginScreen>(BaseCanvas.CurrentScreen);
			Shot("wrong-password");
			Type("nongdan_binh", "123456");
			Until(() => BaseCanvas.CurrentScreen is App.Buddy.Screens.AreaSelectScreen);
			Assert.Equal(12, GameState.CurrentPlayer.Id);
			Shot("hub");
		}

		[Fact]
		public void RememberMeKeepsNickAndPasswordAcrossARestartClearingDataKeepsOnlyThem()
		{
			Open();
			LogOut();
			// The third argument true ticks remember me, which the restart must show through the
			// filled fields and optionToggle.
			Type("bahoteo", "123456", true);
			Until(() => BaseCanvas.CurrentScreen is App.Buddy.Screens.AreaSelectScreen);
			Restart(GameJad);
			Assert.Equal("bahoteo", OnGame(() => Field("userNameField").GetText()));
			Assert.Equal("123456", OnGame(() => Field("passwordField").GetText()));
			Assert.True(Private<BoardCell>(BaseCanvas.CurrentScreen, "optionToggle").toggled);
			OnGame(() => GameClient.SaveRecord("Hotline", new byte[] { 49 })); // a store the game keeps: the hotline it dialled
			// Option(2) opens a further list: two more downs and fire pick its third entry,
			// clearing data; HotlineDialsTheNumber goes one entry further.
			Option(2);
			GameSession.Key(-2);
			GameSession.Key(-2);
			GameSession.Key(-5);
			Until(() => Popup() == "Bạn muốn xoá dữ liệu?");
			Shot("clear-data");
			GameSession.Key(-5);
			Until(() => Popup() == "Xóa bộ nhớ tạm thành công.");
			// Clearing must leave exactly the nick and pass stores; sorting makes the order
			// listRecordStores gives irrelevant.
			Assert.Equal(new[] { "nick", "pass" }, OnGame(() => game.platform.DriverManager.recordManager.listRecordStores()).OrderBy(s => s));
			OnGame(() =>
			{
				// Both stores are emptied so that a later restart does not fill the form with
				// bahoteo.
				GameClient.SaveStringRecord("nick", "");
				GameClient.SaveStringRecord("pass", "");
			});
		}

		[Fact]
		public void ForgotPasswordSendsTheSms()
		{
			Open();
			LogOut();
			Option(1);
			// Option(1) shows a SelectionPanel whose input takes the name; -5 confirms it, and -6
			// must then lead to the GF MK SMS for that name.
			OnGame(() => ((SelectionPanel)GameScreen.ActivePopup).Input.SetText("nongdan_an"));
			GameSession.Key(-5);
			Shot("forgot");
			GameSession.Key(-6);
			Until(() => GameSession.Log.Contains("SMS to sms://8085: GF MK nongdan_an"));
		}

		// The client has no length check of its own: the stand-in's refusal is shown and the dialog comes back.
		[Fact]
		public void NewAccountCreatesItsCharacterAShortNameIsRefused()
		{
			string name = NewName();
			Open();
			// The account is made in the server's world, under World.Lock, and marked activated,
			// so the login needs neither the register form nor the SMS.
			lock (Server.World.Lock)
			{
				Server.World.Create(name, "matkhau").Activated = true;
			}
			LogIn(name, "matkhau");
			Until(() => GameScreen.ActivePopup is ProfileDialog);
			Shot("profile");
			// hoa has 3 letters, under the 6 the server asks for; "np" plus a NewName name has 12
			// or more and passes.
			CharacterName("hoa");
			Until(() => Popup() == "Tên nhân vật phải có ít nhất 6 ký tự.");
			Shot("short-name");
			GameSession.Key(-5);
			Until(() => GameScreen.ActivePopup is ProfileDialog);
			CharacterName("np" + name);
			// Until holds out for the dialog to close and the server to store the character name
			// under the account.
			Until(() => GameScreen.ActivePopup == null && Server.World.Find(name).CharacterName == "np" + name);
		}

		// The gender chosen (fire on the first), the name typed, OK.
		private static void CharacterName(string text)
		{
			GameSession.Key(-5);
			OnGame(() => ((SelectionPanel)GameScreen.ActivePopup).Input.SetText(text));
			GameSession.Key(-5);
		}

		[Fact]
		public void HotlineDialsTheNumber()
		{
			Open();
			LogOut();
			Option(2);
			GameSession.Key(-2);
			GameSession.Key(-2);
			GameSession.Key(-2);
			GameSession.Key(-5);
			// One entry further than the clear-data entry of Option(2) dials the hotline, seen as
			// a platformRequest line in the log.
			Until(() => GameSession.Log.Contains("platformRequest: tel:19000000"));
			OnGame(() =>
			{
				// The popup and the Hotline record the dial stored are removed, so the next test
				// starts without them.
				GameScreen.ActivePopup = null;
				GameClient.DeleteRecord("Hotline");
			});
		}

		[Fact]
		public void LogOutFromTheHubReturnsToTheLoginScreen()
		{
			LogIn("nongdan_an");
			// -7 asks to leave the hub; -5 on the confirmation must drop the connection and the
			// current player.
			GameSession.Key(-7);
			Until(() => Popup() == "Bạn muốn thoát?");
			Shot("logout");
			GameSession.Key(-5);
			Until(() => BaseCanvas.CurrentScreen is LoginScreen);
			Assert.False(ClientNetwork.IsConnectedToServer());
			Assert.Null(GameState.CurrentPlayer);
		}

		// Lost on the login screen (the socket stays open after a refused login) and in the hub: both end on the login screen.
		[Fact]
		public void LostConnectionShowsMatKetNoi()
		{
			Open();
			LogOut();
			Type("nongdan_an", "654321");
			Until(() => Popup() == "Sai tên đăng nhập hoặc mật khẩu.");
			try
			{
				Server.Stop();
				Until(() => Popup() == "Mất kết nối");
				// The server starts again for a login to the hub, then stops once more to lose the
				// connection from there.
				Server.Start(0, 0);
				LogIn("nongdan_an");
				Server.Stop();
				Until(() => Popup() == "Mất kết nối" && BaseCanvas.CurrentScreen is LoginScreen);
				Shot("lost");
			}
			finally
			{
				// Stop then Start, whether the try left the server stopped or running, so later
				// tests find it started even after a failed assertion.
				Server.Stop();
				Server.Start(0, 0);
			}
		}

		[Fact]
		public void UnreachableServerShowsTheClientsMessage()
		{
			Open();
			LogOut();
			// Port 0 lets the system pick a free port; the listener is stopped at once, so nothing
			// accepts there and the game's connect is refused.
			var closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			closed.Start();
			int port = ((System.Net.IPEndPoint)closed.LocalEndpoint).Port;
			closed.Stop();
			OnGame(() => ClientNetwork.ServerPort = port);
			Type("nongdan_an", "123456");
			Until(() => Popup() == GameClient.LookupText(82));
			Shot("unreachable");
			Assert.IsType<LoginScreen>(BaseCanvas.CurrentScreen);
		}

		// Checks the login and register forms make before asking the server.
		[Fact]
		public void FormsRefuseMissingNameOrPasswordAndUnequalPasswords()
		{
			Open();
			LogOut();
			OnGame(() => GameScreen.ActivePopup = null);
			OnGame(() => Field("userNameField").SetText(""));
			GameSession.Key(-5);
			Until(() => Popup() == GameClient.LookupText(393));
			OnGame(() =>
			{
				GameScreen.ActivePopup = null;
				Field("userNameField").SetText("nongdan_an");
				Field("passwordField").SetText("");
			});
			GameSession.Key(-5);
			Until(() => Popup() == GameClient.LookupText(394));
			Register("nguoila", "matkhau", "matkhac");
			Until(() => Popup() == GameClient.LookupText(322));
			Shot("mismatch");
			// No connection was opened, so all three refusals came from the client's own checks.
			Assert.False(ClientNetwork.IsConnectedToServer());
		}

		// Farm > Menu > options > change password: the old one, the new one twice; the server's answer shows and the new one logs in.
		[Fact]
		public void ChangePasswordFromTheFarmMenu()
		{
			LogIn("nongdan_binh", fresh: true);
			Area(1);
			Until(() => Title == "FARM_SCREEN");
			// Menu entries are picked by the game's own texts 310 and then 62, not by position.
			Pick(GameMessageHub.GetText(310));
			Pick(GameMessageHub.GetText(62));
			Until(() => GameScreen.ActivePopup is SelectionPanel);
			Shot("password");
			OnGame(() =>
			{
				SelectionPanel panel = (SelectionPanel)GameScreen.ActivePopup;
				// Options 0 to 2 take the old password, nongdan_binh's 123456, and the new one
				// twice.
				panel.Options[0].SetText("123456");
				panel.Options[1].SetText("matkhau2");
				panel.Options[2].SetText("matkhau2");
			});
			GameSession.Key(-5);
			Until(() => Popup() == "Đổi mật khẩu thành công.");
			Shot("password-changed");
			// After logging out, the new password must reach the hub.
			LogOut();
			Type("nongdan_binh", "matkhau2");
			Until(() => BaseCanvas.CurrentScreen is App.Buddy.Screens.AreaSelectScreen);
		}

		// Farm > Menu > mailbox, its last row: the text typed goes to the server.
		[Fact]
		public void FeedbackFromTheMailboxReachesTheServer()
		{
			LogIn("nongdan_an", fresh: true);
			Area(1);
			Until(() => Title == "FARM_SCREEN");
			Pick(GameMessageHub.GetText(277));
			Until(() => Title == "MESSAGE_SCREEN");
			// Six downs from the first row reach the last row.
			for (int i = 0; i < 6; i++)
			{
				GameSession.Key(-2);
			}
			GameSession.Key(-5);
			Until(() => GameScreen.ActivePopup is SelectionPanel);
			Shot("feedback");
			OnGame(() => ((SelectionPanel)GameScreen.ActivePopup).Input.SetText("rau mọc chậm quá"));
			GameSession.Key(-5);
			Until(() => Server.World.Find("nongdan_an").Feedback.Contains("rau mọc chậm quá"));
			Shot("feedback-sent");
		}
	}
}
