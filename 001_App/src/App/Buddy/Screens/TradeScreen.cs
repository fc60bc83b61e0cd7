/*
 * A modal side panel that slides in from the right edge and lists friends or shop items, with its
 * behaviour chosen by the Mode byte given to the constructor. SetItems builds one 60-pixel cell
 * per entry (skipping the current player in modes 0 and 3) for modes 0, 1, 2, 3 and 5, while
 * SetItemsForId builds a panel list for mode 4; both end in ShowList, which adds the list and
 * activates the screen. Every command created here names this screen as its callback, so menu
 * picks come back through Receive, which routes them by Mode to one handler per mode. Close only
 * moves the target position off-screen, and Animate removes the popup once the panel has slid past
 * the edge.
 */
using game.platform;
using App.Client;
using App.Dialogs;
using App.Dispatch;
using App.Game.Farm.Messages;
using App.Game.Sprites;
using App.Game.Views;
using App.Me.Messaging;
using App.Me.Screens;
using App.Screens;
using App.Widgets.Animation;
using vn.me.Callbacks;
using vn.me.Geometry;
using vn.me.Ui;
using vn.me.core;
using Integer = java.lang.Integer;
using Vector = java.util.Vector;

namespace App.Buddy.Screens
{
	public sealed class TradeScreen : AlertBox, IDataCallback
	{
		/// <summary>
		/// Mode selects the width, commands, cell content and the handler Receive uses; modes 0 to
		/// 5 are handled, and any other value gets width 70, no right command and no handler.
		/// </summary>
		public byte Mode;

		/// <summary>
		/// Source entries for the list; in modes 1, 2 and 5 each entry has a list cell at the same
		/// index, which RemoveItemByKey and HandleSellCommand depend on when they remove both
		/// together.
		/// </summary>
		private Vector items;

		private Container list;

		private RichText textPainter;

		private int rowHeight;

		private int margin;

		/// <summary>
		/// Index of the cell the current action applies to; modes 0 and 2 set it from
		/// FindFocusedIndex before showing options, and later steps read the cell at it or focus it
		/// again.
		/// </summary>
		private int selectedIndex;

		private int tileWidth;

		/// <summary>
		/// Static, so the width chosen by the latest constructor stays in place until another
		/// constructor sets it.
		/// </summary>
		private static int panelWidth;

		/// <summary>
		/// Entries chosen in this session: friends taken out in mode 0, or items toggled in mode 1;
		/// SetAllItems makes it the caller's own vector rather than a copy.
		/// </summary>
		private Vector selectedItems;

		/// <summary>
		/// Snapshot of the selection taken by SetAllItems, used by HandleGiftCommand to put the
		/// selection back when changes are discarded.
		/// </summary>
		private Vector originalItems;

		/// <summary>
		/// Set by Close; once true, Receive drops every further command while the panel slides
		/// away.
		/// </summary>
		private bool closing;

		/// <summary>
		/// Set on the first item toggle in HandleGiftCommand, so closing then asks for
		/// confirmation.
		/// </summary>
		private bool changed;

		/// <summary>
		/// In mode 2 holds the ShopItem being bought; in mode 3 holds the focused widget that the
		/// option commands act on.
		/// </summary>
		private object selectedObject;

		private bool scrollable;

		/// <summary>
		/// In mode 4 first a holder whose SelectCommand (code 3, with the group id as Data) is
		/// handed to the dialog input, then the dialog's own input field whose text is read on
		/// confirm.
		/// </summary>
		private TextField amountField;

		/// <summary>
		/// When true, Animate refreshes every cell's image; mode 0 turns it off for more than 20
		/// entries and uses fixed icons instead.
		/// </summary>
		private bool loadImages;

		private static int cellWidth;

		/// <summary>
		/// The item whose per-item menu was opened in modes 1 and 5, kept for the details and
		/// removal steps that follow.
		/// </summary>
		private object pendingItem;

		/// <summary>
		/// ResetDefaults runs before the widths are set; cellWidth is the background tile's width
		/// less the icon padding on both sides.
		/// </summary>
		static TradeScreen()
		{
			AlertBox.ResetDefaults();
			panelWidth = 100;
			cellWidth = Assets.Images.pr.getWidth() - (Theme.IconPadding << 1);
		}

		/// <summary>
		/// Empty body; the static fields are set by the static constructor on first use of the
		/// type.
		/// </summary>
		public static void Initialize()
		{
		}

