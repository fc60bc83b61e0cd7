using System.Linq;
using App.Dialogs;
using App.Me.Screens;
using Xunit;
using static Tests.GameSession;

namespace Tests
{
	// The arena (Lôi đài) fight, played through the game against the stand-in server and a second player on the wire.
	public class ArenaTests
	{
		/// <summary>
		/// Needs two potions for the player, so that the bag still holds one after the use below.
		/// </summary>
		[Fact]
		public void ArenaRoomIsJoinedStakedStartedPlayedWithAnItemAndAttacksToTheResultThenTheRivalIsKicked()
		{
			LogIn("nongdan_an", fresh: true);
			// Items are added under the world's lock, which also guards Fights and ClockOffsetMs
			// elsewhere in these tests.
			lock (Server.World.Lock)
			{
				Server.World.NewItem(Server.World.Find("nongdan_an"), GameServer.Goods.Get(401));
				Server.World.NewItem(Server.World.Find("nongdan_an"), GameServer.Goods.Get(401));
			}
			using (OtherPlayer binh = new OtherPlayer(Server.GamePort, "nongdan_binh"))
			{
				// The room's id comes back so the fight's hit points can be read from the server's
				// Fights below.
				int room = StartFight(binh, 1000);
				// The bag: the health potion used on the player's turn.
				Press(-5, () => App.Game.Sprites.GameMenu.IsMenuOpen);
				Slot("Túi đồ");
				// The server's answer fills the bag on the reader thread: the panel is set, then filled and added.
				TestEmulator.Until(() => TestEmulator.OnGame(() => Private<App.Screens.ItemListPanel>(Current, "itemPanel") is App.Screens.ItemListPanel panel && Current.MainContainer.Children.Contains(panel)));
				GameSession.Shot("arena-bag");
				// Fire uses the focused bag item. Bình's first (19, 12) message shows that the use
				// reached the server.
				Key(-5);
				TestEmulator.Until(() => binh.Got(19, 12).Count > 0);
				// The bag (one potion left) closed with its right soft key.
				Press(-7, () => TestEmulator.OnGame(() => !Current.MainContainer.Children.Contains(Private<App.Screens.ItemListPanel>(Current, "itemPanel"))));
				// At most 20 rounds. The loop stops as soon as Bình holds a (19, 5) message.
				for (int i = 0; i < 20 && binh.Got(19, 5).Count == 0; i++)
				{
					// Counted before Bình's (19, 4), so the wait tells the next (19, 3) from the
					// ones already received.
					int turns = binh.Got(19, 3).Count;
					binh.Send108(19, 4, new GameServer.JavaWriter());
					TestEmulator.Until(() => App.Battle.BattleController.IsPlayerTurn && binh.Got(19, 3).Count > turns);
					Press(-5, () => App.Game.Sprites.GameMenu.IsMenuOpen);
					Slot("Đánh");
					Slot("Chiêu cơ bản");
					// A round ends when the turn passes, or when the (19, 5) arrives in the middle
					// of it.
					TestEmulator.Until(() => !App.Battle.BattleController.IsPlayerTurn || binh.Got(19, 5).Count > 0);
				}
				// If 20 rounds pass with no (19, 5), indexing [0] throws and the test fails here.
				GameServer.JavaReader result = binh.Got(19, 5)[0];
				Assert.Equal(11, result.Int());
				TestEmulator.Until(() => !App.Battle.BattleController.IsSelectingUnit);
				GameSession.Shot("arena-result");
				// The fight's hit points and energy on the HUD (top left) as the server counted them: the frame is drawn whole.
				int hp;
				// Read under the same lock the server's world is changed under.
				lock (Server.World.Lock)
				{
					hp = Server.World.Fights[room].Hp[11];
				}
				TestEmulator.Until(() => TestEmulator.OnGame(() => App.Game.Sprites.Actor.y.Hp == hp && App.Dispatch.FarmScene.FindFarmEntityById(12).Hp == 0));
				TestEmulator.Until(() => GameDriver.Pixel(10, 7) == 0xFF7F00 && GameDriver.Pixel(10, 16) == 0x33DAFF);
				Pick("Đuổi");
				TestEmulator.Until(() => binh.Got(19, 9).Count > 0);
				// Left while Bình is still connected; the using disposes him afterwards.
				LeaveArena();
			}
		}

