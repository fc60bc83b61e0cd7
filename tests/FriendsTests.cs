/*
 * Runs two end-to-end tests of the game client against the in-process test server, each starting
 * with a fresh login. One enters the barn, boxes one unit of the first listed product through a
 * quantity panel, then visits a friend and teases one of their animals. The other adds twenty new
 * accounts as friends of account 11, pages through the friend list and visits one friend's home.
 * Visit expects the friend list screen to be showing already.
 */
using System;
using System.Linq;
using App.Barn;
using App.Buddy.Screens;
using App.Dispatch;
using App.Game.Sprites;
using App.Game.Views;
using Xunit;
using static App.Game.Farm.Messages.GameMessageHub;
using static Tests.GameSession;
using static Tests.TestEmulator;

namespace Tests
{
	// The barn's products boxed and a friend's animal teased; the friend list's pages and a friend visited.
	public class FriendsTests
	{
		// Fire on the focused friend, "Thăm bạn" in its menu.
		private static void Visit(BuddyScreen buddies)
		{
			// Waits until the focused row's select command has code 23, so Fire acts on a friend
			// row.
			Until(() => OnGame(() => buddies.GetActiveContainer().GetFocusedWidget(true)?.SelectCommand?.Code == 23));
			Key(-5);
			Until(() => buddies.OptionsMenu != null);
			Pick(GetText(53));
		}

		[Fact]
		public void BarnBoxEggsAndTeaseAFriendsAnimal()
		{
			LogIn(fresh: true);
			AdvanceClock(TimeSpan.FromHours(3));
			Area(2);
			Entered(34);
			Choose(Wait(() => OnGame(() => All(FarmScene.Entities).OfType<ShopItem>().FirstOrDefault(e => e.ShopId == 9002))));
			Slot(GetText(304));
			ShopItem eggs = Wait(() => Rows<ShopItem>().FirstOrDefault());
			// Read before boxing, so the later wait can spot a drop of exactly one.
			int count = eggs.Quantity;
			Key(-5);
			Pick(GetText(569));
			Until(() => App.Me.Screens.GameScreen.ActivePopup is App.Me.Screens.SelectionPanel);
			OnGame(() =>
			{
				var panel = (App.Me.Screens.SelectionPanel)App.Me.Screens.GameScreen.ActivePopup;
				// Sets the quantity to one and dispatches the panel's select command on the game
				// thread.
				panel.Input.SetText("1");
				panel.SelectCommand.Dispatch(new object[] { panel.SelectCommand, panel });
			});
			Until(() => eggs.Quantity == count - 1);
			Shot("eggs-boxed");
			Press(-7, () => vn.me.core.BaseCanvas.CurrentScreen is App.Callbacks.MapScreen);

			Visit(Friends());
			// Returns null until scene 12 is selected, which keeps Wait polling; then picks the
			// first actor with flag bit 8.
			Animal animal = Wait(() => OnGame(() => App.Dialogs.GameState.SelectedId == 12 ? All(FarmScene.ActorList).Cast<Animal>().FirstOrDefault(a => (a.Record.Flags & 8) != 0) : null));
			Choose(animal);
			Slot("Chọc phá");
			Until(() => Private<SpeechBubble>(OnGame(() => FarmScene.FindActorByName(animal.Record.Text)), "bubble") != null);
			Shot("animal-teased");
		}

		[Fact]
		public void FriendListPagesAndVisitAFriendsHome()
		{
			LogIn(fresh: true);
			// The accounts are created while holding the world lock that the server's own code
			// uses.
			lock (Server.World.Lock)
			{
				for (int i = 1; i <= 20; i++)
				{
					GameServer.Player p = Server.World.Create("ban" + i, "123456");
					p.CharacterName = "Bạn " + i;
					Server.World.Find(11).Friends.Add(p.Id);
				}
			}
			var buddies = Friends();
			Until(() => Rows<App.Client.LazyImage>().Count == 20);
			Shot("friends-page1");
			// Twenty Down presses and Fire turn the page, which must then hold only Bạn 19 and Bạn
			// 20.
			for (int i = 0; i < 20; i++)
			{
				Key(-2);
			}
			Key(-5);
			Until(() => Rows<App.Client.LazyImage>().Select(f => f.Key).SequenceEqual(new[] { "Bạn 19", "Bạn 20" }));
			Shot("friends-page2");
			// One Down focuses Bạn 19, the friend whose home the wait below expects.
			Key(-2);
			Visit(buddies);
			Until(() => vn.me.core.BaseCanvas.CurrentScreen is HomeScreen && App.Dialogs.GameState.SelectedId == Server.World.Find("ban19").Id);
			Shot("friend-home");
			// The visitor's pieces have no art (the image socket's answer is a stand-in picture): he is drawn as a plain figure.
			Until(() => OnGame(() => GameDriver.Pixel(Actor.y.L + FarmScene.CameraX, Actor.y.M - 30 + FarmScene.CameraY)) == 0x3A6FD8);
		}
	}
}
