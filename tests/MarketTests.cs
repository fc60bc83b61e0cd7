/*
 * Plays the game client through its other areas. Each test logs in fresh as nongdan_an, reaches a
 * screen with Area, Entered or Server.Show, and steers it with key presses, menu slot picks and
 * polling waits on the client's screens, messages and actors. Results are checked in the client
 * (popups, messages, titles, money), in the server's world read under its lock, or in the messages
 * a second OtherPlayer client receives. EnterMarket, WalkOnto, WalkTo, Price, Option, Buy, Stake
 * and Spun are shared steps.
 */
using System.Linq;
using App.Buddy.Screens;
using App.Dialogs;
using App.Game.Views;
using App.Me.Screens;
using Xunit;
using static Tests.GameSession;

namespace Tests
{
	// Rankings, market, riverside rooms, fishing, archery, bet, arena, top-up and the server-driven dialogs,
	// played through the game against the stand-in server.
	public class MarketTests
	{
		[Fact]
		public void RankingsListTheBoardsAndShowOneWithItsValues()
		{
			LogIn("nongdan_an", fresh: true);
			// Area 5 opens a list dialog; its first row leads to the board whose status text is
			// "Cấp độ".
			Area(5);
			Wait(() => GameScreen.ActivePopup as ItemListDialog);
			Key(-5);
			Wait(() => Current.StatusText == "Cấp độ" ? Current : null);
			var rows = Rows<RemoteImage>();
			Assert.Contains(rows, r => r.Name.EndsWith("Nông dân An") && r.Title == "Cấp 5");
			// A row draws its second line 10 pixels above its bottom (GrainPanel): below its name, not over it.
			Container list = Private<Container>(Current, "list");
			// Height minus the second line's height, the margin and 10 must still leave the margin
			// plus the title line: for example height 40, margin 2 and lines of 12 give 40-12-2-10
			// = 16, which is at least 2+12 = 14.
			Assert.All(list.Children.OfType<App.Me.Screens.MessageItem>(), r => Assert.True(r.Height - r.WideBodyRenderer.GetHeight() - r.Margin - 10 >= r.Margin + r.TitleRenderer.GetHeight()));
		}

		[Fact]
		public void TopUpListsTheWaysAndRefusesAnUnpaidCodeAndCard()
		{
			LogIn("nongdan_an", fresh: true);
			Area(6);
			Wait(() => Current.Title == "MONEY" ? Current : null);
			// The MONEY screen lists four top-up rows.
			Assert.Equal(4, Rows<BuddyEntry>().Count);
			Key(-2);
			Key(-5);
			Wait(() => GameScreen.ActivePopup as SelectionPanel);
			// Code "1379" is typed and sent; the answer must say it is unpaid.
			TypeKeys("1379");
			Key(-5);
			TestEmulator.Until(() => Message() != null && Message().Contains("chưa được thanh toán"));
			Key(-5);
			// The scratch card: serial and PIN (text fields), sent with the fire key.
			TestEmulator.Until(() => GameScreen.ActivePopup == null);
			Key(-2);
			Key(-5);
			Wait(() => GameScreen.ActivePopup as SelectionPanel);
			// The serial goes in the first field; Key -2 moves to the PIN field.
			TypeKeys("1379013790");
			Key(-2);
			TypeKeys("913037");
			GameSession.Shot("card");
			Key(-5);
			TestEmulator.Until(() => Message() != null && Message().Contains("chưa được thanh toán"));
			GameSession.Shot("card-refused");
			Key(-5);
		}

