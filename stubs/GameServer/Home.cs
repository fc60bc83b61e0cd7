// Stand-in for the GoFarm game server: the home's decoration shop (8/6) and where home goods stand.
using System.Linq;

namespace GameServer
{
	public sealed partial class Session
	{
		// The decoration shop's board (an item record I among the owner's home items, 8/8); "use" (9/12 flag 1) in one's own home
		// answers with the shop's list (8/6). No client request asks for 8/6 (its reply handler opens TradeScreen mode 2, which buys with 108/8/7).
		public const int DecoBoard = 9101;

		private void WriteDecoBoard(JavaWriter w, Player owner)
		{
			w.Int(DecoBoard).Utf("board_deco").Utf("Shop trang trí").Int(0).Int(250).Int(90).Int(-20).Int(-40).Int(40).Int(40)
				.Utf("").Utf("Giường, ti vi, cây cảnh").Utf("board.png").Int(0).Byte(owner == Player ? 1 : 0);
		}

		// 8/6: `i8 tab` + home goods (`i32 id, utf name, i32 category, i32 x, i32 y, i32 offsetX, i32 offsetY, i32 width, i32 height,
		// i32 goldPrice, i32 moneyPrice, i32 durationSeconds, i32 level, utf description, utf image, utf icon`); x, y where it will stand.
		private bool DecoBoardAction(int id, int flag)
		{
			if (scene == null || scene.Barn || scene.OwnerId != Player.Id || flag != 1 || id != DecoBoard) return false;
			JavaWriter w = new JavaWriter().Byte(4);
			foreach (Goods g in Goods.All.Where(g => g.Home))
				w.Int(g.Id).Utf(g.Name).Int(g.Category).Int(Home.X(g)).Int(Home.Y(g)).Int(-20).Int(-40).Int(40).Int(40)
					.Int(g.PriceGold).Int(g.PriceMoney).Int(g.DurationSeconds).Int(g.Level).Utf(g.Description).Utf("goods_" + g.Id + ".png").Utf("goods_" + g.Id + "_icon.png");
			Send108(8, 6, w);
			return true;
		}
	}

	// Each home good has its place in the home (one per category there, as the client shows them).
	public static class Home
	{
		public static int X(Goods g) { return 70 + g.Id % 10 * 50; }
		public static int Y(Goods g) { return g.Category >= 30 ? 200 : 120; }

		public static OwnedItem Place(OwnedItem it)
		{
			it.X = X(it.Goods);
			it.Y = Y(it.Goods);
			return it;
		}
	}
}