		[Fact]
		public void ArenaListShowsEachRoomsStakeAndAStakeChangeTakesBackTheReady()
		{
			LogIn("nongdan_an", fresh: true);
			using (OtherPlayer binh = new OtherPlayer(Server.GamePort, "nongdan_binh"))
			{
				// Bình opens the first arena room and stakes 700.
				binh.Send108(9, 1, new GameServer.JavaWriter().Int(-90000));
				binh.Send108(19, 2, new GameServer.JavaWriter().Int(-90000).Int(700));
				OpenRoomList();
				Assert.Equal("700", Rows<App.Game.Views.OptionSelector>()[0].GetSelectionText());
				GameSession.Shot("arena-list");
				Key(-5);
				// Waits for the room -90000 and for the rival's entity 12 in the scene before
				// ready is pressed.
				TestEmulator.Until(() => GameState.SelectedId == -90000 && TestEmulator.OnGame(() => App.Dispatch.FarmScene.FindFarmEntityById(12)) != null);
				// Ready (fire); Bình's new stake takes it back.
				Press(-5, () => App.Game.Sprites.Actor.y.E);
				binh.Send108(19, 2, new GameServer.JavaWriter().Int(-90000).Int(300));
				// PendingCount follows Bình's new stake of 300, and the player's ready flag E
				// drops with it.
				TestEmulator.Until(() => App.Battle.BattleController.PendingCount == 300 && !App.Game.Sprites.Actor.y.E);
			}
		}

		// Leaving mid-fight (Kênh > Thoát) loses the stake to the one left, and the leaver's money shows it at once.
		[Fact]
		public void ArenaLeftMidFightLosesTheStake()
		{
			LogIn("nongdan_an", fresh: true);
			// The money before the fight; leaving must take exactly the 300 staked from it.
			long money = Money;
			using (OtherPlayer binh = new OtherPlayer(Server.GamePort, "nongdan_binh"))
			{
				StartFight(binh, 300);
				LeaveArena();
				TestEmulator.Until(() => Money == money - 300);
			}
		}

		// The player hosts the arena's first free room, Bình joins it, the player stakes this much, Bình is ready and the player
		// starts the fight (fire); the room's id.
		private static int StartFight(OtherPlayer binh, int stake)
		{
			OpenRoomList();
			Key(-5);
			// Integer division truncates toward zero, so any id from -99999 to -90000 gives -9
			// (for example -90003 / 10000 == -9).
			TestEmulator.Until(() => GameState.SelectedId / 10000 == -9 && App.Battle.BattleController.EffectsEnabled && App.Battle.BattleController.IsLocalTurn);
			int room = GameState.SelectedId;
			binh.Send108(9, 1, new GameServer.JavaWriter().Int(room));
			TestEmulator.Until(() => TestEmulator.OnGame(() => App.Dispatch.FarmScene.FindFarmEntityById(12)) != null);
			Pick("Đặt cược");
			Wait(() => GameScreen.ActivePopup as SelectionPanel);
			TypeKeys(stake.ToString());
			Key(-5);
			// The typed stake must be the pending one before Bình marks himself ready.
			TestEmulator.Until(() => App.Battle.BattleController.PendingCount == stake);
			binh.Send108(19, 1, new GameServer.JavaWriter().Int(room).Byte(1));
			TestEmulator.Until(() => TestEmulator.OnGame(() => App.Dispatch.FarmScene.FindFarmEntityById(12)).E);
			GameSession.Shot("arena-ready");
			// Fire is retried until unit selection and the player's turn both show, which means
			// the fight has begun.
			Press(-5, () => App.Battle.BattleController.IsSelectingUnit && App.Battle.BattleController.IsPlayerTurn);
			return room;
		}

		// The arena's room list, opened from the hub's village list (its third row, Lôi đài).
		private static void OpenRoomList()
		{
			Area(3);
			Wait(() => GameScreen.ActivePopup as ItemListDialog);
			// Two rows down from the first reaches the third.
			Key(-2);
			Key(-2);
			Key(-5);
			Wait(() => Current.Title == "SHOP_SCREEN" ? Current : null);
			// The list is read or fired on only once all five rows are there.
			TestEmulator.Until(() => Rows<App.Game.Views.OptionSelector>().Count == 5);
		}

		// Out of the arena the game's way (the channel menu's exit, confirmed): the arena's state ends with it.
		private static void LeaveArena()
		{
			Press(-7, () => Current.OptionsMenu != null);
			Pick(App.Game.Farm.Messages.GameMessageHub.GetText(15));
			// The confirmation; the arena's effects are off once the player is out.
			Press(-5, () => !App.Battle.BattleController.EffectsEnabled);
			TestEmulator.Until(() => Current.Title == "AREA_SELECT_SCREEN");
		}
	}
}