		[Fact]
		public void MarketStallIsRentedNamedPricedAndSoldAndABuyWithoutMoneyIsRefused()
		{
			LogIn("nongdan_an", fresh: true);
			App.Callbacks.MenuItem stall = EnterMarket();
			// Each Press repeats -5 until its condition holds: the rent message, the stall's mode
			// 11, then the shop screen.
			Press(-5, () => Message() != null && Message().Contains("thuê sạp"));
			Press(-5, () => stall.Mode == 11);
			Press(-5, () => Current.Title == "SHOP_SCREEN");
			// Three prices are entered with Key -2 between them, the middle one 9999999; the last
			// item priced at 100 is the one Tèo buys below.
			Price("100");
			Key(-2);
			Price("9999999");
			Key(-2);
			Price("100");
			// Option 2 saves the prices, which the server confirms.
			Option(2);
			TestEmulator.Until(() => Message() != null && Message().Contains("Đã cập nhật giá bán"));
			Key(-5);
			// Option 3 names the stall "SapAn", the name Bình's visit checks.
			Option(3);
			Wait(() => GameScreen.ActivePopup as SelectionPanel);
			TypeKeys("SapAn");
			Key(-5);
			// Tèo buys the third piece while An is there: An's money in the title goes up by its price.
			long before = Money;
			using (OtherPlayer teo = new OtherPlayer(Server.GamePort, "bahoteo"))
			{
				// Tèo joins the place An is in, by its selected id.
				teo.Send108(9, 1, new GameServer.JavaWriter().Int(GameState.SelectedId));
				// The item key is read from the server's world under its lock; Tèo buys it by
				// sending 9/27 with 0 and that key, and An's money must rise by exactly 100.
				lock (Server.World.Lock)
				{
					teo.Send108(9, 27, new GameServer.JavaWriter().Int(0).Utf(Server.World.Find("nongdan_an").Items.Last(i => i.Price == 100).Key));
				}
				TestEmulator.Until(() => Money == before + 100);
			}

			// Bình reuses EnterMarket; the stall is already in mode 11 as An left it.
			LogIn("nongdan_binh");
			stall = EnterMarket();
			TestEmulator.Until(() => stall.Mode == 11);
			Press(-5, () => Current.Title == "SHOP_SCREEN");
			Assert.Equal("SapAn", ((App.Buddy.Screens.ShopScreen)Current).shopName);
			// The first buy succeeds.
			Buy("Bạn đã mua Dép tổ ong");
			Key(-5);
			// After tapping (100, 40), a second buy is refused for lack of money.
			Tap(100, 40);
			Buy("không đủ tiền");
			Key(-5);
		}

		// Village list > market; the player walks to the first stall.
		private static App.Callbacks.MenuItem EnterMarket()
		{
			Area(3);
			Wait(() => GameScreen.ActivePopup as ItemListDialog);
			Key(-2);
			Key(-5);
			// Waits until the area select screen is gone and the map's first portal exists, and
			// takes that portal as the stall.
			App.Callbacks.MenuItem stall = Wait(() => Current.Title != "AREA_SELECT_SCREEN" && App.Callbacks.MapScreen.portals[0] != null ? App.Callbacks.MapScreen.portals[0] : null);
			WalkOnto(stall);
			return stall;
		}

		// The local player walks onto the thing; the scene marks it under him (fire runs its command).
		private static void WalkOnto(App.Game.Sprites.IsoTile thing)
		{
			// Moves the local actor to the thing's X and Y on the game thread and calls a(); the
			// wait then needs the scene to report the thing as hovered, so the caller's next key
			// acts on it.
			TestEmulator.OnGame(() => { var me = App.Game.Sprites.Actor.y; me.X = thing.X; me.Y = thing.Y; me.a(); });
			TestEmulator.Until(() => App.Dispatch.FarmScene.HoveredEntity == thing);
		}

		private static void Price(string amount)
		{
			// Presses -5 until a selection panel opens, types the amount and sends it, then waits
			// for the panel to close so the next step starts from the shop screen.
			Press(-5, () => GameScreen.ActivePopup is SelectionPanel);
			TypeKeys(amount);
			Key(-5);
			TestEmulator.Until(() => GameScreen.ActivePopup == null);
		}

		// Item n of the shop's options menu.
		private static void Option(int n)
		{
			// Opens the options menu with -6 and steps down n times with -2, so Option(2) takes
			// the item two below the first.
			Press(-6, () => Current.OptionsMenu != null);
			for (int i = 0; i < n; i++)
			{
				Key(-2);
			}
			Key(-5);
		}

		// The focused row's info, "Mua", the cost, the confirmation, until the server's answer shows.
		private static void Buy(string answer)
		{
			// Repeats -5 until a message containing answer shows, which may be success or refusal
			// text.
			Press(-5, () => Message() != null && Message().Contains(answer));
		}

