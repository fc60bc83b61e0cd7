/*
 * Plays the farm game through the emulator, often with a second client (OtherPlayer) logged in to
 * Server.GamePort as another user. Send108(group, code, writer) sends that client's messages,
 * built with GameServer.JavaWriter. Got(group, code) returns what it received, and each record is
 * read field by field with Int, Utf, Byte and Short in message order. The && chains inside the Any
 * lambdas therefore read and compare one field after another, and a failed comparison stops the
 * reading for that record. Server-side setup (mail, items, the clock) is done under World.Lock
 * before the screens that show it are opened.
 */
using System;
using System.Linq;
using App.Barn;
using App.Dispatch;
using App.Game.Sprites;
using App.Game.Views;
using Xunit;
using static Tests.GameSession;
using static Tests.TestEmulator;

namespace Tests
{
	// GoFarm's animals, home, wardrobe, public maps, chat, mailbox and friends, played against the stand-in server.
	public class SocialTests
	{
		private static Animal Find(string name)
		{
			return OnGame(() => FarmScene.FindActorByName(name));
		}

		[Fact]
		public void BarnTonicFeedAndSell()
		{
			LogIn(fresh: true);
			// Twelve hours pass before the barn is entered, so the cow's PageSize starts below
			// 1000. The tonic must bring it back to exactly 1000 for 50 money.
			AdvanceClock(TimeSpan.FromHours(12));
			Area(2);
			Entered(34);
			Until(() => FarmScene.ActorList != null && FarmScene.ActorList.size() >= 2);
			Animal cow = OnGame(() => All(FarmScene.ActorList).Cast<Animal>().First(a => a.GetKind() == 3));
			string cowName = cow.Record.Text;
			Assert.True(cow.Record.PageSize < 1000, "a hungry night costs health");
			long money = Money;
			Choose(cow);
			Slot("Tiêm thuốc bổ");
			Until(() => Find(cowName).Record.PageSize == 1000 && Money == money - 50);

			Animal hen = OnGame(() => All(FarmScene.ActorList).Cast<Animal>().First(a => a.GetKind() == 1));
			string henName = hen.Record.Text;
			money = Money;
			Choose(hen);
			Slot("Cho ăn");
			// Feeding must raise the hen's Page to 1000 and cost exactly 10.
			Until(() => Find(henName).Record.Page == 1000 && Money == money - 10);
			money = Money;
			Choose(hen);
			Slot("Bán");
			Until(() => Popup() == "Bạn muốn bán thú nuôi?");
			OnGame(() => { vn.me.Ui.MenuCommand ok = App.Me.Screens.GameScreen.ActivePopup.SelectCommand; ok.Dispatch(new object[] { ok, null }); });
			// After the sale the hen is no longer found by name, and money has risen by an amount
			// the test does not fix.
			Until(() => Find(henName) == null && Money > money);
		}
		[Fact]
		public void HomeDeleteAnItem()
		{
			LogIn(fresh: true);
			Area(0);
			Until(() => vn.me.core.BaseCanvas.CurrentScreen is HomeScreen && All(FarmScene.Entities).Any(e => e is ShopItem));
			ShopItem palm = OnGame(() => All(FarmScene.Entities).OfType<ShopItem>().First());
			Choose(palm);
			Slot("Xóa");
			// Checks ShopId, not the object, so any other item that shares the palm's ShopId would
			// also keep the wait going.
			Until(() => !All(FarmScene.Entities).OfType<ShopItem>().Any(e => e.ShopId == palm.ShopId));
		}

