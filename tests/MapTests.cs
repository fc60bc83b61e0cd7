/*
 * Places the player in a riverside room of area 4 and brings in a second client logged in as Bình,
 * so the room can be seen from outside. Riverside sets both up and returns that client, which each
 * test disposes. The tests then move the local actor with pointer events or act on Bình and the
 * village head through the game's menus. They check both what the game shows and the messages
 * Bình's client receives.
 */
using System;
using System.Linq;
using App.Dialogs;
using App.Dispatch;
using App.Game.Farm.Messages;
using App.Game.Sprites;
using emulator;
using Xunit;
using static Tests.GameSession;
using static Tests.TestEmulator;

namespace Tests
{
	// GoFarm's public map (the riverside room), with a second player in the room: walking with the pointer, acting on him and on the room's NPC.
	public class MapTests
	{
		// In a riverside room, with Bình (id 12) come in too.
		private static OtherPlayer Riverside(out int room)
		{
			LogIn(fresh: true);
			Area(4);
			Entered(30);
			room = GameState.SelectedId;
			OtherPlayer binh = new OtherPlayer(Server.GamePort, "nongdan_binh");
			// Bình joins by sending 9/1 with the room id; the wait below sees his entity, id 12,
			// appear in the scene.
			binh.Send108(9, 1, new GameServer.JavaWriter().Int(room));
			Until(() => OnGame(() => FarmScene.FindFarmEntityById(12)) != null);
			return binh;
		}

		[Fact]
		public void PointerDragWalksAndTheRoomSeesTheSteps()
		{
			using (OtherPlayer binh = Riverside(out int room))
			{
				OnGame(() => { Actor.y.X = 300; Actor.y.Y = 200; Actor.y.a(); });
				int x = Actor.y.L, y = Actor.y.M;
				// Pointer down at (100, 150), then dragged to (140, 152): the actor must walk so
				// that L grows by more than 20.
				Emulator.getEventQueue().sendPointerEvent(0, 100, 150);
				Emulator.getEventQueue().sendPointerEvent(2, 140, 152);
				Until(() => Actor.y.L > x + 20);
				Shot("map-drag");
				Emulator.getEventQueue().sendPointerEvent(1, 140, 152);
				// M is unchanged after the release.
				Assert.Equal(y, Actor.y.M);
				// The reads consume fields in order and && stops at the first mismatch: room,
				// player 11, byte 1, an int above 1, then a short beyond the starting L.
				Until(() => binh.Got(9, 5).Any(r => r.Int() == room && r.Int() == 11 && r.Byte() == 1 && r.Int() > 1 && r.Short() > x));
				int stop = Actor.y.L;
				// L half a second after the release must equal L read just after it, so the walk
				// has stopped.
				System.Threading.Thread.Sleep(500);
				Assert.Equal(stop, Actor.y.L);
			}
		}

		[Fact]
		public void HitAnotherPlayer()
		{
			using (OtherPlayer binh = Riverside(out int room))
			{
				Actor other = OnGame(() => FarmScene.FindFarmEntityById(12));
				// Bình walks up (above where the village head stands: only the fighters are at the spot looked at).
				int x = other.L;
				// Bình's walk uses the same 9/5 layout the drag test reads: room, id, byte, int,
				// then two shorts for the target.
				binh.Send108(9, 5, new GameServer.JavaWriter().Int(room).Int(12).Byte(1).Int(1).Short(x).Short(150));
				Until(() => other.L == x && other.M == 150);
				Choose(other);
				// Text drawn at 78 above Bình marks him chosen with the menu up.
				Until(() => TextAbove(other, 78));
				Slot(GameMessageHub.GetText(518));
				Slot(GameMessageHub.GetText(505));
				Until(() => binh.Got(9, 15).Any(r => r.Byte() == 0 && r.Int() == 11 && r.Int() == 12));
				// After the hit, the text and the menu go away, then must come back within 6000
				// ms.
				Until(() => !TextAbove(other, 78) && !GameMenu.IsActive);
				Shot("map-hit");
				Until(() => TextAbove(other, 78) && GameMenu.IsActive, 6000);
			}
		}

		[Fact]
		public void TalkToTheVillageHead()
		{
			using (Riverside(out int room))
			{
				Actor head = Wait(() => OnGame(() => FarmScene.FindFarmEntityById(-10002)));
				Assert.NotEqual(0, head.z);
				Choose(head);
				Shot("map-npc-menu");
				Slot(GameMessageHub.GetText(516));
				Until(() => Private<string>(head, "speech") == "Chào Nông dân An, cháu đang có 6 ô đất.");
				Shot("map-npc-talk");
				Choose(head);
				Slot(GameMessageHub.GetText(307));
				Until(() => Private<string>(head, "speech") == "Nhiệm vụ: thu hoạch đủ 50 nông sản (đã có 0).");
			}
		}
	}
}