		[Fact]
		public void RiversideRoomListGoesToARoomAndJumpsToRoomN()
		{
			LogIn("nongdan_an", fresh: true);
			Area(4);
			// The public map opens in room -20001.
			Wait(() => Current.Title == "PUBLIC_MAP" && GameState.SelectedId == -20001 ? Current : null);
			// The map's "room list" option (MapScreen command 8).
			TestEmulator.OnGame(() => App.Client.GameClient.SendSelectRequest(-2));
			Wait(() => GameScreen.ActivePopup as App.Buddy.Screens.TradeScreen);
			Key(-2);
			Key(-5);
			// The second row leads to room -20002 and closes the popup.
			TestEmulator.Until(() => GameState.SelectedId == -20002 && GameScreen.ActivePopup == null);
			TestEmulator.OnGame(() => App.Client.GameClient.SendSelectRequest(-2));
			Wait(() => GameScreen.ActivePopup as App.Buddy.Screens.TradeScreen);
			// The options menu's first item asks for a room number: typing 3 jumps to room -20003.
			Press(-6, () => Current.OptionsMenu != null);
			Key(-5);
			Wait(() => GameScreen.ActivePopup as SelectionPanel);
			TypeKeys("3");
			Key(-5);
			TestEmulator.Until(() => GameState.SelectedId == -20003);
		}

		[Fact]
		public void ArcheryShootsAtAnotherPlayerAndShowsTheShotsResult()
		{
			LogIn("nongdan_an", fresh: true);
			Area(4);
			Entered(30);
			int room = GameState.SelectedId;
			using (OtherPlayer binh = new OtherPlayer(Server.GamePort, "nongdan_binh"))
			{
				binh.Send108(9, 1, new GameServer.JavaWriter().Int(room));
				App.Game.Sprites.Actor other = Wait(() => TestEmulator.OnGame(() => App.Dispatch.FarmScene.FindFarmEntityById(12)));
				// Bình walks right of where the village head stands (Actor.kr), and the player stands 70 px left of him, where the
				// bow aims first: no one else is at the player's spot, whose command the fire key takes.
				binh.Send108(9, 5, new GameServer.JavaWriter().Int(room).Int(12).Byte(1).Int(1).Short(500).Short(150));
				TestEmulator.Until(() => other.L == 500 && other.M == 150);
				// The local actor stands 70 left of Bình at his Y, with kz set to 1 before a().
				TestEmulator.OnGame(() => { var me = App.Game.Sprites.Actor.y; me.X = other.X - 70; me.Y = other.Y; me.kz = 1; me.a(); });
				OpenProfileMenu();
				string others = App.Game.Farm.Messages.GameMessageHub.GetText(310);
				// The menu text from message 310 is matched without its last two characters.
				Slot(others.Substring(0, others.Length - 2));
				Slot("Bắn cung");
				// The bow's target must be pending on Bình before the key shoots.
				TestEmulator.Until(() => App.Dispatch.FarmScene.PendingEntity == other);
				Key(-5);
				// Bình's client receives 9/33: two leading ints are skipped, and the string after
				// them is the shot's text.
				TestEmulator.Until(() => binh.Got(9, 33).Count > 0);
				GameServer.JavaReader shot = binh.Got(9, 33)[0];
				shot.Int();
				shot.Int();
				string text = shot.Utf();
				GameSession.Shot("archery");
				// The text must show either in the message box or in the local actor's D object's
				// private message field; ?? "" keeps a missing message from throwing.
				TestEmulator.Until(() => (Message() ?? "").Contains(text) || text == Private<string>(App.Game.Sprites.Actor.y.D, "message"));
			}
		}