		[Fact]
		public void WardrobeTakeOffAndSave()
		{
			LogIn(fresh: true);
			Area(0);
			Until(() => vn.me.core.BaseCanvas.CurrentScreen is HomeScreen && Actor.y != null && Actor.y.r.size() > 0);
			OnGame(() => { Actor.y.X = 250; Actor.y.Y = 215; Actor.y.a(); });
			OpenProfileMenu();
			Slot("Nhà kho");
			Slot("Thời trang");
			Until(() => App.Me.Screens.GameScreen.ActivePopup is App.Buddy.Screens.TradeScreen);
			var wardrobe = (App.Buddy.Screens.TradeScreen)App.Me.Screens.GameScreen.ActivePopup;
			// The focused wardrobe row carries the worn ShopItem as its SelectCommand's Data. Its
			// ShowOverlay is true while it is worn.
			ShopItem worn = OnGame(() => (ShopItem)wardrobe.GetFocusedWidget(true).SelectCommand.Data);
			Assert.True(worn.ShowOverlay);
			Pick("Hủy bỏ");
			Until(() => Popup() == "Bạn muốn hủy");
			Key(-5);
			// Discarding a worn item is refused with a message, not with the confirm popup's
			// result.
			Until(() => Message() != null && Message().Contains("Không thể hủy đồ đang sử dụng"));
			Press(-5, () => Message() == null);
			Key(-5);
			// The fire pressed after the message is gone turns ShowOverlay off on the same
			// ShopItem object.
			Assert.False(worn.ShowOverlay);
			// RightCommand is dispatched with the wardrobe as its second argument, which brings up
			// the save question.
			OnGame(() => wardrobe.RightCommand.Dispatch(new object[] { wardrobe.RightCommand, wardrobe }));
			Until(() => Popup() == "Bạn có muốn lưu không?");
			OnGame(() => { vn.me.Ui.MenuCommand ok = App.Me.Screens.GameScreen.ActivePopup.SelectCommand; ok.Dispatch(new object[] { ok, null }); });
			// After saving, no entry of Actor.y.r may have the removed item's Key.
			Until(() => !All(Actor.y.r).Cast<ShopItem>().Any(i => i.Key == worn.Key));
		}

		[Fact]
		public void PublicMapWalkSayAndEmoteWithAnotherPlayer()
		{
			LogIn(fresh: true);
			Area(4);
			Entered(30);
			// The room id is taken from SelectedId after entering map 30, and is used in every map
			// message below.
			int room = App.Dialogs.GameState.SelectedId;
			using (OtherPlayer binh = new OtherPlayer(Server.GamePort, "nongdan_binh"))
			{
				binh.Send108(9, 1, new GameServer.JavaWriter().Int(room));
				Until(() => OnGame(() => FarmScene.FindFarmEntityById(12)) != null);
				Actor other = OnGame(() => FarmScene.FindFarmEntityById(12));
				int toX = other.L + 40;
				// The move record is laid out as room, actor 12, a byte 1, an int 1, the target x
				// as a short, then the actor's current M.
				binh.Send108(9, 5, new GameServer.JavaWriter().Int(room).Int(12).Byte(1).Int(1).Short(toX).Short(other.M));
				Until(() => other.L == toX);

				// -4 is held from KeyPressed until L changes, then released. Binh must then
				// receive a (9,5) record for player 11 whose x is greater than the start x.
				int x = Actor.y.L;
				Screen.KeyPressed(-4);
				Until(() => Actor.y.L != x);
				Screen.KeyReleased(-4);
				Until(() => binh.Got(9, 5).Any(r => r.Int() == room && r.Int() == 11 && r.Byte() == 1 && r.Int() > 0 && r.Short() > x));

				// Typed on the phone's keys (a typed 5 is no fire): the map's chat line shows it, fire sends it once.
				TypeKeys("alo 5");
				Until(() => Current.InputBox.GetText() == "alo 5" && Current.MainContainer.ContainsChild(Current.InputBox));
				Assert.Empty(binh.Got(9, 6));
				Key(-5);
				// In a (9,6) record the chat text is the second UTF, after two ints and one UTF.
				Until(() => Private<string>(Actor.y, "speech") == "alo 5" && binh.Got(9, 6).Any(r => { r.Int(); r.Int(); r.Utf(); return r.Utf() == "alo 5"; }));
				Assert.Single(binh.Got(9, 6));
				binh.Send108(9, 6, new GameServer.JavaWriter().Int(room).Utf("chào An"));
				Until(() => Private<string>(other, "speech") == "chào An");

				OnGame(() => { Actor.y.X = 700; Actor.y.a(); });
				OpenProfileMenu();
				Slot(App.Game.Farm.Messages.GameMessageHub.GetText(176));
				// The first command slot is dispatched only once it reports isActive. Binh must
				// then get a (9,16) record naming player 11.
				Until(() => GameMenu.CommandSlots[0].isActive);
				OnGame(() => GameMenu.CommandSlots[0].view.Dispatch(new object[] { GameMenu.CommandSlots[0].view, null }));
				Until(() => binh.Got(9, 16).Any(r => r.Int() == 11));

				Choose(other);
				// Slot 63 on the other player opens a TextPanel, which is dismissed directly.
				Slot(App.Game.Farm.Messages.GameMessageHub.GetText(63));
				Until(() => App.Me.Screens.GameScreen.ActivePopup is App.Dialogs.TextPanel);
				OnGame(() => App.Me.Screens.GameScreen.ActivePopup.Dismiss());
			}
		}

