/*
 * Drives the farm game's home screen through the emulator against the server that runs inside the
 * test process (Server.World). Each test begins with AtHome, which logs in fresh and waits for
 * area 0 to be drawn. It then steers the game with keys, menu slots and commands dispatched on the
 * game's event thread. It waits with Until, which polls every 50 ms and fails after 20 s, for
 * client state (scene items, Money, GameState) or for server state read under World.Lock.
 */
using System;
using System.Linq;
using App.Buddy.Screens;
using App.Dialogs;
using App.Dispatch;
using App.Game.Sprites;
using App.Game.Views;
using App.Me.Screens;
using Xunit;
using static Tests.GameSession;
using static Tests.TestEmulator;

namespace Tests
{
	// GoFarm's home against the stand-in: a friend's home visited and left, a decoration bought, an item used, repaired and renewed.
	public class HomeTests
	{
		/// <summary>
		/// Reads FarmScene.Entities through OnGame, so the scene is walked on the game's event
		/// thread. It returns null while no ShopItem matches, and the Until conditions treat that
		/// as not there yet.
		/// </summary>
		private static ShopItem Item(Func<ShopItem, bool> which)
		{
			return OnGame(() => All(FarmScene.Entities).OfType<ShopItem>().FirstOrDefault(which));
		}

		private static void AtHome()
		{
			// The three conditions are checked in one poll. Later steps rely on HomeScreen being
			// current, on Actor.y being set and on the board with ShopId DecoBoard being in the
			// scene.
			LogIn(fresh: true);
			Area(0);
			Until(() => vn.me.core.BaseCanvas.CurrentScreen is HomeScreen && Actor.y != null && Item(i => i.ShopId == GameServer.Session.DecoBoard) != null);
		}

		// The OK of the question on top.
		private static void Ok()
		{
			// Dispatches the active popup's SelectCommand on the event thread, passing the command
			// itself and a null as its two arguments.
			OnGame(() => { vn.me.Ui.MenuCommand ok = GameScreen.ActivePopup.SelectCommand; ok.Dispatch(new object[] { ok, null }); });
		}

		[Fact]
		public void VisitAFriendsHomeAndGoBack()
		{
			AtHome();
			OnGame(() => { Actor.y.X = 250; Actor.y.Y = 215; Actor.y.a(); });
			OpenProfileMenu();
			Slot(App.Game.Farm.Messages.GameMessageHub.GetText(249));
			Wait(() => GameScreen.ActivePopup as TradeScreen);
			Press(-5, () => Current.OptionsMenu != null);
			Key(-5);
			// The visit is done when SelectedId has moved off 11 (the logged-in player's id, as
			// "home:11" shows), PendingCount equals the new SelectedId, and the friend's "Cây dừa"
			// is in the scene.
			Until(() => GameState.SelectedId != 11 && GameState.PendingCount == GameState.SelectedId && Item(i => i.Name == "Cây dừa") != null);
			Shot("friend-home");
			Assert.Equal(0, Item(i => i.Name == "Cây dừa").State & 4);
			Assert.Equal("Về nhà", Current.RightCommand.Label);
			Press(-7, () => Popup() == "Bạn muốn trở về nhà của mình?");
			Ok();
			// The null-conditional gives null while the tree is not loaded yet, and null never
			// equals 4, so the poll keeps waiting.
			Until(() => GameState.SelectedId == 11 && Current.RightCommand.Label == "Khóa cửa" && (Item(i => i.Name == "Cây dừa")?.State & 4) == 4);
			Shot("back-home");
		}

		[Fact]
		public void MenuThoatLeavesTheHomeForTheHub()
		{
			AtHome();
			Pick("Thoát");
			Until(() => Popup() == "Bạn muốn thoát?");
			Key(-5);
			Until(() => vn.me.core.BaseCanvas.CurrentScreen is AreaSelectScreen && Current.OptionsMenu == null);
			// Server scenes are read under World.Lock, as every other server read in these tests
			// is.
			lock (Server.World.Lock)
			{
				Assert.DoesNotContain(11, Server.World.Scenes["home:11"].Members);
			}
			Shot("home-left");
		}