		[Fact]
		public void FishingFromThePondsSignCastsUntilACatchAndListsIt()
		{
			LogIn("nongdan_an", fresh: true);
			Area(4);

			Entered(30);
			// Scans the scene's entities on the game thread for the first SpeechBubble2, taken as
			// the pond's sign.
			App.Callbacks.SpeechBubble2 sign = Wait(() => TestEmulator.OnGame(() => Enumerable.Range(0, App.Dispatch.FarmScene.Entities.size()).Select(App.Dispatch.FarmScene.Entities.elementAt).OfType<App.Callbacks.SpeechBubble2>().FirstOrDefault()));
			WalkOnto(sign);
			GameSession.Shot("pond-sign");
			Key(-5);
			// The sign leads to scene 32 with a selected id whose integer quotient by 10000 is -4,
			// for example -40001 / 10000 = -4, and no popup open.
			TestEmulator.Until(() => App.Dispatch.FarmScene.SceneId == 32 && GameState.SelectedId / 10000 == -4 && GameScreen.ActivePopup == null);
			GameSession.Shot("fishing-place");
			// The player is drawn where he stands, his name above him (saying nothing yet); the arrow keys move him, still in view.
			TestEmulator.Until(() => TextAbove(App.Game.Sprites.Actor.y, 78) && !TextAbove(App.Game.Sprites.Actor.y, 96));
			int left = TestEmulator.OnGame(() => App.Game.Sprites.Actor.y.L);
			// Presses -4 up to 20 times, checking after each press, until L has grown by at least
			// 8.
			for (int i = 0; i < 20 && TestEmulator.OnGame(() => App.Game.Sprites.Actor.y.L) < left + 8; i++)
			{
				Key(-4);
			}
			TestEmulator.Until(() => TestEmulator.OnGame(() => App.Game.Sprites.Actor.y.L) >= left + 8 && TextAbove(App.Game.Sprites.Actor.y, 78));
			Key(-5);
			string others = App.Game.Farm.Messages.GameMessageHub.GetText(310);
			Slot(others.Substring(0, others.Length - 2));
			Slot("Khác");
			Slot("Câu cá");
			// Casts at most six times, stopping early once the battle scene has pending messages.
			for (int i = 0; i < 6 && App.Battle.GameScene.pendingMessages.isEmpty(); i++)
			{
				// Waits up to 20000 ms for the "Thả câu" middle command; taking it hides the
				// command until the cast ends.
				TestEmulator.Until(() => Current.MiddleCommand != null && Current.MiddleCommand.Label == "Thả câu", 20000);
				Key(-5);
				TestEmulator.Until(() => Current.MiddleCommand == null);
				GameSession.Shot("fishing" + i);
				TestEmulator.Until(() => Current.MiddleCommand != null, 20000);
				// The cast's result (the catch, or the fish got away) is said by the player, above his name.
				TestEmulator.Until(() => TextAbove(App.Game.Sprites.Actor.y, 96));
				GameSession.Shot("fishing-result" + i);
			}
			// -6 opens the catch list.
			Key(-6);
			ItemListDialog list = Wait(() => GameScreen.ActivePopup as ItemListDialog);
			GameSession.Shot("fish-list");
			lock (Server.World.Lock)
			{
				// The server's barn must hold an item keyed 31 to 33.
				Assert.Contains(Server.World.Find("nongdan_an").Barn, b => b.Key >= 31 && b.Key <= 33);
			}
		}

		[Fact]
		public void TopUpByPremiumSmsSendsTheSmsAndIsRefusedUnpaid()
		{
			LogIn("nongdan_an", fresh: true);
			Area(6);
			Wait(() => Current.Title == "MONEY" ? Current : null);
			Key(-5);
			// The first prompt asks to send the top-up SMS; accepting it sends it.
			TestEmulator.Until(() => Message() != null && Message().Contains("Gửi tin nhắn nạp"));
			Key(-5);
			TestEmulator.Until(() => Message() != null && Message().Contains("chưa được thanh toán"), 15000);
			// The emulator's log console must hold the SMS text "GF NAP Nông dân An".
			string log = TestEmulator.On(() => emulator.ui.swt.LogConsole.GetLogText((emulator.ui.swt.LogConsole)emulator.Emulator.getEmulator().getLogStream()).getText());
			Assert.Contains("GF NAP Nông dân An", log);
		}

		[Fact]
		public void ServerNoticeAndAcceptPageAreShownAndTheAnswerIsSent()
		{
			LogIn("nongdan_an", fresh: true);
			// Server.Show pushes the named dialog to the account.
			Server.Show("nongdan_an", "notice");
			TestEmulator.Until(() => Message() != null && Message().Contains("bảo trì"));
			Key(-5);
			Server.Show("nongdan_an", "accept");
			TestEmulator.Until(() => Message() != null && Message().Contains("tham gia sự kiện"));
			Key(-5);
			// The accept page's answer comes back as a message naming page 7.
			TestEmulator.Until(() => Message() != null && Message().Contains("Bạn đã đồng ý (trang 7)"));
			Key(-5);
		}