		[Fact]
		public void PublicChatAndAPrivateMessage()
		{
			LogIn(fresh: true);
			Area(4);
			Entered(30);
			using (OtherPlayer binh = new OtherPlayer(Server.GamePort, "nongdan_binh"))
			{
				// Kênh > Kênh chat c.cộng: the chat box, the keys typing in its field.
				Press(-7, () => Current.OptionsMenu != null);
				Key(-5);
				App.Screens.ChatScreen chat = Wait(() => OnGame(() => Current.MainContainer.Children.OfType<App.Screens.ChatScreen>().FirstOrDefault()));
				TypeKeys("alo 5");
				Key(-5);
				// A (9,30) record holds an int 1, the sender's display name and the text, in that
				// order.
				Until(() => binh.Got(9, 30).Any(r => r.Int() == 1 && r.Utf() == "Nông dân An" && r.Utf() == "alo 5"));
				Assert.Single(binh.Got(9, 30));

				// The sender field joins two names with ">". The chat's entries must keep it as
				// one sender string.
				binh.Send108(9, 30, new GameServer.JavaWriter().Utf("Nông dân Bình>Nông dân An").Utf("chào An"));
				Until(() => All(App.Screens.ChatScreen.entries).Cast<App.Screens.ChatEntry>().Any(e => e.sender == "Nông dân Bình>Nông dân An"));
				// Closed with its left soft key (Đóng).
				Key(-6);
				Until(() => OnGame(() => !Current.MainContainer.Children.Contains(chat)));
			}
		}

		[Fact]
		public void MailboxReadAndReply()
		{
			LogIn(fresh: true);
			Area(0);
			Until(() => vn.me.core.BaseCanvas.CurrentScreen is HomeScreen);
			using (OtherPlayer binh = new OtherPlayer(Server.GamePort, "nongdan_binh"))
			{
				binh.Send108(5, 5, new GameServer.JavaWriter().Utf("nongdan_an").Utf("mai đi chợ không?"));
				// Waits until binh has received one (5,5) record, so the letter has been handled
				// before the mailbox is opened.
				Until(() => binh.Got(5, 5).Count == 1);
				OnGame(() => new App.Contacts.Items.MessageScreen().PushScreen(1, true));
				Until(() => vn.me.core.BaseCanvas.CurrentScreen is App.Contacts.Items.MessageScreen);
				Key(-2);
				Key(-5);
				// All of these must hold together before the letter's row is fired on.
				Until(() => App.Me.Screens.GameScreen.ActivePopup == null && ((App.Me.Screens.GameScreen)vn.me.core.BaseCanvas.CurrentScreen).Title == "MESSAGE_SCREEN" && vn.me.core.BaseCanvas.CurrentScreen.ToString() != null && App.Contacts.Items.MessageScreen.PageCounts != null);
				System.Threading.Thread.Sleep(500);
				Key(-5);
				Until(() => ((App.Me.Screens.GameScreen)vn.me.core.BaseCanvas.CurrentScreen).OptionsMenu != null);
				Key(-5);
				Until(() => Popup() == "mai đi chợ không?");
				// The LeftCommand of the letter's popup opens the reply SelectionPanel, whose text
				// is set and sent directly.
				OnGame(() => { vn.me.Ui.MenuCommand reply = App.Me.Screens.GameScreen.ActivePopup.LeftCommand; reply.Dispatch(new object[] { reply, null }); });
				Until(() => App.Me.Screens.GameScreen.ActivePopup is App.Me.Screens.SelectionPanel);
				OnGame(() =>
				{
					var panel = (App.Me.Screens.SelectionPanel)App.Me.Screens.GameScreen.ActivePopup;
					panel.Input.SetText("ừ, đi");
					panel.SelectCommand.Dispatch(new object[] { panel.SelectCommand, panel });
				});
				Until(() => Popup() == "Đã gửi tin nhắn thành công.");
				// The (5,1) record read is: a byte 2, an int 1, a positive int, sender id 11, one
				// UTF of any value, then the reply text.
				Until(() => binh.Got(5, 1).Any(r => r.Byte() == 2 && r.Int() == 1 && r.Int() > 0 && r.Int() == 11 && r.Utf() != null && r.Utf() == "ừ, đi"));
			}
		}

