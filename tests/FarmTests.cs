/*
 * Drives the farm screens with key presses through GameDriver and reads the client's state, often
 * private fields through reflection, to see each answer arrive. EnterFarm and LeaveFarm move
 * between the area list and the farm. Tool focuses the tool bar and picks a tool, and Use walks
 * the plot cursor to a plot and presses on it, so a farm job is Tool and then Use. Every test logs
 * in fresh and then polls with TestEmulator.Until, since keys are handled and answered
 * asynchronously. The fixed sleeps give screens time to settle where no state shows it.
 */
using System.Reflection;
using App.Client;
using App.Dialogs;
using Xunit;

namespace Tests
{
	// The farm jobs through the game's own screens against the stand-in server, keys as a user presses them.
	public class FarmTests
	{
		/// <summary>
		/// Read on each use, so it follows whichever FarmScreen instance is current.
		/// </summary>
		private static FarmScreen Farm { get { return FarmScreen.GetInstance(); } }

		/// <summary>
		/// Plot i is item i of the roster; the tests read its fields as that plot's state.
		/// </summary>
		private static CharacterData Plot(int i) { return MonsterRoster.GetInstance().GetItem(i); }

		/// <summary>
		/// Reads a private int instance field of the current FarmScreen by name; a missing or
		/// non-int field fails with an exception.
		/// </summary>
		private static int Private(string field)
		{
			return (int)typeof(FarmScreen).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Farm);
		}

		private static void EnterFarm()
		{
			// The area list's static selectedIndex; -2 is pressed until it reaches 1, then -5
			// enters that area.
			FieldInfo area = typeof(App.Buddy.Screens.AreaSelectScreen).GetField("selectedIndex", BindingFlags.NonPublic | BindingFlags.Static);
			while ((int)area.GetValue(null) != 1) GameDriver.Key(-2);
			GameDriver.Key(-5);
			// Waits, with a timeout of 20000, for the farm title, a filled roster and mode 101.
			TestEmulator.Until(() => GameSession.Title == "FARM_SCREEN" && MonsterRoster.GetInstance().Count > 0 && Farm.ActiveMode == 101, 20000);
			System.Threading.Thread.Sleep(1000);
		}

		private static void LeaveFarm()
		{
			// A mode between 1 and 99 is left with -7 first, the same check Tool makes.
			if (Farm.ActiveMode > 0 && Farm.ActiveMode < 100) GameDriver.Key(-7);
			while (Farm.MainContainer.FindFocusedIndex() < 0) GameDriver.Key(-4);
			GameDriver.Key(-7);
			// -7 with the container focused brings up a popup, and -5 confirms it, which leads
			// back to the area list.
			TestEmulator.Until(() => App.Me.Screens.GameScreen.ActivePopup != null);
			GameDriver.Key(-5);
			TestEmulator.Until(() => GameSession.Title == "AREA_SELECT_SCREEN");
		}