		[Fact]
		public void ServerQuestionFormAndVoteAreAnsweredTickerShownEventsKept()
		{
			LogIn("nongdan_an", fresh: true);
			Server.Show("nongdan_an", "question");
			Wait(() => GameScreen.ActivePopup);
			TypeKeys("3");
			GameSession.Shot("question");
			Key(-5);
			// Answer 3 is wrong, by the server's reply.
			TestEmulator.Until(() => Message() != null && Message().Contains("Chưa đúng"));
			Key(-5);
			TestEmulator.Until(() => GameScreen.ActivePopup == null);
			Server.Show("nongdan_an", "form");
			Wait(() => GameScreen.ActivePopup);
			TypeKeys("3");
			Key(-2);
			TypeKeys("0913");
			GameSession.Shot("form");
			Key(-5);
			TestEmulator.Until(() => Message() != null && Message().Contains("Đã nhận thông tin"));
			Key(-5);
			TestEmulator.Until(() => GameScreen.ActivePopup == null);
			Server.Show("nongdan_an", "vote");
			Wait(() => GameScreen.ActivePopup as ItemListDialog);
			// Key -2 moves to the second choice, which the thanks confirms as choice 2.
			Key(-2);
			GameSession.Shot("vote");
			Key(-5);
			TestEmulator.Until(() => Message() != null && Message().Contains("Cảm ơn bạn đã bình chọn (lựa chọn 2)"));
			Key(-5);
			Server.Show("nongdan_an", "ticker");
			TestEmulator.Until(() => GameScreen.StatusLabel != null && GameScreen.StatusLabel.Text.Contains("Chúc mừng Nông dân An"));
			GameSession.Shot("ticker");
			// The event_list record is deleted first so the wait below sees the one the events
			// push writes; it is deleted again at the end so no later test starts with it.
			TestEmulator.OnGame(() => App.Client.GameClient.DeleteRecord("event_list"));
			Server.Show("nongdan_an", "events");
			TestEmulator.Until(() => TestEmulator.OnGame(() => App.Client.GameClient.ReadRecord("event_list")) != null);
			TestEmulator.Until(() => GameScreen.StatusLabel != null && GameScreen.StatusLabel.Text.Contains("Lễ hội thu hoạch"), 40000);
			TestEmulator.OnGame(() => App.Client.GameClient.DeleteRecord("event_list"));
		}

		[Fact]
		public void BarnMenuHidesThePlayerFromPublicChatAndShowsHimAgain()
		{
			LogIn("nongdan_an", fresh: true);
			Area(2);
			Entered(34);
			Pick("Đóng cửa chuồng");
			// The server's ChatOn flag goes off when the barn door is closed and on again when it
			// is opened.
			TestEmulator.Until(() => { lock (Server.World.Lock) return !Server.World.Find("nongdan_an").ChatOn; });
			GameSession.Shot("barn-hidden");
			Pick("Mở cửa chuồng");
			TestEmulator.Until(() => { lock (Server.World.Lock) return Server.World.Find("nongdan_an").ChatOn; });
		}

		[Fact]
		public void GuideOpensThePagedTextAndTurnsAPage()
		{
			LogIn("nongdan_an", fresh: true);
			Key(-6);
			// Waits for a popup that is not a MessageBox; its type name must be TextPanel.
			AlertBox first = Wait(() => GameScreen.ActivePopup is MessageBox ? null : GameScreen.ActivePopup);
			Assert.Equal("TextPanel", first.GetType().Name);
			Assert.Contains("Mua hạt giống", Popup());
			AlertBox second = null;
			// Presses -5 until another non-message popup replaces the first one: the next page.
			Press(-5, () => (second = GameScreen.ActivePopup) != first && second != null && !(second is MessageBox));
			Assert.Equal("TextPanel", second.GetType().Name);
			Assert.Contains("Tưới nước", Popup());
			Key(-7);
		}

		[Fact]
		public void NewVersionCheckFromTheMapMenuAnswers()
		{
			LogIn("nongdan_an", fresh: true);
			Area(4);
			Wait(() => Current.Title == "PUBLIC_MAP" ? Current : null);
			Press(-6, () => Current.OptionsMenu != null);
			Key(-2);
			Key(-2);
			Key(-2);
			Key(-5);
			// A fixed 700 ms pause separates the first menu choice from the second walk down the
			// menu.
			System.Threading.Thread.Sleep(700);
			Key(-2);
			Key(-2);
			Key(-2);
			Key(-5);
			TestEmulator.Until(() => Message() != null && Message().Contains("phiên bản mới nhất"));
			Key(-5);
		}