		private static void AddFriend(string name)
		{
			// Fires until no popup is left, so the menu pick starts from the bare list.
			Press(-5, () => App.Me.Screens.GameScreen.ActivePopup == null);
			Pick(App.Game.Farm.Messages.GameMessageHub.GetText(54));
			Until(() => App.Me.Screens.GameScreen.ActivePopup is App.Me.Screens.SelectionPanel);
			OnGame(() =>
			{
				var panel = (App.Me.Screens.SelectionPanel)App.Me.Screens.GameScreen.ActivePopup;
				(panel.Input ?? panel.Options[0]).SetText(name);
				panel.SelectCommand.Dispatch(new object[] { panel.SelectCommand, panel });
			});
		}

		[Fact]
		public void FriendsDeleteRefuseAnUnknownNameAndAddByName()
		{
			LogIn(fresh: true);
			var buddies = Friends();
			// The list counts as loaded once the focused row's command code is 23.
			Until(() => OnGame(() => buddies.GetActiveContainer().GetFocusedWidget(true)?.SelectCommand?.Code == 23));
			Pick(App.Game.Farm.Messages.GameMessageHub.GetText(169));
			Until(() => (Popup() ?? "").EndsWith("?"));
			// Whichever friend the confirm question names is deleted, and that same user is added
			// back at 543.
			string user = Popup().EndsWith("Nông dân Bình?") ? "nongdan_binh" : "bahoteo";
			OnGame(() => { vn.me.Ui.MenuCommand ok = App.Me.Screens.GameScreen.ActivePopup.SelectCommand; ok.Dispatch(new object[] { ok, null }); });
			Until(() => Popup() == "Xóa bạn thành công");

			AddFriend("khongcoai");
			Until(() => Popup() == "Không tìm thấy người chơi khongcoai.");
			AddFriend(user);
			Until(() => (Popup() ?? "").StartsWith("Đã gửi lời mời kết bạn tới "));
		}

		[Fact]
		public void HomeVisitorIsKicked()
		{
			LogIn(fresh: true);
			Area(0);
			Until(() => vn.me.core.BaseCanvas.CurrentScreen is HomeScreen && Actor.y != null);
			using (OtherPlayer binh = new OtherPlayer(Server.GamePort, "nongdan_binh"))
			{
				// Binh sends (9,29) with 0, then enters home 11 with (9,1). Its actor then shows
				// up as entity 12.
				binh.Send108(9, 29, new GameServer.JavaWriter().Int(0));
				binh.Send108(9, 1, new GameServer.JavaWriter().Int(11));
				Until(() => OnGame(() => FarmScene.FindFarmEntityById(12)) != null);
				Choose(OnGame(() => FarmScene.FindFarmEntityById(12)));
				Slot(App.Game.Farm.Messages.GameMessageHub.GetText(518));
				Slot(App.Game.Farm.Messages.GameMessageHub.GetText(248));
				Until(() => OnGame(() => FarmScene.FindFarmEntityById(12)) == null);
				// Binh must receive a (9,4) record for home 11 and actor 12.
				Assert.Contains(binh.Got(9, 4), r => r.Int() == 11 && r.Int() == 12);
			}
		}