		// Picks tool i of the tool bar (host: dig, seed bag, water, clean, harvest, neighbours).
		private static void Tool(int i)
		{
			if (Farm.ActiveMode > 0 && Farm.ActiveMode < 100) GameDriver.Key(-7);
			// The private tool bar is read by reflection so its focused index can be compared with
			// i.
			var bar = (App.Me.Screens.Container)typeof(FarmScreen).GetField("toolBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Farm);
			while (Farm.MainContainer.FindFocusedIndex() < 0 || bar.FindFocusedIndex() < i) GameDriver.Key(-4);
			while (bar.FindFocusedIndex() > i) GameDriver.Key(-3);
			GameDriver.Key(-5);
			// For any tool but 1, the tool counts as taken once the bar is no longer the
			// container's first child or the container is empty; PlantSeedFromSeedBag and
			// FarmShopListsTabsAndBuys wait on the seed menu themselves.
			if (i != 1) TestEmulator.Until(() => Farm.MainContainer.GetChildCount() == 0 || Farm.MainContainer.GetChild(0) != bar);
		}

		// Moves the cursor to plot i and uses the tool on it.
		private static void Use(int i)
		{
			while (Private("selectedPlot") % 4 > i % 4) GameDriver.Key(-3);
			while (Private("selectedPlot") % 4 < i % 4) GameDriver.Key(-4);
			while (Private("selectedPlot") / 4 != i / 4) GameDriver.Key(-2);
			// The loops above have matched selectedPlot to i on a grid four wide, column i % 4 and
			// row i / 4, so plot 6 is column 2 of row 1.
			GameDriver.Key(-5);
		}

		[Fact]
		public void EnterOwnFarm()
		{
			GameSession.LogIn(fresh: true);
			EnterFarm();
			// A fresh account has six plots, 50000 in Position and 5 in Index; plot 0 has Kind 1
			// and plot 4 Kind 0.
			Assert.Equal(6, (sbyte)MonsterRoster.GetInstance().Count);
			Assert.True(MonsterRoster.GetInstance().IsDirty);
			Assert.Equal(50000L, GameState.CurrentPlayer.Position);
			Assert.Equal(5, GameState.CurrentPlayer.Index);
			Assert.Equal(1, Plot(0).Kind);
			Assert.Equal(0, Plot(4).Kind);
			// Leaving and entering again checks that the farm loads a second time.
			LeaveFarm();
			EnterFarm();
		}

		[Fact]
		public void ToolsChangePlotsMoneyAndXp()
		{
			GameSession.LogIn(fresh: true);
			EnterFarm();
			// Width grows with the jobs below and is checked at the end.
			int xp = GameState.CurrentPlayer.Width;
			// Tool 4 turns plot 0's Kind negative, tool 3 used twice on plot 2 clears Luck and
			// then Stamina, tool 2 sets FrameLimit, and tool 0 brings plot 0's Kind back to 0.
			Tool(4);
			Use(0);
			TestEmulator.Until(() => Plot(0).Kind < 0);
			Tool(3);
			Use(2);
			TestEmulator.Until(() => (sbyte)Plot(2).Luck == 0);
			Use(2);
			TestEmulator.Until(() => (sbyte)Plot(2).Stamina == 0);
			Tool(2);
			Use(2);
			TestEmulator.Until(() => Plot(2).FrameLimit > 0);
			Tool(0);
			Use(0);
			TestEmulator.Until(() => Plot(0).Kind == 0);
			// The title check below divides Width by Scale: with a Width of 300 and a Scale of
			// 1200, Version must be 2500, that is 25%.
			Assert.True(GameState.CurrentPlayer.Width > xp);
			// The title's "Lv.5 : n%" is the way to the next level, in hundredths of a percent.
			TestEmulator.Until(() => GameState.CurrentPlayer.Version == GameState.CurrentPlayer.Width * 10000 / GameState.CurrentPlayer.Scale);
		}
	

		[Fact]
		public void PlantSeedFromSeedBag()
		{
			GameSession.LogIn(fresh: true);
			EnterFarm();
			Tool(1);
			TestEmulator.Until(() => Farm.MainMenu != null && Farm.MainMenu.GetChildCount() > 0 && Farm.MainContainer.GetChildCount() > 0);
			while (Farm.MainContainer.FindFocusedIndex() < 0) GameDriver.Key(-4);
			GameDriver.Key(-5);
			// Mode 9 with an empty container is the plot cursor for planting.
			TestEmulator.Until(() => Farm.ActiveMode == 9 && Farm.MainContainer.GetChildCount() == 0);
			Use(4);
			TestEmulator.Until(() => Plot(4).Kind == 1);
			Assert.Equal("Cà rốt", Plot(4).DisplayName);
			Assert.True((sbyte)Plot(4).Stage < 5);
			// After eleven minutes on the clock, leaving and entering reloads the plot, whose
			// Stage is then 5.
			GameSession.AdvanceClock(System.TimeSpan.FromMinutes(11));
			LeaveFarm();
			EnterFarm();
			Assert.Equal(5, (sbyte)Plot(4).Stage);
		}

		[Fact]
		public void BuyPlot()
		{
			GameSession.LogIn(fresh: true);
			EnterFarm();
			Tool(2);
			// Plot 6 is past the six owned plots, so the press brings up a popup whose
			// confirmation adds a seventh plot for 1000.
			Use(6);
			TestEmulator.Until(() => App.Me.Screens.GameScreen.ActivePopup != null);
			System.Threading.Thread.Sleep(500);
			GameDriver.Key(-5);
			TestEmulator.Until(() => (sbyte)MonsterRoster.GetInstance().Count == 7 && GameState.CurrentPlayer.Position == 49000L);
		}
	

		private static string Note(int plot)
		{
			// Static per-plot message lines; a plot's lines are joined with spaces, and null means
			// that plot has no message.
			string[][] lines = (string[][])typeof(FarmScreen).GetField("messageLines", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			return lines[plot] == null ? null : string.Join(" ", lines[plot]);
		}

		[Fact]
		public void ActionsNotAllowedAreRefused()
		{
			GameSession.LogIn(fresh: true);
			EnterFarm();
			Tool(4);
			Use(2);
			TestEmulator.Until(() => Note(2) != null);
			// Tool 4 on plot 2 is refused with text 111.
			Assert.Equal(App.Game.Farm.Messages.GameMessageHub.GetText(111), Note(2));
			Tool(2);
			Use(3);
			// Plot 3 is not marked busy by tool 2.
			Assert.False(((bool[])typeof(FarmScreen).GetField("plotBusy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Farm))[3]);
			Use(4);
			TestEmulator.Until(() => Note(4) != null);
			Assert.Equal("Chưa có cây để tưới", Note(4));
		}
	

		[Fact]
		public void VisitNeighbourAndGoHome()
		{
			GameSession.LogIn(fresh: true);
			// The clock is moved on before entering.
			GameSession.AdvanceClock(System.TimeSpan.FromMinutes(20));
			EnterFarm();
			Tool(5);
			TestEmulator.Until(() => App.Me.Screens.GameScreen.ActivePopup != null);
			System.Threading.Thread.Sleep(500);
			GameDriver.Key(-2);
			GameDriver.Key(-5);
			TestEmulator.Until(() => Farm.OptionsMenu != null);
			GameDriver.Key(-5);
			// The neighbour's farm has loaded once the roster is no longer dirty, PreviousPlayer's
			// Id is 13 and the mode is 101.
			TestEmulator.Until(() => !MonsterRoster.GetInstance().IsDirty && GameState.PreviousPlayer.Id == 13 && Farm.ActiveMode == 101);
			// The neighbour's scenery, read each time: its message (89, FarmScene.EnterScene) comes after the farm's (96), which the wait above looks at.
			FieldInfo decorations = typeof(App.Dispatch.FarmScene).GetField("decorations", BindingFlags.NonPublic | BindingFlags.Static);
			TestEmulator.Until(() => decorations.GetValue(null) is java.util.Vector scenery && scenery.size() == 4 && ((App.Game.Views.OffsetSprite)scenery.elementAt(3)).Image != null);
			System.Threading.Thread.Sleep(1000);
			Tool(4);
			Use(0);
			// Tools on the neighbour's plots set Speed, Mode and Variant to 1.
			TestEmulator.Until(() => (sbyte)Plot(0).Speed == 1);
			Tool(1);
			Use(2);
			TestEmulator.Until(() => (sbyte)Plot(2).Mode == 1);
			Tool(0);
			Use(2);
			TestEmulator.Until(() => (sbyte)Plot(2).Variant == 1);
			GameDriver.Key(-7);
			GameDriver.Key(-7);
			TestEmulator.Until(() => App.Me.Screens.GameScreen.ActivePopup != null);
			GameDriver.Key(-5);
			// Back home, the roster is dirty again and plot 0 has Kind 1.
			TestEmulator.Until(() => MonsterRoster.GetInstance().IsDirty && Plot(0).Kind == 1);
		}
	

		// Buys the focused shop item as a user does: view, buy, quantity, pay in money, confirm.
		private static void Buy(string quantity)
		{
			GameDriver.Key(-6);
			TestEmulator.Until(() => App.Me.Screens.GameScreen.ActivePopup != null);
			GameDriver.Key(-5);
			TestEmulator.Until(() => App.Me.Screens.GameScreen.ActivePopup is App.Me.Screens.SelectionPanel);
			// The quantity is typed on the game thread; the three -5 presses, half a second apart,
			// then take it through payment and confirmation.
			TestEmulator.OnGame(() => ((App.Me.Screens.SelectionPanel)App.Me.Screens.GameScreen.ActivePopup).Input.SetText(quantity));
			for (int i = 0; i < 3; i++)
			{
				GameDriver.Key(-5);
				System.Threading.Thread.Sleep(500);
			}
		}

		private static void Pause()
		{
			System.Threading.Thread.Sleep(700);
		}

		private static int ShopList(int tab)
		{
			var list = App.Buddy.Screens.ShopScreen.itemLists[tab];
			// A tab that has not loaded yet counts as 0.
			return list == null ? 0 : list.size();
		}

		[Fact]
		public void FarmShopListsTabsAndBuys()
		{
			GameSession.LogIn(fresh: true);
			EnterFarm();
			while (Farm.MainContainer.FindFocusedIndex() < 0) GameDriver.Key(-4);
			GameDriver.Key(-6);
			TestEmulator.Until(() => Farm.OptionsMenu != null);
			GameDriver.Key(-5);
			TestEmulator.Until(() => GameSession.Title == "SHOP_SCREEN");
			GameDriver.Key(-5);
			TestEmulator.Until(() => ShopList(0) == 5);
			// Buying 5000 brings up a modal popup and leaves the money at 50000.
			Buy("5000");
			TestEmulator.Until(() => App.Me.Screens.GameScreen.ActivePopup != null && App.Me.Screens.GameScreen.ActivePopup.Modal);
			Assert.Equal(50000L, GameState.CurrentPlayer.Position);
			GameDriver.Key(-5);
			GameDriver.Key(-7);
			GameDriver.Key(-2);
			GameDriver.Key(-5);
			TestEmulator.Until(() => ShopList(1) == 3);
			GameDriver.Key(-7);
			GameDriver.Key(-2);
			GameDriver.Key(-2);
			GameDriver.Key(-5);
			TestEmulator.Until(() => ShopList(2) == 2);
			Buy("1");
			// One item from the third tab costs 30, taking 50000 to 49970.
			TestEmulator.Until(() => GameState.CurrentPlayer.Position == 49970L);
			GameDriver.Key(-5);
			GameDriver.Key(-7);
			GameDriver.Key(-7);
			TestEmulator.Until(() => GameSession.Title == "FARM_SCREEN");
			System.Threading.Thread.Sleep(1000);
			Tool(1);
			// The seed menu now has two entries, and the second one, the one just bought, is
			// planted on plot 2.
			TestEmulator.Until(() => Farm.MainMenu != null && Farm.MainMenu.GetChildCount() == 2 && Farm.MainContainer.GetChildCount() > 0);
			while (Farm.MainContainer.FindFocusedIndex() < 0 || Farm.MainMenu.FindFocusedIndex() < 1) GameDriver.Key(-4);
			GameDriver.Key(-5);
			TestEmulator.Until(() => Farm.ActiveMode == 9 && Farm.MainContainer.GetChildCount() == 0);
			Use(2);
			TestEmulator.Until(() => (sbyte)Plot(2).Attack != 0);
		}
	

		[Fact]
		public void BarnSellsOneKindAndAll()
		{
			GameSession.LogIn(fresh: true);
			EnterFarm();
			while (Farm.MainContainer.FindFocusedIndex() < 0) GameDriver.Key(-4);
			GameDriver.Key(-6);
			TestEmulator.Until(() => Farm.OptionsMenu != null);
			GameDriver.Key(-2);
			GameDriver.Key(-5);
			TestEmulator.Until(() => GameSession.Title == "SHOP_SCREEN" && ShopList(0) == 1);
			Pause();
			GameDriver.Key(-5);
			Pause();
			GameDriver.Key(-5);
			TestEmulator.Until(() => App.Me.Screens.GameScreen.ActivePopup is App.Me.Screens.SelectionPanel);
			TestEmulator.OnGame(() => ((App.Me.Screens.SelectionPanel)App.Me.Screens.GameScreen.ActivePopup).Input.SetText("4"));
			Pause();
			GameDriver.Key(-5);
			// Selling 4 takes the money from 50000 to 50024, 6 each, and leaves 6 of that kind.
			TestEmulator.Until(() => GameState.CurrentPlayer.Position == 50024L);
			Pause();
			Assert.Equal(6, ((App.Game.Views.ImagePanel)App.Buddy.Screens.ShopScreen.itemLists[0].elementAt(0)).Amount);
			GameDriver.Key(-5);
			GameDriver.Key(-6);
			Pause();
			GameDriver.Key(-5);
			// -6 sells the other 6: 50024 + 6 × 6 = 50060, and the list is empty.
			TestEmulator.Until(() => GameState.CurrentPlayer.Position == 50060L && ShopList(0) == 0);
			Pause();
		}
	}
}