		public TradeScreen(byte b)
		{
			// Goes through sbyte, so a byte of 128 or more becomes negative, matches no case and
			// gets the default width.
			int mode = (sbyte) b;
			this.items = new Vector();
			this.list = new Container();
			this.selectedItems = new Vector();
			this.originalItems = new Vector();
			this.closing = false;
			this.changed = false;
			this.Mode = (byte) mode;
			this.Modal = true;
			// The default label comes before case 4 here, but C# matches on value, so mode 4 still
			// reaches its own branch.
			switch (mode)
			{
				case 0:
				case 3:
					panelWidth = 100;
					break;
				default:
					panelWidth = 70;
					break;
				case 4:
					// Caps the width at 130; on narrower screens it leaves the icon padding on
					// each side, e.g. a 120-wide screen with padding 4 gives 112.
					if (BaseCanvas.ScreenWidth > 130)
						panelWidth = 130;
					else
						panelWidth = BaseCanvas.ScreenWidth - (Theme.IconPadding << 1);
					break;
			}
			// Starts at x equal to the screen width, fully off the right edge, one pixel down and
			// clear of the footer; TargetX is the slide-in destination flush with the right edge.
			this.SetBounds(BaseCanvas.ScreenWidth, 1, panelWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - 2);
			this.TargetX = BaseCanvas.ScreenWidth - panelWidth;
			// items is still empty here, so size() - 1 is -1 and any non-negative Coins value ends
			// as 0.
			this.selectedIndex = GameState.Coins;
			if (this.selectedIndex > this.items.size() - 1)
			{
				this.selectedIndex = 0;
			}
			this.textPainter = Assets.TextPainter;
			// Row height is one icon plus one text line.
			this.rowHeight = Assets.Images.oy.getHeight() + Assets.TextPainter.GetHeight();
			this.margin = 3;
			this.tileWidth = Assets.Images.pr.getWidth();
			// Each right command has code 0, which every handler treats as the request to close;
			// mode 4 also gets a left command with code 6 that opens its options.
			switch ((sbyte) this.Mode)
			{
				case 0:
				case 5:
					this.RightCommand = new MenuCommand(0, GameMessageHub.GetText(11), this);
					break;
				case 1:
				case 2:
				case 3:
					this.RightCommand = new MenuCommand(0, GameMessageHub.GetText(46), this);
					break;
				case 4:
					this.RightCommand = new MenuCommand(0, GameMessageHub.GetText(11), this);
					this.LeftCommand = new MenuCommand(6, GameMessageHub.GetText(37), this);
					break;
			}
			this.closing = false;
			this.loadImages = true;
		}

		/// <summary>
		/// Replaces all content and rebuilds the list for the current mode; for mode 4 the old
		/// content is removed and nothing is shown, as that mode uses SetItemsForId.
		/// </summary>
		public void SetItems(Vector v)
		{
			this.items = v;
			this.ClearChildren();
			if (this.list != null)
			{
				this.list.ClearChildren();
				this.list = null;
			}
			this.list = new Container(0, 1, this.Width - (Theme.IconPadding << 1), this.Height - (Theme.IconPadding << 1));
			int count = v.size();
			// The scroll height allows two spare rows of 60 pixels, the cell height from
			// CreateItemCell; e.g. 10 entries give 720.
			this.scrollable = count > 21;
			this.list.SetScrollMetrics(this.Width, (count + 2) * 60);
			switch ((sbyte) this.Mode)
			{
				case 0:
				{
					// Two fixed icons used in place of per-friend images when images are not
					// loaded.
					IImage defaultIcon = ImageLoader.a("/profile.dat", 58);
					IImage flaggedIcon = ImageLoader.a("/profile.dat", 57);
					// With more than 20 friends, loadImages stays off for the life of this screen,
					// so Animate never fetches per-friend images and the friend's Flags picks the
					// icon below.
					if (count > 20)
					{
						this.loadImages = false;
					}
					for (int index = 0; index < count; index++)
					{
						LazyImage friend = (LazyImage) this.items.elementAt(index);
						// The current player is left out, so here list cells do not line up with
						// items by index; later steps read the friend from each cell's command
						// Data instead.
						if (friend.Id != GameState.CurrentPlayer.Id)
						{
							// Registers the friend's key under its id in BuddyScreen.Registry
							// before the cell is made.
							MenuHandler.CacheById(BuddyScreen.Registry, friend.Id, friend.Key);
							BoardCell cell = this.CreateItemCell(cellWidth, friend.Key, null, new MenuCommand(4, GameMessageHub.GetText(247), this), (IListItem) friend, 0);
							if (!this.loadImages)
							{
								if ((sbyte) friend.Flags == 1)
								{
									((ScrollingLabel) cell).SetImage(flaggedIcon);
								}
								else
								{
									((ScrollingLabel) cell).SetImage(defaultIcon);
								}
							}
							this.list.AddChild(cell);
						}
					}
					this.ShowList();
					break;
				}
				case 1:
				{
					for (int index = 0; index < count; index++)
					{
						ShopItem item = (ShopItem) this.items.elementAt(index);
						MenuCommand selectCommand;
						// The select label follows ShowOverlay; HandleGiftCommand updates it the
						// same way after a toggle.
						if (item.ShowOverlay)
						{
							selectCommand = new MenuCommand(1, GameMessageHub.GetText(254), this);
						}
						else
						{
							selectCommand = new MenuCommand(1, GameMessageHub.GetText(255), this);
						}
						// Code 5 opens the per-item menu in HandleGiftCommand; mode 5 below uses
						// code 3 for the same role in HandleSellCommand.
						MenuCommand menuCommand = new MenuCommand(5, "Menu", this);
						this.list.AddChild(this.CreateItemCell(cellWidth, "", menuCommand, selectCommand, (IListItem) item, 1));
					}
					this.ShowList();
					break;
				}
				case 2:
				{
					for (int index = 0; index < count; index++)
					{
						ShopItem item = (ShopItem) this.items.elementAt(index);
						// Code 2 shows the item's info with place and buy actions; code 1 opens
						// the place-or-buy options.
						MenuCommand leftCommand = new MenuCommand(2, GameMessageHub.GetText(79), this);
						MenuCommand selectCommand = new MenuCommand(1, GameMessageHub.GetText(247), this);
						this.list.AddChild(this.CreateItemCell(cellWidth, "", leftCommand, selectCommand, (IListItem) item, 0));
					}
					this.ShowList();
					break;
				}
				case 3:
				{
					for (int index = 0; index < count; index++)
					{
						LazyImage friend = (LazyImage) this.items.elementAt(index);
						if (friend.Id != GameState.CurrentPlayer.Id)
						{
							MenuHandler.CacheById(BuddyScreen.Registry, friend.Id, friend.Key);
							MenuCommand selectCommand = new MenuCommand(4, GameMessageHub.GetText(247), this);
							this.list.AddChild(this.CreateItemCell(cellWidth, friend.Key, null, selectCommand, (IListItem) friend, 0));
						}
					}
					this.ShowList();
					break;
				}
				case 5:
				{
					for (int index = 0; index < count; index++)
					{
						MenuCommand selectCommand = new MenuCommand(1, GameMessageHub.GetText(255), this);
						ShopItem item = (ShopItem) this.items.elementAt(index);
						MenuCommand menuCommand = new MenuCommand(3, "Menu", this);
						this.list.AddChild(this.CreateItemCell(cellWidth, "", menuCommand, selectCommand, (IListItem) item, 1));
					}
					this.ShowList();
					break;
				}
			}
		}