		// A board of one's own barn used (9/12): the server's list opens its shop screen.
		private static App.Buddy.Screens.ShopScreen UseBoard(int id)
		{
			// Waits for the board to be in the scene first, uses it with slot 304, and returns the
			// ShopScreen once it is current.
			Until(() => All(FarmScene.Entities).OfType<ShopItem>().Any(e => e.ShopId == id));
			Choose(OnGame(() => All(FarmScene.Entities).OfType<ShopItem>().First(e => e.ShopId == id)));
			Slot(App.Game.Farm.Messages.GameMessageHub.GetText(304));
			return (App.Buddy.Screens.ShopScreen)Wait(() => vn.me.core.BaseCanvas.CurrentScreen as App.Buddy.Screens.ShopScreen);
		}

		[Fact]
		public void BarnAnimalShopBuysAChick()
		{
			LogIn(fresh: true);
			Area(2);
			Entered(34);
			Until(() => FarmScene.ActorList != null && FarmScene.ActorList.size() >= 2);
			// Counts FarmScene.Actors.items, giving 0 while either Actors or items is null.
			Func<int> chicks = () => FarmScene.Actors?.items == null ? 0 : FarmScene.Actors.items.size();
			int before = chicks();
			long money = Money;
			UseBoard(9001);
			Shot("animal-shop");
			Key(-5);
			Until(() => App.Me.Screens.GameScreen.ActivePopup != null);
			Shot("animal-price");
			Key(-5);
			Key(-5);
			Until(() => Money == money - 300);
			Key(-7);
			Until(() => vn.me.core.BaseCanvas.CurrentScreen is App.Callbacks.MapScreen && chicks() == before + 1);
			Shot("animal-bought");
		}

		[Fact]
		public void BarnProductsListAndSell()
		{
			LogIn(fresh: true);
			AdvanceClock(TimeSpan.FromHours(3));
			Area(2);
			Entered(34);
			Until(() => FarmScene.ActorList != null && FarmScene.ActorList.size() >= 2);
			UseBoard(9002);
			// The first row of the products list. Its Quantity is read again at 620 from the same
			// object.
			ShopItem eggs = Wait(() => Rows<ShopItem>().FirstOrDefault());
			int count = eggs.Quantity;
			long money = Money;
			Shot("products");
			Key(-5);
			Pick(App.Game.Farm.Messages.GameMessageHub.GetText(32));
			Until(() => App.Me.Screens.GameScreen.ActivePopup is App.Me.Screens.SelectionPanel);
			OnGame(() =>
			{
				var panel = (App.Me.Screens.SelectionPanel)App.Me.Screens.GameScreen.ActivePopup;
				panel.Input.SetText("1");
				panel.SelectCommand.Dispatch(new object[] { panel.SelectCommand, panel });
			});
			// Selling the typed "1" lowers Quantity by exactly one and raises Money by an amount
			// the test does not fix.
			Until(() => eggs.Quantity == count - 1 && Money > money);
			Shot("products-sold");
		}

		// The products' "Quay lại" shows the barn's pens (Quản lý); fire on the hens' pen lists the hens.
		[Fact]
		public void BarnPenListsItsAnimals()
		{
			LogIn(fresh: true);
			Area(2);
			Entered(34);
			Until(() => FarmScene.ActorList != null && FarmScene.ActorList.size() >= 2);
			UseBoard(9002);
			// The status text must become message 542 before the pen is opened with fire.
			Press(-7, () => Current.StatusText == App.Game.Farm.Messages.GameMessageHub.GetText(542));
			Press(-5, () => App.Me.Screens.GameScreen.ActivePopup is App.Dialogs.ItemListDialog);
			Shot("barn-pen");
			Press(-7, () => App.Me.Screens.GameScreen.ActivePopup == null);
		}

