using System.Runtime.CompilerServices;
using App.Client;
using App.Dialogs;
using App.Dispatch;
using App.Effects;
using App.Game.Farm.Messages;
using App.Game.Views;
using App.Me.Screens;
using IKVM.Attributes;
using java.util;
using vn.me.core;
using vn.me.Ui;

#pragma warning disable CS0109

namespace App.Game.Sprites {
	// The player's home (PROFILE_SCREEN, scene 29): the home scene with the people in it, the Menu (Thoát: back to the hub),
	// the door lock (visitors in or out) and the wardrobe (OpenPanel). Its static helpers keep the lists of
	// items chosen in the shop and trade screens.
	[SourceFile(null)]
	public sealed class HomeScreen : GameScreen {
		// The next return to the home keeps what it shows (no new request).
		public static bool SkipRefresh;

		// The item waiting to be given in the trade screen.
		public static ShopItem PendingItem;

		// The items worn when the home was opened.
		private static Vector savedItems;

		// Whether the door is locked.
		private static bool locked;

		private MenuCommand menuCommand;

		private MenuCommand lockCommand;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HomeScreen() : base(true) {
			Title = "PROFILE_SCREEN";
			FarmScene.ConfigureDisplay(this);
			FarmScene.LoadScene((byte)29);
			// The scene's origin sits 160 pixels left of and above the canvas centre.
			FarmScene.SetCameraOffset(BaseCanvas.CenterX - 160, BaseCanvas.CenterY - 160);
			MenuCommand.StaticInit();
			LeftCommand = menuCommand = new MenuCommand(0, GameMessageHub.GetText(37), this);
			// This must run after LeftCommand is set; it picks the right soft key for the current
			// owner and lock state.
			UpdateLockCommand();
		}

