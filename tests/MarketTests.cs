using System.Linq;
using App.Buddy.Screens;
using App.Dialogs;
using App.Game.Views;
using App.Me.Screens;
using Xunit;
using static Tests.MarketSession;

namespace Tests
{
	// Rankings, market, riverside rooms, fishing, archery, bet, arena, top-up and the server-driven dialogs,
	// played through the game against the stand-in server.
	public class MarketTests
	{
		[Fact]
		public void RankingsListTheBoardsAndShowOneWithItsValues()
		{
			LogIn("nongdan_an");
			Area(5);
			Wait(() => GameScreen.ActivePopup as ItemListDialog);
			Key(-5);
			Wait(() => Current.StatusText == "Cấp độ" ? Current : null);
			var rows = Rows<RemoteImage>();
			Assert.Contains(rows, r => r.Name.EndsWith("Nông dân An") && r.Title == "Cấp 5");
		}

		[Fact]
		public void TopUpListsTheWaysAndRefusesAnUnpaidCode()
		{
			LogIn("nongdan_an");
			Area(6);
			Wait(() => Current.Title == "MONEY" ? Current : null);
			Assert.Equal(4, Rows<BuddyEntry>().Count);
			Key(-2);
			Key(-5);
			Wait(() => GameScreen.ActivePopup as SelectionPanel);
			Type("1379");
			Key(-5);
			TestEmulator.Until(() => Message() != null && Message().Contains("chưa được thanh toán"));
		}
	}
}
