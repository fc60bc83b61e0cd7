using System;
using System.Linq;
using App.Dispatch;
using App.Game.Sprites;
using App.Game.Views;
using Xunit;
using static Tests.GameSession;
using static Tests.TestEmulator;

namespace Tests
{
	// GoFarm's wardrobe, played against the stand-in server: the home's warehouse (menu > Nhà kho > Nhà kho > Thời trang).
	public class WardrobeTests
	{
		// Logged in afresh (nongdan_an wears Mũ rơm and Áo bà ba, owns Dép tổ ong), the warehouse's Thời trang rows shown.
		private static void Warehouse()
		{
			LogIn(fresh: true);
			Area(0);
			// Worn items must have loaded so the warehouse shows what is worn.
			Until(() => vn.me.core.BaseCanvas.CurrentScreen is HomeScreen && Actor.y != null && Actor.y.r.size() > 0);
			OnGame(() => { Actor.y.X = 250; Actor.y.Y = 215; Actor.y.a(); });
			OpenProfileMenu();
			Slot("Nhà kho");
			Slot("Nhà kho");
			Until(() => Rows<ShopItem>().Any(r => r.Name == "Vật phẩm"));
			// Two rows below "Vật phẩm" is Thời trang.
			Key(-2);
			Key(-2);
			Key(-5);
			Until(() => Rows<ShopItem>().Any(r => r.Name == "Dép tổ ong"));
		}

		// The row with this name focused with the arrow keys: its place in the screen's own list (the rows of the list before may still stand beside it).
		private static void Focus(string name)
		{
			for (int i = 0; ; i++)
			{
				// The list is read again on every pass, so each step sees the screen's current
				// rows.
				App.Me.Screens.Container list = Private<App.Me.Screens.Container>(Current, "list");
				int focused = OnGame(() => list.FindFocusedIndex());
				int at = OnGame(() => Array.FindIndex(list.Children, w => w is App.Me.Screens.MessageItem m && m.content is ShopItem s && s.Name == name));
				if (focused == at)
				{
					return;
				}
				// Gives up after twenty key presses.
				Assert.True(i < 20, name + " is not focused");
				// Down when the row lies below the focus, up when above.
				Key(focused < at ? -2 : -1);
			}
		}

		// Whether the stand-in's nongdan_an wears the piece (null: he no longer owns it).
		private static bool? Worn(string name)
		{
			lock (Server.World.Lock)
			{
				// A piece he no longer owns yields null.
				return Server.World.Find("nongdan_an").Items.FirstOrDefault(i => i.Goods.Name == name)?.Worn;
			}
		}

		[Fact]
		public void WearAPieceAndClose()
		{
			Warehouse();
			Focus("Dép tổ ong");
			Key(-5);
			// The focused row offering "Cất" shows the piece is now worn.
			Until(() => OnGame(() => Private<App.Me.Screens.Container>(Current, "list").GetFocusedWidget(true).SelectCommand.Label) == "Cất");
			Shot("wear");
			Press(-7, () => Rows<ShopItem>().Any(r => r.Name == "Vật phẩm"));
			// Two backs leave the wardrobe screens, which sends the choice to the server.
			Press(-7, () => Title != "SHOP_SCREEN");
			// Wearing the sandals leaves the hat worn.
			Until(() => Worn("Dép tổ ong") == true && Worn("Mũ rơm") == true);
		}

		[Fact]
		public void DiscardRefusedWhileWorn()
		{
			Warehouse();
			Focus("Mũ rơm");
			Pick("Hủy");
			Until(() => Popup() == "Bạn muốn hủy");
			Key(-5);
			Until(() => Message() != null && Message().Contains("Không thể hủy đồ đang sử dụng"));
			Shot("refused");
			Press(-5, () => Message() == null);
			Focus("Dép tổ ong");
			Pick("Hủy");
			Until(() => Popup() == "Bạn muốn hủy");
			Key(-5);
			Until(() => !Rows<ShopItem>().Any(r => r.Name == "Dép tổ ong") && Worn("Dép tổ ong") == null);
			// The refused discard leaves the hat worn.
			Assert.True(Worn("Mũ rơm"));
			Press(-7, () => Rows<ShopItem>().Any(r => r.Name == "Vật phẩm"));
			Press(-7, () => Title != "SHOP_SCREEN");
			// At home the name stands alone above the player (the discarded piece's key was written over it).
			Until(() => TextAbove(Actor.y, 78) && !TextAbove(Actor.y, 96));
		}
	}
}