		// The right soft key locks or unlocks the door, as it stands now, in one's own home (the owner of 9/2);
		// in another's home it takes the player back to his own.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateLockCommand() {
			MenuCommand.StaticInit();
			// The label names the action the key will take, not the state. So while locked it
			// offers "Mở cửa", and it is rebuilt whenever locked flips.
			lockCommand = GameState.PendingCount != GameState.CurrentPlayer.Id ? new MenuCommand(2, GameMessageHub.GetText(319), this) : new MenuCommand(1, locked ? "Mở cửa" : "Khóa cửa", this);
			RightCommand = lockCommand;
			GameMenu.DefaultRightCommand = lockCommand;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Receive(object obj) {
			// obj must be an object[] whose first element is a MenuCommand, or the casts throw.
			MenuCommand command = (MenuCommand)((object[])obj)[0];
			if (command == menuCommand) {
				Vector items = new Vector();
				items.addElement(new MenuCommand(4, GameMessageHub.GetText(15), this));
				ShowOptions(items, 0);
				return;
			}
			if (command.Code == 4) {
				AlertBox.ShowWithActions(GameMessageHub.GetText(86), new MenuCommand(5, GameMessageHub.GetText(59), this), MenuCommand.CancelInstance);
				return;
			}
			// Out to the hub as the map's Thoát does (MapScreen): the room left (9/3), the scene let go.
			if (command.Code == 5) {
				AlertBox.ShowDefaultNotice();
				GameClient.SendTradeRequest(GameState.SelectedId, GameState.CurrentPlayer.Id);
				GameState.State = 0;
				StripeBackdrop backdrop = new StripeBackdrop();
				backdrop.Stop();
				Animations.addElement(backdrop);
				FarmScene.ResetSelections();
				App.Buddy.Screens.ShopScreen.ClearAll();
				FarmScene.ClearEntities();
				FarmScene.ResetScene();
				new App.Buddy.Screens.AreaSelectScreen().Navigate(0);
				return;
			}
			// This must come before the plain lockCommand test below. Otherwise the code-2 key in
			// another's home would toggle the lock instead of asking to go back.
			if (command == lockCommand && command.Code == 2) {
				AlertBox.ShowWithActions(GameMessageHub.GetText(325), new MenuCommand(3, GameMessageHub.GetText(59), this), MenuCommand.CancelInstance);
				return;
			}
			if (command.Code == 3) {
				MenuHandler.ProcessEvent(GameState.CurrentPlayer);
				return;
			}
			if (command == lockCommand) {
				// locked is static, so it outlives this screen and is shown again by the next
				// HomeScreen. It flips here before the request is sent, and nothing here puts it
				// back.
				locked = !locked;
				GameClient.SendFlagRequest(GameState.SelectedId, locked);
				// This builds a new lockCommand, so the old instance no longer matches the
				// identity test above.
				UpdateLockCommand();
				return;
			}
			if (command.Code == -6 || command.Code == -5) {
				HandleSubmit(this, command.Code);
				return;
			}
			// This is reached only when no code above matched.
			if (command.Data is ShopItem) {
				Actor.y.a((ShopItem)command.Data);
				return;
			}
			base.Receive(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool HandleKey(int type, int key) {
			if (base.HandleKey(type, key)) {
				return true;
			}
			GameMenu.SetDirectionState(type, key);
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Show() {
			base.Show();
			GameMenu.CurrentScreen = this;
			GameMenu.DefaultLeftCommand = menuCommand;
			GameMenu.DefaultRightCommand = lockCommand;
			FarmScene.UpdateLayoutOffsets();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Update() {
			base.Update();
			GameMenu.ProcessDirectionKeys();
			FarmScene.UpdateEntities();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PaintBackground() {
			FarmScene.ClearBackdrop();
			FarmScene.DrawBackground();
			FarmScene.DrawEntities();
			FarmScene.DrawOverlays();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Render() {
			if (FarmScene.TilesLoaded) {
				base.Render();
			}
		}

		// The chat line of a map screen: -6 (its text changed) shows the line once it holds text and takes the emptied line away,
		// as GameScreen does; -5 opens the smileys. The line's own fire (-2, GameScreen) sends it.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void HandleSubmit(GameScreen screen, int code) {
			TextField input = screen.InputBox;
			if (input == null) {
				return;
			}
			if (code == -5) {
				ChooserScreen.InitSelectionStatics();
				screen.ShowPopup(new ChooserScreen(input));
				return;
			}
			bool shown = screen.MainContainer.ContainsChild(input);
			// Empty text while shown hides the line, and text while hidden shows and focuses it.
			// Any other case leaves it as it is.
			if (java.lang.String.instancehelper_length(input.GetText()) == 0 && shown) {
				input.Visible = false;
				screen.RemoveWidget(input);
			} else if (java.lang.String.instancehelper_length(input.GetText()) > 0 && !shown) {
				input.Visible = true;
				screen.AddWidget(input);
				input.Focus();
			}
		}

		// Adds the item to the list, or takes it out when it is there (the same item or one with its key); one item
		// per category when single. ShowOverlay tells whether the item is in the list (worn) now.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AddOrToggleItem(Vector items, ShopItem item, bool single) {
			// The loop walks backward so that removeElementAt does not shift an unvisited element
			// into the current index.
			for (int i = items.size() - 1; i >= 0; i--) {
				ShopItem other = (ShopItem)items.elementAt(i);
				// With a null Key, only the same instance counts as a match.
				if (other == item || (item.Key != null && java.lang.String.instancehelper_equals(item.Key, other.Key))) {
					items.removeElementAt(i);
					item.ShowOverlay = false;
					return;
				}
			}
			// Every item of the same category goes, so afterwards the list holds exactly one of
			// that category. For example, [hat A, shirt B] plus hat C gives [shirt B, hat C].
			if (single) {
				for (int i = items.size() - 1; i >= 0; i--) {
					ShopItem other = (ShopItem)items.elementAt(i);
					if (other.Category == item.Category) {
						other.ShowOverlay = false;
						items.removeElementAt(i);
					}
				}
			}
			items.addElement(item);
			item.ShowOverlay = true;
		}

		// Remembers what the player wears now.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RefreshSavedItems() {
			// A new Vector, so later adds or removes on the worn list leave this copy unchanged;
			// the items themselves are shared.
			savedItems = new Vector();
			// With no actor or no worn list, this stays empty.
			if (Actor.y != null && Actor.y.r != null) {
				for (int i = 0; i < Actor.y.r.size(); i++) {
					savedItems.addElement(Actor.y.r.elementAt(i));
				}
			}
		}

		// The wardrobe (8/3): in the warehouse (its Thời trang / Vật phẩm tabs) the items are its rows; at home the trade screen
		// shows them, in its wardrobe mode for Thời trang (ProfileOpen): what the player wears is the list it toggles (saved with
		// 108/8/4, put back on cancel); in its items mode for Vật phẩm (an item used with 108/8/4); an item can be thrown away (108/8/9).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void OpenPanel(Vector items) {
			// Inside the warehouse only list 0 is replaced and the view redrawn; no new screen
			// opens.
			if (BaseCanvas.CurrentScreen is App.Buddy.Screens.ShopScreen) {
				App.Buddy.Screens.ShopScreen.itemLists[0] = items;
				((App.Buddy.Screens.ShopScreen)BaseCanvas.CurrentScreen).RefreshView();
				return;
			}
			// Mode 1 is used when ProfileOpen is set, mode 5 otherwise.
			App.Buddy.Screens.TradeScreen wardrobe = new App.Buddy.Screens.TradeScreen(GameMenu.ProfileOpen ? (byte)1 : (byte)5);
			wardrobe.SetItems(items);
			wardrobe.SetAllItems(Actor.y.r);
			((AlertBox)wardrobe).Activate(true);
		}
	}
}