		/// <summary>
		/// Only mode 4 shows a list here; other modes end with their content cleared and nothing
		/// added. The given id is stored as Data on the amount command and on each panel's select
		/// command.
		/// </summary>
		public void SetItemsForId(int i, Vector v)
		{
			this.items = v;
			this.ClearChildren();
			if (this.list != null)
			{
				this.list.ClearChildren();
				this.list = null;
			}
			Integer id = Integer.valueOf(i);
			this.amountField = new TextField();
			this.amountField.SelectCommand = new MenuCommand(3, GameMessageHub.GetText(59), this);
			this.amountField.SelectCommand.Data = id;
			this.list = new Container(0, 1, this.Width - (Theme.IconPadding << 1), this.Height - (Theme.IconPadding << 1));
			int count = v.size();
			this.scrollable = count > 21;
			this.list.SetScrollMetrics(this.Width, (count + 2) * 60);
			if ((sbyte) this.Mode == 4)
			{
				// When the current game screen shows status text, the panel moves down and shrinks
				// by one footer height.
				if (((GameScreen) BaseCanvas.CurrentScreen).StatusText != null)
				{
					this.TargetY += Theme.FooterHeight;
					this.Y2 = this.TargetY;
					this.Height -= Theme.FooterHeight;
				}
				// Replaces the Container made just above with the list ShopScreen.BuildList
				// returns; every child is then cast to GrainPanel.
				this.list = ShopScreen.BuildList(new Region(0, Theme.IconPadding, this.Width - (Theme.IconPadding << 1), this.Height - (Theme.IconPadding << 1)), v, null, new MenuCommand(1, GameMessageHub.GetText(140), this), null, Theme.ItemHeight);
				for (int index = this.list.GetChildCount(); --index >= 0; )
				{
					GrainPanel panel = (GrainPanel) this.list.GetChild(index);
					panel.State = 1;
					panel.SelectCommand.Data = id;
				}
				this.ShowList();
			}
		}

		/// <summary>
		/// Keeps the given vector as the live selection and copies its entries into originalItems,
		/// so later edits to selectedItems leave the snapshot as it was.
		/// </summary>
		public void SetAllItems(Vector v)
		{
			this.selectedItems = v;
			int count = this.selectedItems.size();
			this.originalItems.removeAllElements();
			for (int index = 0; index < count; index++)
			{
				this.originalItems.addElement(this.selectedItems.elementAt(index));
			}
		}

		/// <summary>
		/// Builds the option list for mode 0 or 3; for any other mode an empty list is still shown.
		/// </summary>
		private void ShowOptionsMenu()
		{
			Vector options = new Vector();
			switch ((sbyte) this.Mode)
			{
				case 0:
					options.addElement(new MenuCommand(10, GameMessageHub.GetText(53), this));
					options.addElement(new MenuCommand(3, GameMessageHub.GetText(79), this));
					options.addElement(new MenuCommand(5, GameMessageHub.GetText(258), this));
					break;
				case 3:
					options.addElement(new MenuCommand(1, GameMessageHub.GetText(327), this));
					options.addElement(new MenuCommand(5, GameMessageHub.GetText(79), this));
					options.addElement(new MenuCommand(6, GameMessageHub.GetText(54), this));
					break;
			}
			((GameScreen) BaseCanvas.CurrentScreen).ShowOptions(options, 2);
		}

		/// <summary>
		/// Builds one 60-pixel MessageItem cell and stores data on its select command, and on the
		/// left command when present, which is how handlers and Animate find the entry behind a
		/// cell. selectCommand must not be null, since its Data is set without a check.
		/// </summary>
		private BoardCell CreateItemCell(int width, string text, MenuCommand leftCommand, MenuCommand selectCommand, IListItem data, int unreadCount)
		{
			MessageItem.InitializeStatics3();
			MessageItem cell = new MessageItem(this, text, Assets.oh);
			cell.SetBounds(0, 0, width, 60);
			cell.LayoutMode = 32;
			cell.Anchor = 17;
			cell.ImageMode = 2;
			cell.Padding = 1;
			cell.selectedColor = 0;
			cell.SelectedFont = Assets.oh;
			cell.NormalFont = Assets.MetricsProvider;
			cell.SelectCommand = selectCommand;
			cell.SelectCommand.Data = data;
			cell.LeftCommand = leftCommand;
			cell.focusColor = -13538619;
			if (leftCommand != null)
			{
				leftCommand.Data = data;
			}
			cell.SetUnreadCount(unreadCount);
			return cell;
		}

