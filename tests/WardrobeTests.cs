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
	// GoFarm's wardrobe and fashion, played against the stand-in server.
	public class WardrobeTests
	{
		private static void HomeMenu(string slot)
		{
			LogIn(fresh: true);
			Area(0);
			Until(() => vn.me.core.BaseCanvas.l is HomeScreen && Actor.y != null && Actor.y.r.size() > 0);
			OnGame(() => { Actor.y.X = 250; Actor.y.Y = 215; Actor.y.a(); });
			Until(() => FarmScene.HoveredEntity == null);
			Key(-5);
			Slot("Nhà kho");
			Slot(slot);
		}

		[Fact]
		public void Explore()
		{
			HomeMenu("Nhà kho");
			Until(() => Title == "SHOP_SCREEN");
			Key(-2); Key(-2);
			Key(-5);
			System.Threading.Thread.Sleep(2000);
			Shot("w3");
			Console.WriteLine("popup " + App.Me.Screens.GameScreen.ActivePopup + " title " + Title + " rows " + string.Join(",", Rows<ShopItem>().Select(r => r.Name + ":" + r.ShowOverlay)));
			Key(-2);
			Key(-5);
			System.Threading.Thread.Sleep(500);
			Shot("w4");
			Key(-6);
			System.Threading.Thread.Sleep(500);
			Shot("w5");
		}
	}
}