		[Fact]
		public void BuyAndPlaceADecoration()
		{
			AtHome();
			long money = Money;
			Choose(Item(i => i.ShopId == GameServer.Session.DecoBoard));
			Slot(App.Game.Farm.Messages.GameMessageHub.GetText(304));
			Wait(() => GameScreen.ActivePopup as TradeScreen);
			Shot("deco-shop");
			Press(-5, () => Current.OptionsMenu != null);
			Key(-5);
			Until(() => Item(i => i.Name == "Giường tre") != null);
			Shot("deco-preview");
			Press(-5, () => Current.OptionsMenu != null);
			Key(-2);
			Key(-5);
			// The price dialog counts as built only once its AlertBox has more than two children.
			Until(() => GameScreen.ActivePopup is AlertBox && GameScreen.ActivePopup.GetChildCount() > 2);
			Shot("deco-price");
			Key(-5);
			Until(() => Popup() == "Bạn có muốn mua không?");
			Ok();
			// Both must hold in the same poll: the 800 drop, and a "Giường tre" whose ShopId is
			// not 301.
			Until(() => Money == money - 800 && Item(i => i.Name == "Giường tre" && i.ShopId != 301) != null);
			Shot("deco-bought");
		}

		[Fact]
		public void UseRepairAndRenewAnItem()
		{
			AtHome();
			// A Func rather than a variable, so every call looks the TV up again and sees its
			// current State and Note.
			Func<ShopItem> tv = () => Item(i => i.Name == "Ti vi");
			Choose(tv());
			Slot(App.Game.Farm.Messages.GameMessageHub.GetText(304));
			// Slot 304 sets bit 2 of State. The repair at 286 expects that bit cleared.
			Until(() => (tv().State & 2) != 0);
			long money = Money;
			Choose(tv());
			Slot(App.Game.Farm.Messages.GameMessageHub.GetText(305));
			// Repair costs 50 from the snapshot M. Renewal at 290 expects M − 550, which makes the
			// renewal itself 500.
			Until(() => (tv().State & 2) == 0 && Money == money - 50);
			string left = tv().Note;
			Choose(tv());
			Slot(App.Game.Farm.Messages.GameMessageHub.GetText(306));
			Until(() => Money == money - 550 && tv().Note != left);
			Shot("renewed");
		}

		[Fact]
		public void UseOneItemThenDiscardTheLast()
		{
			AtHome();
			lock (Server.World.Lock)
			{
				// Gives the server-side player one more item of goods 301, so the storage list
				// opens with two rows (checked at 308).
				Server.World.NewItem(Server.World.Find("nongdan_an"), GameServer.Goods.Get(301));
			}
			OnGame(() => { Actor.y.X = 250; Actor.y.Y = 215; Actor.y.a(); });
			OpenProfileMenu();
			Slot("Nhà kho");
			Slot(App.Game.Farm.Messages.GameMessageHub.GetText(264));
			TradeScreen items = Wait(() => GameScreen.ActivePopup as TradeScreen);
			Container list = Private<Container>(items, "list");
			Assert.Equal(2, OnGame(() => list.GetChildCount()));
			Key(-5);
			Until(() => OnGame(() => list.GetChildCount()) == 1);
			Press(-2, () => OnGame(() => list.FindFocusedIndex()) == 0);
			// Only log text written after this point is searched for "Exception" at 318.
			int logged = Log.Length;
			Pick("Hủy bỏ");
			Until(() => Popup() == "Bạn muốn hủy");
			Key(-5);
			// The server must no longer hold any goods 301 item, and the list must empty while the
			// same TradeScreen stays the active popup.
			Until(() => { lock (Server.World.Lock) return !Server.World.Find("nongdan_an").Items.Any(i => i.Goods.Id == 301); });
			Until(() => OnGame(() => list.GetChildCount()) == 0 && GameScreen.ActivePopup == items);
			Assert.DoesNotContain("Exception", Log.Substring(logged));
			Press(-7, () => GameScreen.ActivePopup == null);
		}
	}
}