		// The mailbox screen open on row n of its first menu (0 news, 1 inbox, 2 more: gifts, friend requests, notices).
		private static App.Contacts.Items.MessageScreen Mailbox(int row)
		{
			// Pushes a new MessageScreen on the event thread. Each -2 press moves focus one row
			// before the fire on the requested row.
			OnGame(() => new App.Contacts.Items.MessageScreen().PushScreen(1, true));
			var mail = (App.Contacts.Items.MessageScreen)Wait(() => vn.me.core.BaseCanvas.CurrentScreen as App.Contacts.Items.MessageScreen);
			for (int i = 0; i < row; i++)
			{
				Key(-2);
			}
			Key(-5);
			return mail;
		}

		[Fact]
		public void MailboxPagesAndDelete()
		{
			LogIn(fresh: true);
			Hub();
			using (OtherPlayer binh = new OtherPlayer(Server.GamePort, "nongdan_binh"))
			{
				// Thirteen letters are sent. The first page shows 10, so page two holds 13 − 10 =
				// 3, newest first: "thư 3", "thư 2", "thư 1".
				for (int i = 1; i <= 13; i++)
				{
					binh.Send108(5, 5, new GameServer.JavaWriter().Utf("nongdan_an").Utf("thư " + i));
				}
				Until(() => binh.Got(5, 5).Count == 13);
			}
			Mailbox(1);
			Until(() => Rows<App.Contacts.Items.ChatListItem>().Count == 10);

			Shot("mail-page1");
			// Ten -2 presses from the first row, then fire, open the next page.
			for (int i = 0; i < 10; i++)
			{
				Key(-2);
			}
			Key(-5);
			Until(() => Rows<App.Contacts.Items.ChatListItem>().Select(m => m.Preview).SequenceEqual(new[] { "thư 3", "thư 2", "thư 1" }));
			Shot("mail-page2");
			Key(-5);
			// Deletes the focused "thư 3", leaving "thư 2" and "thư 1".
			Pick(App.Game.Farm.Messages.GameMessageHub.GetText(282));
			Pick(App.Game.Farm.Messages.GameMessageHub.GetText(312));
			Until(() => Rows<App.Contacts.Items.ChatListItem>().Select(m => m.Preview).SequenceEqual(new[] { "thư 2", "thư 1" }));
			Shot("mail-deleted");
			// The news (category 0) pages too: ten more, and its next page holds the welcome letter.
			lock (Server.World.Lock)
			{
				// The 10 news letters plus the welcome letter make 11, so the second news page
				// holds only the welcome letter.
				for (int i = 1; i <= 10; i++)
				{
					Server.World.AddMail(Server.World.Find("nongdan_an"), 0, 0, "GoFarm", "tin " + i);
				}
			}
			Mailbox(0);
			Until(() => Rows<App.Contacts.Items.ChatListItem>().Count == 10);
			for (int i = 0; i < 10; i++)
			{
				Key(-2);
			}
			Key(-5);
			Until(() => Rows<App.Contacts.Items.ChatListItem>().Select(m => m.Preview).SequenceEqual(new[] { "Chào mừng bạn đến với nông trại!" }));
		}