		[Fact]
		public void BetPaysTheOutcomeOfTheStakeAndRefusesAStakeAboveTheMoney()
		{
			LogIn("nongdan_an", fresh: true);
			// Position is checked against the server's money after the bet.
			long before = App.Dialogs.GameState.CurrentPlayer.Position;
			// Ông Năm nổ in Bá hộ Tèo's house (the village list's first row): walked to with the arrow keys; fire, "Hành động" (right),
			// "Thách đấu" (right) open the bet screen.
			Area(3);
			Wait(() => GameScreen.ActivePopup as ItemListDialog);
			Key(-5);
			Entered(31);
			App.Game.Sprites.Actor keeper = Wait(() => TestEmulator.OnGame(() => App.Dispatch.FarmScene.FindFarmEntityById(-10003)));
			WalkTo(keeper);
			Key(-5);
			TestEmulator.Until(() => App.Game.Sprites.GameMenu.IsMenuOpen);
			Key(-4);
			Key(-5);
			Key(-4);
			Key(-5);
			Wait(() => Current.Title == "BET_GAME_SCREEN" ? Current : null);
			Stake("1000");
			Key(-5);
			// Waits until Position moves or the reels stop, whichever comes first.
			TestEmulator.Until(() => App.Dialogs.GameState.CurrentPlayer.Position != before || Spun());
			long money;
			lock (Server.World.Lock)
			{
				money = Server.World.Find("nongdan_an").Money;
			}
			// A stake of 1000 changes the money by -1000, 0 or +1000.
			Assert.Contains(money - before, new long[] { -1000, 0, 1000 });
			// The reels must then stop with Position equal to the server's amount.
			TestEmulator.Until(() => Spun() && App.Dialogs.GameState.CurrentPlayer.Position == money);
			// A stake of 99999999 is above the money, so it must be refused.
			Stake("99999999");
			Key(-5);
			TestEmulator.Until(() => Message() != null && Message().Contains("không đủ tiền"));
			Key(-5);
		}

		// Holds the arrow key towards him, across then up or down, until the scene marks him under the player.
		private static void WalkTo(App.Game.Sprites.Actor him)
		{
			App.Game.Sprites.Actor me = App.Game.Sprites.Actor.y;
			// Moves horizontally first, then vertically, pressing and releasing keys on the screen
			// directly.
			foreach (bool across in new[] { true, false })
			{
				System.Func<int> gap = () => across ? him.X - me.X : him.Y - me.Y;
				// The gap's sign picks the key: toward greater X -4, lesser -3; toward greater Y
				// -2, lesser -1. A gap of 0 gives -1, but the wait ends at once since 0 ≤ 4.
				int sign = gap() > 0 ? 1 : -1;
				int key = across ? (sign > 0 ? -4 : -3) : (sign > 0 ? -2 : -1);
				TestEmulator.Screen.KeyPressed(key);
				// gap * sign drops to 4 or below once he is close, and goes negative on overshoot,
				// so either ends the hold; for example gap 30, sign 1 holds until the gap is 4 or
				// less.
				TestEmulator.Until(() => gap() * sign <= 4 || App.Dispatch.FarmScene.HoveredEntity == him);
				TestEmulator.Screen.KeyReleased(key);
			}
			// Both axes can leave him just out of reach, so this final wait requires him to be
			// hovered.
			TestEmulator.Until(() => App.Dispatch.FarmScene.HoveredEntity == him);
		}

		private static void Stake(string amount)
		{
			Key(-6);
			Wait(() => GameScreen.ActivePopup as SelectionPanel);
			TypeKeys(amount);
			Key(-5);
			TestEmulator.Until(() => GameScreen.ActivePopup == null);
		}

		// The reels have stopped on the server's outcome.
		private static bool Spun()
		{
			// Reads BetScreen's private resultMessage from the current screen by reflection on the
			// game thread; a non-null value counts as the stop.
			return TestEmulator.OnGame(() => typeof(App.Bet.Screens.BetScreen).GetField("resultMessage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Current) != null);
		}
	}
}