		/// <summary>
		/// Walks from the end so a removal does not shift entries not yet visited; items and list
		/// children must match by index. After each removal focus moves to the cell now at that
		/// index, or to the last cell when the removed one was last, and it returns early once the
		/// list is empty.
		/// </summary>
		private void RemoveItemByKey(string key)
		{
			if (this.items != null)
			{
				int index = this.items.size();
				while (--index >= 0)
				{
					if (java.lang.String.instancehelper_equals(((ShopItem) this.items.elementAt(index)).Key, key))
					{
						this.items.removeElementAt(index);
						this.list.RemoveChild(this.list.GetChild(index));
						// Layout is redone after a removal so the remaining cells close the gap.
						this.list.SetLayoutMode(1);
						int count = this.list.GetChildCount();
						if (count == 0)
						{
							return;
						}
						if (index >= count)
						{
							this.list.GetChild(count - 1).Focus();
						}
						else
						{
							this.list.GetChild(index).Focus();
						}
					}
				}
			}
		}

		/// <summary>
		/// Padding, margin, spacing and navigation are set before the list is added; then the first
		/// cell gets focus and Activate runs, which also clears other popups.
		/// </summary>
		private void ShowList()
		{
			if (this.list != null)
			{
				this.list.Padding = (this.list.Margin = 0);
				this.list.Spacing = 2;
				this.list.SetLayoutMode(1);
				this.list.VerticallyScrollable = true;
				this.list.Navigating = true;
				this.AddChild(this.list);
				if (this.list.GetChildCount() > 0)
				{
					this.list.GetChild(0).Focus();
				}
				this.Activate(true);
			}
		}

		/// <summary>
		/// Does not remove the popup; it sets a target past the right edge, and Animate removes the
		/// popup once the panel's X2 passes the screen width. Receive ignores commands from this
		/// point.
		/// </summary>
		private void Close()
		{
			this.closing = true;
			this.TargetX = BaseCanvas.ScreenWidth + 1;
			// State 27 is checked here and in Activate, so the farm screen is updated on both
			// opening and closing.
			if ((sbyte) GameState.State == 27)
			{
				FarmScreen.GetInstance().RefreshMenuSelection();
			}
		}

		/// <summary>
		/// Other popups are cleared before the base activation; in state 27 the farm screen is then
		/// refreshed and its ActiveMode set to 3.
		/// </summary>
		public sealed override void Activate(bool b)
		{
			((GameScreen) BaseCanvas.CurrentScreen).ClearPopups();
			base.Activate(b);
			if ((sbyte) GameState.State == 27)
			{
				FarmScreen.GetInstance().Refresh();
				FarmScreen.GetInstance().ActiveMode = 3;
			}
		}