		[Fact]
		public void FriendRequestAcceptedAndDeclined()
		{
			LogIn(fresh: true);
			Hub();
			using (OtherPlayer binh = new OtherPlayer(Server.GamePort, "nongdan_binh"))
			using (OtherPlayer teo = new OtherPlayer(Server.GamePort, "bahoteo"))
			{
				foreach (OtherPlayer o in new[] { binh, teo })
				{
					// Each sender waits for its own (6,12) reply before the next one sends. That
					// order makes Tèo's request the newer one.
					o.Send108(6, 7, new GameServer.JavaWriter().Int(11));
					o.Send108(6, 12, new GameServer.JavaWriter().Utf("nongdan_an"));
					Until(() => o.Got(6, 12).Count == 1);
				}
				Mailbox(2);
				Key(-2);
				Key(-5);
				// Both requests must be listed before they are answered.
				Until(() => Rows<App.Contacts.Items.ChatListItem>().Count == 2);
				Shot("friend-requests");
				// Newest first: Tèo's request is declined (right soft key), then Bình's accepted (left).
				foreach (string answer in new[] { "Đã từ chối lời mời của Bá hộ Tèo.", "Bạn và Nông dân Bình đã là bạn bè." })
				{
					Key(-5);
					Pick(App.Game.Farm.Messages.GameMessageHub.GetText(27));
					Until(() => Popup() == (answer.StartsWith("Đã") ? "Bá hộ Tèo" : "Nông dân Bình") + " muốn kết bạn với bạn.");
					Shot("friend-request");
					// -7 declines Tèo and -6 accepts Bình. The popup text then has to match the
					// expected answer exactly.
					Key(answer.StartsWith("Đã") ? -7 : -6);
					Until(() => Popup() == answer);
					OnGame(() => App.Me.Screens.GameScreen.ActivePopup.Dismiss());
				}
				// Back to the mailbox's menu (the emptied list cannot be left: MessageScreen.Hide focuses its first row).
				Key(-7);
				// Passes once the mailbox's "list" container has rows again.
				Until(() => Private<App.Me.Screens.Container>(Current, "list").GetChildCount() > 0);
			}
		}

		// Menu > "Bạn bè tôi": a category the game does not hold yet opens on the server's first page under its title
		// (an empty one on "Không có tin nhắn"), and the chosen row shows its preview once.
		[Fact]
		public void FriendsMenuCategoryOpensOnItsFirstPage()
		{
			LogIn(fresh: true);
			lock (Server.World.Lock)
			{
				// Stores a category 1 letter of kind 13 on the server before the menu is opened.
				Server.World.AddMail(Server.World.Find("nongdan_an"), 1, 13, "Bá hộ Tèo", "muốn kết bạn với bạn.");
			}
			FriendsMenu();
			Key(-5);
			// The first category must open under title 279 and show label 202, as an empty page
			// does.
			Until(() => OnGame(() => Current.StatusText == App.Game.Farm.Messages.GameMessageHub.GetText(279)
				&& Current.MainContainer.Children.OfType<App.Me.Screens.ScrollingLabel>().Any(l => l.Text == App.Game.Farm.Messages.GameMessageHub.GetText(202))));
			Shot("mail-empty");
			Key(-7);
			Until(() => Current.StatusText == App.Game.Farm.Messages.GameMessageHub.GetText(23));
			Key(-2);
			Key(-5);
			Until(() => Current.StatusText == App.Game.Farm.Messages.GameMessageHub.GetText(275) && Rows<App.Contacts.Items.ChatListItem>().Count == 1);
			Shot("mail-request");
			// Lets the game finish drawing before pixels are read from the screen image.
			GameDriver.Settle();
			Assert.Equal(2, TextLines(GameDriver.Focused));
		}

		// How many lines of text a list row draws beside its icon: runs of 5 or more pixel rows with pixels not of its background
		// (a line's accents can stand apart above it).
		private static int TextLines(App.Me.Screens.Widget row)
		{
			int x = 0, y = 0, w = 0, h = 0;
			// The box starts 45 px right of the row and 2 px below its top, and is 50 px narrower
			// and 4 px shorter than the row. The values are read on the event thread into the
			// locals.
			OnGame(() => { x = row.GetAbsoluteX() + 45; y = row.GetAbsoluteY() + 2; w = row.Width - 50; h = row.Height - 4; });
			int[] rgb = new int[w * h];
			emulator.graphics2D.IImage img = Screen.getScreenImg();
			// Locks the image while copying the box's pixels out, row by row, w to a row.
			lock (img) img.getRGB(rgb, 0, w, x, y, w, h);
			int lines = 0, run = 0;
			for (int r = 0; r < h; r++)
			{
				// A pixel row counts when any pixel in it differs from its own first pixel. run
				// counts such rows in a row and drops to 0 on a blank row.
				run = Enumerable.Range(0, w).Any(c => rgb[r * w + c] != rgb[r * w]) ? run + 1 : 0;
				// A line is counted once, when run reaches exactly 5. A 12-row run counts 1, and a
				// 3-row run of accents counts 0.
				lines += run == 5 ? 1 : 0;
			}
			return lines;
		}

		[Fact]
		public void NeighbourRemovedAndAddedBack()
		{
			LogIn(fresh: true);
			Area(1);
			var farm = (App.Client.FarmScreen)Wait(() => App.Me.Screens.GameScreen.ActivePopup == null ? vn.me.core.BaseCanvas.CurrentScreen as App.Client.FarmScreen : null);
			var tools = Private<App.Me.Screens.Container>(farm, "toolBar");
			// Presses -4 until the main container has focus and the toolbar's focused index is at
			// least 5.
			while (farm.MainContainer.FindFocusedIndex() < 0 || tools.FindFocusedIndex() < 5)
			{
				Key(-4);
			}
			Key(-5);
			var neighbours = (App.Buddy.Screens.TradeScreen)Wait(() => App.Me.Screens.GameScreen.ActivePopup as App.Buddy.Screens.TradeScreen);
			// Reads the neighbour screen's "items" field: two neighbours before one is removed.
			Assert.Equal(2, Private<java.util.Vector>(neighbours, "items").size());
			Key(-5);
			Pick(App.Game.Farm.Messages.GameMessageHub.GetText(258));
			Shot("neighbour-removed");
			// The row that moved up into the removed one's place is the one viewed.
			Key(-5);
			Pick(App.Game.Farm.Messages.GameMessageHub.GetText(79));
			Until(() => Popup()?.StartsWith("Bá hộ Tèo") == true);
			Press(-7, () => App.Me.Screens.GameScreen.ActivePopup is App.Buddy.Screens.TradeScreen);
			// Right soft key pressed until the popup shows message 257, then fire closes it at
			// 801.
			Press(-7, () => Popup() == App.Game.Farm.Messages.GameMessageHub.GetText(257));
			Press(-5, () => App.Me.Screens.GameScreen.ActivePopup == null);

			var buddies = Friends();
			Until(() => OnGame(() => buddies.GetActiveContainer().GetFocusedWidget(true)?.SelectCommand?.Code == 23));
			Key(-5);
			Pick(App.Game.Farm.Messages.GameMessageHub.GetText(249));
			Press(-7, () => Popup() == App.Game.Farm.Messages.GameMessageHub.GetText(257));
			Key(-5);
			// The add is confirmed within 15 s instead of the default 20.
			Until(() => Popup() == "Đã thêm 1 hàng xóm.", 15000);
			Shot("neighbour-added");
		}

		[Fact]
		public void TeamUpAndLeave()
		{
			LogIn(fresh: true);
			Area(4);
			Entered(30);
			using (OtherPlayer binh = new OtherPlayer(Server.GamePort, "nongdan_binh"))
			{
				binh.Send108(9, 1, new GameServer.JavaWriter().Int(App.Dialogs.GameState.SelectedId));
				Actor other = Wait(() => OnGame(() => FarmScene.FindFarmEntityById(12)));
				Choose(other);
				Slot(App.Game.Farm.Messages.GameMessageHub.GetText(518));
				Slot(App.Game.Farm.Messages.GameMessageHub.GetText(520));
				// The team is formed once CurrentPlayer is visible and binh has received a (9,19)
				// record for player 11.
				Until(() => App.Dialogs.GameState.CurrentPlayer.IsVisible && binh.Got(9, 19).Any(r => r.Int() == 11));
				Shot("team");
				OnGame(() => { Actor.y.X = 700; Actor.y.a(); });
				OpenProfileMenu();
				// The slot is matched by message 310 with its last two characters cut off.
				Slot(App.Game.Farm.Messages.GameMessageHub.GetText(310).Substring(0, App.Game.Farm.Messages.GameMessageHub.GetText(310).Length - 2));
				Slot("Khác");
				Slot(App.Game.Farm.Messages.GameMessageHub.GetText(521));
				// Leaving hides CurrentPlayer again and sends binh a (9,20) record for player 11.
				Until(() => !App.Dialogs.GameState.CurrentPlayer.IsVisible && binh.Got(9, 20).Any(r => r.Int() == 11));
			}
		}
	}
}