		public sealed override void Animate()
		{
			base.Animate();
			// Images are requested again on every Animate call for every cell, so ones that finish
			// loading later appear without a separate notice; mode 4 has no case and is skipped.
			if (this.loadImages)
			{
				int index = this.list.GetChildCount();
				BoardCell cell;
				switch ((sbyte) this.Mode)
				{
					case 0:
					case 3:
						while (--index >= 0)
						{
							cell = (BoardCell) this.list.GetChild(index);
							LazyImage friend = (LazyImage) cell.SelectCommand.Data;
							((ScrollingLabel) cell).SetImage(friend.GetImage());
						}
						break;
					case 1:
					case 2:
					case 5:
						while (--index >= 0)
						{
							cell = (BoardCell) this.list.GetChild(index);
							ShopItem item = (ShopItem) cell.SelectCommand.Data;
							((ScrollingLabel) cell).SetImage(Assets.a(item.ImageUrl, false));
						}
						break;
				}
			}
			// Completes Close: once the right edge X2 is off-screen and this panel is still the
			// active popup, it is removed.
			if (this.X2 > BaseCanvas.ScreenWidth && base.equals(GameScreen.ActivePopup))
			{
				((GameScreen) BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
			}
		}

		/// <summary>
		/// Saves the clip, limits drawing to the area two pixels inside the border, tiles the
		/// background image across, then restores the clip.
		/// </summary>
		public sealed override void PaintBackground()
		{
			int clipX = BaseCanvas.Graphics.getClipX();
			int clipY = BaseCanvas.Graphics.getClipY();
			int clipWidth = BaseCanvas.Graphics.getClipWidth();
			int clipHeight = BaseCanvas.Graphics.getClipHeight();
			BaseCanvas.Graphics.clipRect(2, 2, this.Width - 4, this.Height - 4);
			int width = this.Width;
			int tile = this.tileWidth;
			int tiles;
			// The -1 branch gives the same quotient as width / -1 without doing the division.
			if (tile == -1)
			{
				tiles = -width;
			}
			else
			{
				tiles = width / tile;
			}
			// One extra tile covers the leftover strip; e.g. width 100 and tile 40 give 2 + 1 = 3
			// tiles over 120 pixels.
			int tileCount = tiles + 1;
			for (int index = 0; index < tileCount; index++)
			{
				BaseCanvas.Graphics.drawImage(Assets.Images.pr, this.tileWidth * index, 0, 0);
			}
			BaseCanvas.Graphics.setClip(clipX, clipY, clipWidth, clipHeight);
		}

		/// <summary>
		/// obj is an object array whose first element is the MenuCommand that fired; it is routed
		/// to the handler for the current Mode.
		/// </summary>
		public void Receive(object obj)
		{
			if (this.closing)
			{
				return;
			}
			MenuCommand command = (MenuCommand) ((object[]) obj)[0];
			switch ((sbyte) this.Mode)
			{
				case 0:
					this.HandleFriendCommand(command);
					break;
				case 1:
					this.HandleGiftCommand(command);
					break;
				case 2:
					this.HandlePlaceCommand(command);
					break;
				case 3:
					this.HandleVisitCommand(command);
					break;
				case 4:
					this.HandleGroupCommand(command);
					break;
				case 5:
					this.HandleSellCommand(command);
					break;
			}
		}

		private void HandleFriendCommand(MenuCommand command)
		{
			switch (command.Code)
			{
				case 0:
					// The close request asks for confirmation only when friends were taken out:
					// code 6 then sends them and code 7 discards them.
					if (((this.selectedItems == null ? 0 : 1) & (this.selectedItems.size() > 0 ? 1 : 0)) != 0)
					{
						AlertBox.ShowWithActions(GameMessageHub.GetText(257), new MenuCommand(6, GameMessageHub.GetText(59), this), new MenuCommand(7, GameMessageHub.GetText(46), this));
						return;
					}
					this.Close();
					return;
				case 3:
					if (!this.items.isEmpty())
					{
						// Acts on the friend behind the cell at selectedIndex, which the code 4
						// step set from the focused cell.
						GameMessageHub.SendTargetId(((LazyImage) ((MessageItem) this.list.GetChild(this.selectedIndex)).SelectCommand.Data).Id);
						AlertBox.ShowDefaultNotice();
					}
					return;
				case 4:
					// Code 4 comes from a cell's select command; remembering the index lets the
					// option picks that follow act on that cell.
					this.selectedIndex = this.list.FindFocusedIndex();
					this.ShowOptionsMenu();
					return;
				case 5:
				{
					// selectedIndex is negative when no cell was focused, and then nothing is
					// taken out.
					if (this.selectedIndex < 0)
					{
						return;
					}
					// Moves the friend from the list into selectedItems; focus then goes to the
					// cell that slid into its place, or to the one before when the last cell went.
					this.selectedItems.addElement(((MessageItem) this.list.GetChild(this.selectedIndex)).SelectCommand.Data);
					this.list.RemoveChild(this.list.GetChild(this.selectedIndex));
					int count = this.list.GetChildCount();
					if (count == 0)
					{
						return;
					}
					if (this.selectedIndex < count)
					{
						this.list.GetChild(this.selectedIndex).Focus();
					}
					else
					{
						this.list.GetChild(this.selectedIndex - 1).Focus();
					}
					return;
				}
				case 6:
				{
					((GameScreen) BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
					// Copies the collected friends into an array for SendPlotIds, then empties
					// BuddyScreen.Pending before closing.
					int count = this.selectedItems.size();
					LazyImage[] removed = new LazyImage[count];
					for (int index = 0; index < count; index++)
					{
						removed[index] = (LazyImage) this.selectedItems.elementAt(index);
					}
					GameMessageHub.SendPlotIds(removed);
					BuddyScreen.Pending.removeAllElements();
					this.Close();
					return;
				}
				case 7:
					this.selectedItems.removeAllElements();
					((GameScreen) BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
					this.Close();
					return;
				case 10:
					if (!this.items.isEmpty())
					{
						((GameScreen) BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
						MenuHandler.ProcessEvent((LazyImage) ((MessageItem) this.list.GetChild(this.selectedIndex)).SelectCommand.Data);
					}
					return;
			}
		}

		/// <summary>
		/// Handles mode 1 commands: toggling items into selectedItems, confirming or undoing the
		/// changes on close, and showing details or removing one item through its menu.
		/// </summary>
		private void HandleGiftCommand(MenuCommand command)
		{
			switch (command.Code)
			{
				case 0:
					if ((sbyte) this.Mode == 2)
					{
						this.Close();
						return;
					}
					// Unsaved toggles lead to a confirmation whose code 2 sends the selection and
					// code 3 restores it.
					if (this.changed)
					{
						AlertBox.ShowWithActions(GameMessageHub.GetText(257), new MenuCommand(2, GameMessageHub.GetText(59), this), new MenuCommand(3, GameMessageHub.GetText(46), this));
						return;
					}
					this.Close();
					return;
				case 1:
				{
					this.changed = true;
					Widget selected = this.list.GetFocusedWidget(true);
					if (selected is MessageItem)
					{
						MessageItem cell = (MessageItem) selected;
						if (cell.SelectCommand == null || cell.SelectCommand.Data == null)
						{
							return;
						}
						ShopItem item = (ShopItem) cell.SelectCommand.Data;
						// A Restriction of -1 allows any player; any other value must equal the
						// player's Flags, otherwise a notice is shown and nothing is toggled.
						if ((sbyte) item.Restriction != (sbyte) GameState.CurrentPlayer.Flags && (sbyte) item.Restriction != -1)
						{
							AlertBox.ShowCommand(GameMessageHub.GetText(215), true);
							return;
						}
						// Toggles the item in selectedItems; the label is then read back from
						// ShowOverlay, so it follows the state the toggle leaves on the item.
						HomeScreen.AddOrToggleItem(this.selectedItems, item, true);
						if ((sbyte) this.Mode == 1)
						{
							if (item.ShowOverlay)
							{
								cell.SelectCommand.Label = GameMessageHub.GetText(254);
							}
							else
							{
								cell.SelectCommand.Label = GameMessageHub.GetText(255);
							}
						}
					}
					return;
				}
				case 2:
				{
					// Sends only the non-null keys of the selection, and only when at least one
					// exists, then reloads the current player from its Url; the panel closes in
					// every case.
					int count = this.selectedItems.size();
					Vector keys = new Vector();
					if (count > 0)
					{
						for (int index = 0; index < count; index++)
						{
							string key = ((ShopItem) this.selectedItems.elementAt(index)).Key;
							if (key != null)
							{
								keys.addElement(key);
							}
						}
						string[] keyArray = new string[keys.size()];
						if (keyArray.Length > 0)
						{
							for (int index = 0; index < keyArray.Length; index++)
							{
								keyArray[index] = (string) keys.elementAt(index);
							}
							GameMessageHub.SendStringList(keyArray);
							LazyImage player = GameState.CurrentPlayer;
							player.Load(player.Url);
						}
					}
					this.Close();
					((GameScreen) BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
					return;
				}
				case 3:
				{
					this.selectedItems.removeAllElements();
					// Restores the snapshot, but the loop runs from the end, so selectedItems gets
					// the original entries in reverse order before being passed to Actor.a with
					// the player's Flags.
					for (int index = this.originalItems.size(); --index >= 0; )
					{
						this.selectedItems.addElement(this.originalItems.elementAt(index));
					}
					Actor.a(this.selectedItems, (sbyte) GameState.CurrentPlayer.Flags);
					this.Close();
					((GameScreen) BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
					return;
				}
				case 4:
					if (this.pendingItem != null && this.pendingItem is ShopItem)
					{
						((ShopItem) this.pendingItem).ShowDetails(null, null, null);
					}
					return;
				case 5:
					if (command.Data != null)
					{
						// Remembers the item behind this menu for the details and removal steps;
						// nothing happens when the command carries no Data.
						this.pendingItem = command.Data;
						Vector options = new Vector();
						options.addElement(new MenuCommand(4, GameMessageHub.GetText(79), this));
						options.addElement(new MenuCommand(6, "Hủy bỏ", this));
						((GameScreen) BaseCanvas.CurrentScreen).ShowOptions(options, 0);
					}
					return;
				case 6:
					if (this.pendingItem != null)
					{
						AlertBox.ShowWithActions("Bạn muốn hủy ", new MenuCommand(7, "Ok", this), MenuCommand.CancelInstance);
					}
					return;
				case 7:
					((GameScreen) BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
					if (this.pendingItem != null && this.pendingItem is ShopItem)
					{
						string key = ((ShopItem) this.pendingItem).Key;
						// The key is sent and the item removed only when Actor.y.b returns false
						// for it; otherwise a notice is shown and the item stays.
						if (!Actor.y.b(key))
						{
							GameMessageHub.SendLookupByName(key);
							this.RemoveItemByKey(key);
						}
						else
						{
							AlertBox.ShowCommand("Không thể hủy đồ đang sử dụng", true);
						}
					}
					return;
			}
		}

		/// <summary>
		/// Handles mode 2 commands: choosing an item to place on the farm or buying it, where both
		/// paths can start from the options menu or from the item's info view.
		/// </summary>
		private void HandlePlaceCommand(MenuCommand command)
		{
			switch (command.Code)
			{
				case 0:
					FarmScene.ClearPendingItem();
					HomeScreen.PendingItem = null;
					this.Close();
					return;
				case 1:
				{
					// Both the index and the widget come from focus, so later steps can put focus
					// back on this cell.
					this.selectedIndex = this.list.FindFocusedIndex();
					Widget selected = this.list.GetFocusedWidget(true);
					if (selected is MessageItem)
					{
						Vector options = new Vector();
						MenuCommand placeCommand = new MenuCommand(3, GameMessageHub.GetText(256), this);
						placeCommand.Data = selected.SelectCommand.Data;
						MenuCommand buyCommand = new MenuCommand(4, GameMessageHub.GetText(28), this);
						buyCommand.Data = selected.SelectCommand.Data;
						options.addElement(placeCommand);
						options.addElement(buyCommand);
						((GameScreen) BaseCanvas.CurrentScreen).ShowOptions(options, 2);
						ListMenu optionsMenu = ((GameScreen) BaseCanvas.CurrentScreen).OptionsMenu;
						if (optionsMenu != null)
						{
							// Replaces the options menu's right command so dismissing it runs code
							// 6 here, which returns focus to the chosen cell.
							optionsMenu.RightCommand = new MenuCommand(6, GameMessageHub.GetText(46), this);
						}
					}
					return;
				}
				case 2:
					if (command.Data != null && command.Data is ShopItem)
					{
						ShopItem item = (ShopItem) command.Data;
						// Codes 8 and 9 close the info popup first and are then dispatched again
						// as codes 3 and 4.
						MenuCommand buyCommand = new MenuCommand(9, GameMessageHub.GetText(28), this);
						MenuCommand placeCommand = new MenuCommand(8, GameMessageHub.GetText(256), this);
						placeCommand.Data = item;
						buyCommand.Data = item;
						item.ShowInfo(false, placeCommand, buyCommand, null);
					}
					return;
				case 3:
				{
					// Focus returns to this panel and the chosen cell before the item is set as
					// pending in both FarmScene and HomeScreen.
					this.Focus();
					if (this.selectedIndex >= 0 && this.selectedIndex < this.list.GetChildCount())
					{
						this.list.GetChild(this.selectedIndex).Focus();
					}
					ShopItem item = (ShopItem) command.Data;
					FarmScene.SetPendingItem(item);
					HomeScreen.PendingItem = item;
					return;
				}
				case 4:
				{
					AlertBox.ShowDefaultNotice();
					ShopItem item = (ShopItem) command.Data;
					// Remembered because the code 5 step receives only the cost values, not the
					// item.
					this.selectedObject = item;
					MenuCommand confirmCommand = new MenuCommand(7, GameMessageHub.GetText(28), this);
					ShopScreen.ShowCostBreakdown(new int[]
					{
						item.Gold,
						item.Silver
					}, confirmCommand);
					return;
				}
				case 5:
				{
					((GameScreen) BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
					this.Focus();
					if (this.selectedIndex >= 0 && this.selectedIndex < this.list.GetChildCount())
					{
						this.list.GetChild(this.selectedIndex).Focus();
					}
					if (this.selectedObject != null && this.selectedObject is ShopItem)
					{
						ShopItem item = (ShopItem) this.selectedObject;
						// Data must be an Integer array of exactly two, or nothing is sent.
						// values[1] is narrowed to a signed byte, so only its low eight bits
						// count, e.g. 300 becomes 44.
						Integer[] values = (Integer[]) command.Data;
						if (values != null && values.Length == 2)
						{
							// The pending placement is cleared before the purchase is sent.
							FarmScene.ClearPendingItem();
							HomeScreen.PendingItem = null;
							int shopId = item.ShopId;
							int count = (sbyte) values[1].byteValue();
							// Message 108 carries two sub-code bytes, the shop id and the count;
							// an exception while writing is ignored and the message is still
							// handed to GameClient.Outbox.a.
							MessageWriter message = new MessageWriter(108);
							try
							{
								message.c().writeByte(8);
								message.c().writeByte(7);
								message.c().writeInt(shopId);
								message.c().writeByte(count);
							}
							catch (java.lang.Exception)
							{
							}
							GameClient.Outbox.a(message);
						}
					}
					return;
				}
				case 6:
					// Redraws the canvas only when an options menu is present, then returns focus
					// to the chosen cell.
					if (((GameScreen) BaseCanvas.CurrentScreen).OptionsMenu != null)
					{
						ListMenu.RefreshCanvas();
					}
					this.Focus();
					if (this.selectedIndex >= 0 && this.selectedIndex < this.list.GetChildCount())
					{
						this.list.GetChild(this.selectedIndex).Focus();
					}
					return;
				case 7:
				{
					MenuCommand payCommand = new MenuCommand(5, GameMessageHub.GetText(28), this);
					// Passes this command's Data on unchanged to code 5, which expects the
					// two-value array.
					payCommand.Data = command.Data;
					AlertBox.ShowWithActions(GameMessageHub.GetText(225), payCommand, MenuCommand.CancelInstance);
					return;
				}
				case 8:
					((GameScreen) BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
					// Changes the code on this same command and dispatches it again, so the code 3
					// step runs with the item still in Data.
					command.Code = 3;
					command.Dispatch(new object[]
					{
						command
					});
					return;
				case 9:
					((GameScreen) BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
					command.Code = 4;
					command.Dispatch(new object[]
					{
						command
					});
					return;
			}
		}

		/// <summary>
		/// Handles mode 3 commands; the option codes act on the widget that code 4 stored in
		/// selectedObject and do nothing while it is null.
		/// </summary>
		private void HandleVisitCommand(MenuCommand command)
		{
			switch (command.Code)
			{
				case 0:
					this.Close();
					return;
				case 1:
					if (this.selectedObject != null)
					{
						((GameScreen) BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
						MessageItem cell = (MessageItem) this.selectedObject;
						// Sets SkipRefresh and state 29 before handing the friend to
						// MenuHandler.ProcessEvent.
						HomeScreen.SkipRefresh = true;
						GameState.State = 29;
						MenuHandler.ProcessEvent((LazyImage) cell.SelectCommand.Data);
					}
					return;
				case 4:
					this.selectedObject = this.list.GetFocusedWidget(true);
					if (this.selectedObject == null)
					{
						return;
					}
					this.ShowOptionsMenu();
					return;
				case 5:
					if (this.selectedObject == null)
					{
						return;
					}
					GameMessageHub.SendTargetId(((LazyImage) ((MessageItem) this.selectedObject).SelectCommand.Data).Id);
					AlertBox.ShowDefaultNotice();
					return;
				case 6:
					if (this.selectedObject != null)
					{
						MenuHandler.ShowMessage(((LazyImage) ((Widget) this.selectedObject).SelectCommand.Data).Key);
					}
					return;
			}
		}

		/// <summary>
		/// Handles mode 4 commands: picking a listed entry, typing a number in a dialog, or sending
		/// a select request of -2.
		/// </summary>
		private void HandleGroupCommand(MenuCommand command)
		{
			switch (command.Code)
			{
				case 0:
					MenuItem.DefaultImage = null;
					this.Close();
					return;
				case 1:
				{
					Widget selected = this.list.GetFocusedWidget(true);
					if (selected == null)
					{
						return;
					}
					((GameScreen) BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
					// The focused widget must be a GrainPanel whose content is a MenuItem; the
					// trade request uses the old SelectedId, and only then does the item's Index
					// replace it.
					MenuItem menuItem = (MenuItem) ((GrainPanel) selected).content;
					GameClient.SendTradeRequest(GameState.SelectedId, GameState.CurrentPlayer.Id);
					GameClient.SendItemRequest(menuItem.Index);
					GameState.SelectedId = menuItem.Index;
					AlertBox.ShowDefaultNotice();
					return;
				}
				case 2:
				{
					AlertBox.OpenDialog(GameMessageHub.GetText(508), null, MenuCommand.CancelInstance, 1);
					SelectionPanel panel = (SelectionPanel) GameScreen.ActivePopup;
					// The dialog input takes over the holder's select command, so confirming the
					// dialog comes back as code 3 with the group id in Data, and amountField then
					// points at the input whose text code 3 reads.
					panel.Input.SelectCommand = this.amountField.SelectCommand;
					this.amountField = panel.Input;
					return;
				}
				case 3:
					if (this.amountField != null)
					{
						string text = this.amountField.GetText();
						try
						{
							// Text that is not a number, or a negative value, does nothing; the
							// parse exception is ignored.
							int value = Integer.parseInt(text);
							if (value >= 0)
							{
								((GameScreen) BaseCanvas.CurrentScreen).ClearPopups();
								int group = ((Integer) this.amountField.SelectCommand.Data).intValue();
								GameClient.SendTradeRequest(GameState.SelectedId, GameState.CurrentPlayer.Id);
								// Sends group * 10000 - value, e.g. group 2 and value 35 give
								// 19965; SelectedId then becomes the typed value.
								GameClient.SendItemRequest(group * 10000 - value);
								GameState.SelectedId = value;
								AlertBox.ShowDefaultNotice();
							}
						}
						catch (java.lang.Exception)
						{
						}
					}
					return;
				case 6:
				{
					Vector options = new Vector();
					options.addElement(new MenuCommand(2, GameMessageHub.GetText(508), this));
					options.addElement(new MenuCommand(7, GameMessageHub.GetText(167), this));
					((GameScreen) BaseCanvas.CurrentScreen).ShowOptions(options, 0);
					return;
				}
				case 7:
					GameClient.SendSelectRequest(-2);
					AlertBox.ShowDefaultNotice();
					return;
			}
		}

		/// <summary>
		/// Handles mode 5 commands: removing the focused item straight away, or through its menu
		/// after a confirmation.
		/// </summary>
		private void HandleSellCommand(MenuCommand command)
		{
			switch (command.Code)
			{
				case 0:
					this.Close();
					return;
				case 1:
					if (command.Data != null && command.Data is ShopItem)
					{
						// Relies on list cells matching items by index, so the focused index
						// removes both the entry and its cell; nothing happens without a focused
						// cell.
						int index = this.list.FindFocusedIndex();
						if (index >= 0)
						{
							GameMessageHub.SendStringList(new string[]
							{
								((ShopItem) command.Data).Key
							});
							this.items.removeElementAt(index);
							this.list.RemoveChild(this.list.GetChild(index));
							this.list.SetLayoutMode(1);
						}
					}
					return;
				case 2:
					if (this.pendingItem != null && this.pendingItem is ShopItem)
					{
						((ShopItem) this.pendingItem).ShowDetails(null, null, null);
					}
					return;
				case 3:
				{
					if (command.Data == null)
					{
						return;
					}
					// Remembers the item for the details and removal steps that follow; a command
					// without Data does nothing.
					this.pendingItem = command.Data;
					Vector options = new Vector();
					options.addElement(new MenuCommand(2, GameMessageHub.GetText(79), this));
					options.addElement(new MenuCommand(4, "Hủy bỏ", this));
					((GameScreen) BaseCanvas.CurrentScreen).ShowOptions(options, 0);
					return;
				}
				case 4:
					if (this.pendingItem == null)
					{
						return;
					}
					AlertBox.ShowWithActions("Bạn muốn hủy ", new MenuCommand(5, "Ok", this), MenuCommand.CancelInstance);
					return;
				case 5:
					((GameScreen) BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
					if (this.pendingItem != null && this.pendingItem is ShopItem)
					{
						// Sends the key, then removes the matching entry and its cell through
						// RemoveItemByKey.
						GameMessageHub.SendLookupByName(((ShopItem) this.pendingItem).Key);
						this.RemoveItemByKey(((ShopItem) this.pendingItem).Key);
					}
					return;
			}
		}
	}
}
