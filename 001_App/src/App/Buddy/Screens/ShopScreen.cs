using App.Barn;
using App.Callbacks;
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
using game.platform;
using java.lang;
using java.util;
using vn.me.core;
using vn.me.Geometry;
using vn.me.Ui;
using vn.me.Callbacks;
using Alerts = App.Me.Screens.AlertBox;
using ListRow = App.Me.Screens.MessageItem;

namespace App.Buddy.Screens
{
    /// <summary>
    /// Keeps its state in instance fields except itemLists and commonImage, which are static and so
    /// outlive any single ShopScreen until ClearAll empties or drops them.
    /// </summary>
    public sealed class ShopScreen : GameScreen
    {
        /// <summary>
        /// Second constructor byte. Receive branches on it first and handles only 0, 1, 2 and 5;
        /// HandleItemCommand uses it to choose between thumbnail details and panel details, and
        /// PaintBackground draws the total line only when it is 1.
        /// </summary>
        private byte screenMode;

        /// <summary>
        /// Third constructor byte, public so other code can read or set it. It selects the layout
        /// in ShowCategories, SelectTab, RefreshView and ShowCost and the second-level branch in
        /// Receive; HandleBarnCommand code 7 rewrites it to 2 unless it is 4.
        /// </summary>
        public byte shopType;

        /// <summary>
        /// First constructor byte. Only the value 27 is tested: it adds the three PageThumbnail
        /// rows in ShowCategories and gates the quantity dialog and the GameClient requests in
        /// HandleItemCommand.
        /// </summary>
        private byte category;

        /// <summary>
        /// Index of the focused first-level row. ShowCategories refocuses it when it is below the
        /// row count, and for shopType 1 it selects the filter in SelectTab and the menu mode in
        /// ShowItemInfo.
        /// </summary>
        private int selectedIndex;

        /// <summary>
        /// Tab shown by SelectTab or picked from the shopType 4 header rows; RefreshView and the
        /// screenMode 1, shopType 4 branch of Receive switch on it.
        /// </summary>
        private int currentTab;

        /// <summary>
        /// Panel chosen through GetSelectedPanel; codes 3, 17, 50, 53 and 60 of HandleItemCommand
        /// act on it and return early while it is null.
        /// </summary>
        private ImagePanel selectedPanel;

        /// <summary>
        /// Container currently on screen. Every Show, Select and Refresh method replaces it, and
        /// the selection helpers read the focused row from it, so its rows must line up with
        /// currentItems.
        /// </summary>
        private Container list;

        /// <summary>
        /// Code 17 command built when a cost cell (code 4) is chosen. Its Data is the cell's
        /// Integer array of quantity and currency index, and the code 17 handlers set it back to
        /// null after use.
        /// </summary>
        private MenuCommand confirmCommand;

        /// <summary>
        /// Code 5 command used as the back action of the sell dialogs; HandleItemCommand answers
        /// code 5 by closing popups.
        /// </summary>
        private MenuCommand backCommand;

        /// <summary>
        /// Code 1 command. HandleWardrobeCommand, HandleBarnCommand and the shopType 2, 4, 5 and 7
        /// branches of screenMode 0 answer code 1 with ClearAll and PopScreen, shopType 3 first
        /// checks for unsaved prices, and HandleItemCommand navigates FarmScreen instead.
        /// </summary>
        private MenuCommand exitCommand;

        /// <summary>
        /// Code 0 command used as the row or side action that opens item details; the constructor
        /// gives it text 214 instead of 27 for screenMode 0 with shopType 1.
        /// </summary>
        private MenuCommand viewCommand;

        /// <summary>
        /// Code 60 command. In HandleItemCommand it confirms the quantity dialog and leads to
        /// ShowCost with the typed amount; in the other handlers code 60 prices the focused item or
        /// entry for quantity 1.
        /// </summary>
        private MenuCommand buyCommand;

        /// <summary>
        /// Code 6 command used by ShowCategories as every row's select action; it is created only
        /// for some mode and type pairs, so rows built while it is null carry no select command.
        /// </summary>
        private MenuCommand openCommand;

        /// <summary>
        /// Code 7 command. HandleItemCommand, HandleWardrobeCommand, HandleBarnCommand and the
        /// storage tabs answer code 7 by clearing the screen and showing the first-level list
        /// again, or, in HandleItemCommand under screenMode 1, re-adding the current list.
        /// </summary>
        private MenuCommand returnCommand;

        /// <summary>
        /// Code 50 command, the action of ShowPanelInfo's dialog; it opens the quantity dialog that
        /// sellConfirmCommand (code 53) confirms.
        /// </summary>
        private MenuCommand sellCommand;

        private MenuCommand sellConfirmCommand;

        /// <summary>
        /// Code 52 command, confirmed from the code 51 dialog that quotes totalText; it sends
        /// SendSecondaryMood.
        /// </summary>
        private MenuCommand sellAllCommand;

        /// <summary>
        /// Three vectors shared by every instance and created in the static constructor.
        /// RefreshView, UpdateItemCount, ResetInventory and the remove-all paths read only slot 0,
        /// while SelectTab, ReduceStock and the clearing loops use all three; any slot may be null,
        /// so readers check it first.
        /// </summary>
        public static Vector[] itemLists;

        /// <summary>
        /// Vector whose element order must match the rows of list, because GetSelectedPanel and
        /// GetSelectedEntry index it with the focused row index and ComputeTotal sums it; SelectTab
        /// and RefreshView set it.
        /// </summary>
        private Vector currentItems;

        /// <summary>
        /// Grouped-number string from ComputeTotal or from the barn weight sum; PaintBackground
        /// draws it and code 51 quotes it in the sell-all prompt.
        /// </summary>
        private string totalText;

        /// <summary>
        /// Static image loaded from /common.dat entry 23 for two constructor setups; ClearAll sets
        /// it back to null.
        /// </summary>
        public static IImage commonImage;

        /// <summary>
        /// List handed to MenuHandler.OpenMenuWithList for shopType 1. SetPendingItems creates it,
        /// and the code 0 handlers empty it and add just the chosen item before showing details.
        /// </summary>
        private Vector selectedItems;

        /// <summary>
        /// Vector given by SetPendingItems and edited in place by AddPendingItem, so the caller's
        /// reference sees the toggles.
        /// </summary>
        private Vector pendingItems;

        private ShopItem selectedItem;

        /// <summary>
        /// Row content chosen with code 1 in screenMode 2; codes 2, 5 and 6 act on it and do
        /// nothing while it is null.
        /// </summary>
        private RemoteImage selectedFriend;

        private ImageItem selectedEntry;

        /// <summary>
        /// Option row chosen in screenMode 5; its Offset sets the request number that code 1 sends.
        /// </summary>
        private OptionSelector selectedOption;

        /// <summary>
        /// Text field of the latest input dialog, taken from GameScreen.ActivePopup right after
        /// Alerts.OpenDialog so the following confirm code can read what was typed.
        /// </summary>
        private TextField inputField;

        /// <summary>
        /// Set by the price-entry code 66 in shopType 3 and cleared by SubmitPriceChanges; the exit
        /// code 1 asks to save only while it is true and some row still shows its overlay.
        /// </summary>
        private bool pricesChanged;

        /// <summary>
        /// Compared with the id passed to RemoveItemByName, sent by SendIdAndName, and used to
        /// build a fallback shopName.
        /// </summary>
        public int shopId;

        /// <summary>
        /// Appended to the status text of shopTypes 3 and 4; if null when the shopType 4 options
        /// open, it becomes "ID-" plus shopId, so shopId 42 gives "ID-42".
        /// </summary>
        public string shopName;

        /// <summary>
        /// Set when a tab 2 or tab 3 row is acted on in the shopType 4 storage view; on exit it
        /// makes Receive send the keys held in Actor.y.r.
        /// </summary>
        private bool wardrobeChanged;

        /// <summary>
        /// filterTab0 to filterTab6 are the seven shopType 1 category rows. Each is built once per
        /// instance and reused, so returning to the categories shows the same objects.
        /// </summary>
        private ShopItem filterTab0;

        private ShopItem filterTab1;

        private ShopItem filterTab2;

        private ShopItem filterTab3;

        private ShopItem filterTab4;

        private ShopItem filterTab5;

        private ShopItem filterTab6;

        /// <summary>
        /// Each byte is read as a signed value first, so a byte of 200 becomes -56 in kind, mode
        /// and type and fails every equality test below, while the fields store the original byte
        /// again. exitCommand, viewCommand, backCommand and returnCommand are created for every
        /// mode before the mode-specific commands.
        /// </summary>
        public ShopScreen(byte b1, byte b2, byte b3) : base(true)
        {
            int kind = (sbyte)b1;
            int mode = (sbyte)b2;
            int type = (sbyte)b3;
            totalText = "";
            Title = "SHOP_SCREEN";
            FarmScene.ConfigureDisplay(this);
            category = (byte)kind;
            screenMode = (byte)mode;
            shopType = (byte)type;
            // The right soft key starts as exit; the list builders called later replace it.
            exitCommand = new MenuCommand(1, GameMessageHub.GetText(11), this);
            RightCommand = exitCommand;
            viewCommand = new MenuCommand(0, GameMessageHub.GetText(27), this);
            backCommand = new MenuCommand(5, GameMessageHub.GetText(46), this);
            returnCommand = new MenuCommand(7, GameMessageHub.GetText(226), this);
            // screenMode 0 gets the buy-side commands with codes 3, 60 and 6; buyCommand and
            // openCommand stay null for other modes unless a case below sets openCommand.
            if (mode == 0)
            {
                if (type == 1)
                {
                    viewCommand = new MenuCommand(0, GameMessageHub.GetText(214), this);
                }

                confirmCommand = new MenuCommand(3, GameMessageHub.GetText(28), this);
                buyCommand = new MenuCommand(60, GameMessageHub.GetText(28), this);
                openCommand = new MenuCommand(6, GameMessageHub.GetText(10), this);
                // Types 2, 4 and 7 build no list here and type 3 only loads commonImage. Any other
                // type draws the first-level list at once, which holds only the empty-list label
                // unless shopType is 1 or category is 27.
                switch (type)
                {
                    case 2:
                    case 4:
                    case 7:
                        break;
                    case 3:
                        commonImage = ImageLoader.a("/common.dat", 23);
                        break;
                    default:
                        ShowCategories();
                        break;
                }

                StatusText = GameMessageHub.GetText(21);
            }
            else if (mode == 1)
            {
                // screenMode 1 gets the sell commands with codes 50, 53 and 52. Types 2 and 4 draw
                // the first-level list immediately, other types draw nothing here, and screenModes
                // 2 and 5 get only the shared commands.
                StatusText = GameMessageHub.GetText(22);
                sellCommand = new MenuCommand(50, GameMessageHub.GetText(32), this);
                sellConfirmCommand = new MenuCommand(53, GameMessageHub.GetText(32), this);
                sellAllCommand = new MenuCommand(52, GameMessageHub.GetText(33), this);
                switch (type)
                {
                    case 2:
                        openCommand = new MenuCommand(6, GameMessageHub.GetText(10), this);
                        ShowCategories();
                        break;
                    case 3:
                        // The barn's products (4/11): "Quay lại" turns the screen into the barn's pens (shopType 2), whose rows open with this.
                        openCommand = new MenuCommand(6, GameMessageHub.GetText(10), this);
                        break;
                    case 4:
                        commonImage = ImageLoader.a("/common.dat", 23);
                        openCommand = new MenuCommand(6, GameMessageHub.GetText(10), this);
                        ShowCategories();
                        break;
                }
            }
        }

        /// <summary>
        /// Shows a list of RemoteImage rows whose codes, 1 on a row and 0 on the right key, match
        /// the screenMode 2 branch of Receive. On null or empty input only a label is added and
        /// list keeps its previous container.
        /// </summary>
        public void ShowCatalog(Vector v)
        {
            MainContainer.ClearChildren();
            if (v != null && !v.isEmpty())
            {
                // Rows get a select command with code 1 and text 247 and no side commands.
                list = BuildList(new Region(BaseCanvas.ThirdWidth, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - Theme.TitleBarHeight), v, null, new MenuCommand(1, GameMessageHub.GetText(247), this), null, Theme.ItemHeight);
                int count = list.GetChildCount();
                for (int index = 0; index < count; index++)
                {
                    GrainPanel row = (GrainPanel)list.GetChild(index);
                    // The row whose Id equals the current player's loses its select command so it
                    // cannot be picked; the loop stops at the first match, so a duplicate id later
                    // in the list keeps its command.
                    if (((RemoteImage)row.content).Id == GameState.CurrentPlayer.Id)
                    {
                        row.SelectCommand = null;
                        break;
                    }
                }

                // The list is built a third of the screen to the right and given TargetX 0, the
                // same offset-and-target pattern SelectTab uses.
                list.TargetX = 0;
                AddWidget(list);
                if (list.GetChildCount() > 0)
                {
                    list.GetChild(0).Focus();
                }
            }
            else
            {
                ScrollingLabel label = new ScrollingLabel(GameMessageHub.GetText(513), Assets.oj);
                label.Anchor = 17;
                label.SetBounds(0, Theme.FooterHeight << 2, BaseCanvas.ScreenWidth, Theme.FooterHeight);
                AddWidget(label);
            }

            RightCommand = new MenuCommand(0, GameMessageHub.GetText(11), this);
        }

        /// <summary>
        /// Like ShowCatalog, but every row is 60 pixels tall with State 5 and a literal select
        /// label, and a left "Menu" command with code 2 is added.
        /// </summary>
        public void ShowSellList(Vector v)
        {
            MainContainer.ClearChildren();
            list = BuildList(new Region(BaseCanvas.ThirdWidth, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - Theme.TitleBarHeight), v, null, new MenuCommand(1, GameMessageHub.GetText(247), this), null, Theme.ItemHeight);
            // When v is empty, BuildList holds a label instead of GrainPanel rows, so count is
            // forced to 0 to skip the cast below.
            int count = v != null && !v.isEmpty() ? list.GetChildCount() : 0;
            for (int index = 0; index < count; index++)
            {
                GrainPanel row = (GrainPanel)list.GetChild(index);
                row.SetBounds(row.X2, row.Y2, row.Width, 60);
                row.State = 5;
                row.SelectCommand.Label = "Chọn";
            }

            list.SetLayoutMode(1);
            list.TargetX = 0;
            AddWidget(list);
            if (list.GetChildCount() > 0)
            {
                list.GetChild(0).Focus();
            }

            RightCommand = new MenuCommand(0, GameMessageHub.GetText(11), this);
            LeftCommand = new MenuCommand(2, "Menu", this);
        }

        /// <summary>
        /// Rebuilds the item list from itemLists[0] for the current shopType and recomputes
        /// totalText first; currentItems is set before ComputeTotal because the sum reads it.
        /// </summary>
        public void RefreshView()
        {
            currentItems = itemLists[0];
            totalText = Util.FormatGrouped(ComputeTotal());
            MainContainer.ClearChildren();
            // shopType 4 picks commands by currentTab: tab 0 offers code 8 and the view command,
            // tab 1 code 8 and code 61, tabs 2 and 3 a "Menu" code 0 with a code 1 select.
            if (shopType == 4)
            {
                RightCommand = returnCommand;
                switch (currentTab)
                {
                    case 0:
                        list = BuildList(new Region(0, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - Theme.TitleBarHeight), itemLists[0], new MenuCommand(8, GameMessageHub.GetText(33), this), viewCommand, returnCommand, Theme.ItemHeight);
                        break;
                    case 1:
                        // Tab 1's select is code 61, which reaches HandleBarnCommand through
                        // Receive and opens the State-based action menu of ShowItemActions.
                        list = BuildList(new Region(0, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - Theme.TitleBarHeight), itemLists[0], new MenuCommand(8, GameMessageHub.GetText(37), this), new MenuCommand(61, GameMessageHub.GetText(247), this), returnCommand, Theme.ItemHeight);
                        break;
                    case 2:
                        list = BuildList(new Region(0, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - Theme.TitleBarHeight), itemLists[0], new MenuCommand(0, "Menu", this), new MenuCommand(1, GameMessageHub.GetText(10), this), returnCommand, Theme.ItemHeight);
                        break;
                    case 3:
                        list = BuildList(new Region(0, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - Theme.TitleBarHeight), itemLists[0], new MenuCommand(0, "Menu", this), new MenuCommand(1, GameMessageHub.GetText(255), this), returnCommand, Theme.ItemHeight);
                        break;
                }
            }
            else if (shopType == 3)
            {
                LeftCommand = new MenuCommand(8, GameMessageHub.GetText(37), this);
                RightCommand = returnCommand;
                // shopType 3 and the default layout start the list FooterHeight + 2 pixels lower,
                // leaving room for the total line that PaintBackground draws.
                list = BuildList(new Region(0, Theme.FooterHeight + Theme.TitleBarHeight + 2, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - 42 - Theme.TitleBarHeight), itemLists[0], null, new MenuCommand(61, GameMessageHub.GetText(247), this), returnCommand, Theme.ItemHeight);
            }
            else
            {
                LeftCommand = new MenuCommand(8, GameMessageHub.GetText(33), this);
                RightCommand = new MenuCommand(1, GameMessageHub.GetText(11), this);
                list = BuildList(new Region(0, Theme.FooterHeight + Theme.TitleBarHeight + 2, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - 42 - Theme.TitleBarHeight), itemLists[0], null, viewCommand, exitCommand, Theme.ItemHeight);
            }

            AddWidget(list);
            if (list.GetChildCount() > 0)
            {
                list.GetChild(0).Focus();
            }
        }

        /// <summary>
        /// Shows the item list for tab i and records it in currentTab and currentItems. Most
        /// shopTypes show itemLists[i] directly; shopType 1 filters by selectedIndex instead. The
        /// caller must pass an i inside itemLists' three slots.
        /// </summary>
        public void SelectTab(int i)
        {
            MainContainer.ClearChildren();
            RightCommand = returnCommand;
            Vector items;
            switch (shopType)
            {
                case 0:
                    items = itemLists[i];
                    list = BuildList(new Region(BaseCanvas.ThirdWidth, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - Theme.TitleBarHeight), items, viewCommand, new MenuCommand(2, GameMessageHub.GetText(28), this), null, Theme.ItemHeight);
                    break;
                case 1:
                    // Each filter walks its source vector from the end, so filtered rows come out
                    // in reverse order. Restriction is read signed and -1 passes both the 1 and
                    // the 0 tests: an itemLists[2] item of Category 3 with Restriction -1 appears
                    // under filter 1 and filter 2.
                    Vector filtered = new Vector();
                    int index;
                    ShopItem item;
                    switch (selectedIndex)
                    {
                        case 0:
                            StatusText = GameMessageHub.GetText(221);
                            for (index = itemLists[0].size() - 1; index >= 0; index--)
                            {
                                item = (ShopItem)itemLists[0].elementAt(index);
                                if (item.Category == 4)
                                {
                                    filtered.addElement(item);
                                }
                            }

                            break;
                        case 1:
                            StatusText = GameMessageHub.GetText(259);
                            for (index = itemLists[2].size() - 1; index >= 0; index--)
                            {
                                item = (ShopItem)itemLists[2].elementAt(index);
                                if ((item.Category == 2 || item.Category == 3) && ((sbyte)item.Restriction == 1 || (sbyte)item.Restriction == -1))
                                {
                                    filtered.addElement(item);
                                }
                            }

                            break;
                        case 2:
                            StatusText = GameMessageHub.GetText(260);
                            for (index = itemLists[2].size() - 1; index >= 0; index--)
                            {
                                item = (ShopItem)itemLists[2].elementAt(index);
                                if ((item.Category == 2 || item.Category == 3) && ((sbyte)item.Restriction == 0 || (sbyte)item.Restriction == -1))
                                {
                                    filtered.addElement(item);
                                }
                            }

                            break;
                        case 3:
                            StatusText = GameMessageHub.GetText(261);
                            for (index = itemLists[1].size() - 1; index >= 0; index--)
                            {
                                item = (ShopItem)itemLists[1].elementAt(index);
                                if ((item.Category == 7 || item.Category == 8 || item.Category == 10) && ((sbyte)item.Restriction == 1 || (sbyte)item.Restriction == -1))
                                {
                                    filtered.addElement(item);
                                }
                            }

                            break;
                        case 4:
                            StatusText = GameMessageHub.GetText(262);
                            for (index = itemLists[1].size() - 1; index >= 0; index--)
                            {
                                item = (ShopItem)itemLists[1].elementAt(index);
                                if ((item.Category == 7 || item.Category == 8 || item.Category == 10) && ((sbyte)item.Restriction == 0 || (sbyte)item.Restriction == -1))
                                {
                                    filtered.addElement(item);
                                }
                            }

                            break;
                        case 5:
                            StatusText = GameMessageHub.GetText(263);
                            for (index = itemLists[0].size() - 1; index >= 0; index--)
                            {
                                item = (ShopItem)itemLists[0].elementAt(index);
                                if (item.Category == 9)
                                {
                                    filtered.addElement(item);
                                }
                            }

                            break;
                        // Filter 6 keeps every itemLists[0] item that is neither Category 9 nor
                        // Category 4, the complement of filters 0 and 5.
                        case 6:
                            StatusText = GameMessageHub.GetText(264);
                            for (index = itemLists[0].size() - 1; index >= 0; index--)
                            {
                                item = (ShopItem)itemLists[0].elementAt(index);
                                if (item.Category != 9 && item.Category != 4)
                                {
                                    filtered.addElement(item);
                                }
                            }

                            break;
                    }

                    items = filtered;
                    // Filters 1 and 2 get rows 10 pixels taller than the theme height.
                    if (selectedIndex != 1 && selectedIndex != 2)
                    {
                        list = BuildList(new Region(BaseCanvas.ThirdWidth, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - Theme.TitleBarHeight), items, viewCommand, buyCommand, null, Theme.ItemHeight);
                    }
                    else
                    {
                        list = BuildList(new Region(BaseCanvas.ThirdWidth, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - Theme.TitleBarHeight), items, viewCommand, buyCommand, null, Theme.ItemHeight + 10);
                    }

                    break;
                case 2:
                    StatusText = GameMessageHub.GetText(264);
                    items = itemLists[i];
                    RightCommand = exitCommand;
                    list = BuildList(new Region(BaseCanvas.ThirdWidth, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - Theme.TitleBarHeight), items, viewCommand, new MenuCommand(60, GameMessageHub.GetText(28), this), null, Theme.ItemHeight);
                    break;
                case 3:
                    StatusText = GameMessageHub.GetText(540) + shopName;
                    items = itemLists[i];
                    RightCommand = exitCommand;
                    // shopType 3 rows use code 65 as select, which opens the price dialog in
                    // Receive, with a left command of code 0 for the options menu.
                    list = BuildList(new Region(BaseCanvas.ThirdWidth, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - Theme.TitleBarHeight), items, new MenuCommand(0, GameMessageHub.GetText(37), this), new MenuCommand(65, "Định giá", this), null, Theme.ItemHeight);
                    break;
                case 4:
                    StatusText = GameMessageHub.GetText(540) + shopName;
                    items = itemLists[i];
                    RightCommand = exitCommand;
                    list = BuildList(new Region(BaseCanvas.ThirdWidth, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - Theme.TitleBarHeight), items, new MenuCommand(2, GameMessageHub.GetText(37), this), new MenuCommand(60, GameMessageHub.GetText(28), this), null, Theme.ItemHeight);
                    break;
                case 5:
                    StatusText = GameMessageHub.GetText(566);
                    items = itemLists[i];
                    RightCommand = exitCommand;
                    list = BuildList(new Region(BaseCanvas.ThirdWidth, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - Theme.TitleBarHeight), items, viewCommand, new MenuCommand(60, GameMessageHub.GetText(28), this), null, Theme.ItemHeight);
                    break;
                case 6:
                    StatusText = GameMessageHub.GetText(549);
                    items = itemLists[i];
                    RightCommand = exitCommand;
                    LeftCommand = new MenuCommand(0, GameMessageHub.GetText(27), this);
                    list = BuildList(new Region(BaseCanvas.ThirdWidth, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - Theme.TitleBarHeight), items, null, new MenuCommand(60, GameMessageHub.GetText(28), this), null, Theme.ItemHeight);
                    break;
                case 7:
                    StatusText = "Shop GoKu";
                    items = itemLists[i];
                    RightCommand = exitCommand;
                    list = BuildList(new Region(BaseCanvas.ThirdWidth, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - Theme.TitleBarHeight), items, viewCommand, new MenuCommand(60, GameMessageHub.GetText(28), this), null, Theme.ItemHeight);
                    break;
            }

            // These run after the switch, so every shopType records the tab, and the container
            // built above is added and its first row focused.
            list.TargetX = 0;
            currentTab = i;
            currentItems = itemLists[i];
            AddWidget(list);
            if (list.GetChildCount() > 0)
            {
                list.GetChild(0).Focus();
            }
        }

        /// <summary>
        /// Applies a stock change. i1 == 0 shows text 50 and stops; otherwise text 49 is shown and,
        /// in each non-null list, the first ImagePanel whose ImageId equals i2 loses i3 from
        /// Amount. Only the vectors change; rows already on screen are not rebuilt here.
        /// </summary>
        public void ReduceStock(int i1, int i2, int i3)
        {
            ClearPopups();
            if (i1 == 0)
            {
                Alerts.ShowCommandDefault(GameMessageHub.GetText(50));
                return;
            }

            Alerts.Show(GameMessageHub.GetText(49));
            for (int listIndex = 0; listIndex < itemLists.Length; listIndex++)
            {
                if (itemLists[listIndex] == null)
                {
                    continue;
                }

                int count = itemLists[listIndex].size();
                for (int index = 0; index < count; index++)
                {
                    ImagePanel item = (ImagePanel)itemLists[listIndex].elementAt(index);
                    // Example: Amount 5 and i3 2 leaves 3 and rewrites Info; i3 5 leaves 0 and
                    // removes the panel. The break after the first match keeps the removal from
                    // disturbing the loop.
                    if (item.ImageId == i2)
                    {
                        item.Amount -= i3;
                        item.Info = GameMessageHub.GetText(9) + ": " + item.Amount;
                        if (item.Amount <= 0)
                        {
                            itemLists[listIndex].removeElement(item);
                        }

                        break;
                    }
                }
            }

            // The total is recomputed from currentItems after the edits, and the border animation
            // is started with i1.
            totalText = Util.FormatGrouped(ComputeTotal());
            if (i1 != 0)
            {
                BorderPainter.StartAnimation(i1);
            }
        }

        /// <summary>
        /// Closes a pending alert, then, only when i matches shopId, removes every row whose
        /// ShopItem Key equals str. The loop runs from the end so removing a row does not shift
        /// rows not yet checked.
        /// </summary>
        public void RemoveItemByName(int i, string str)
        {
            Alerts.CloseIfPending();
            if (i == shopId)
            {
                for (int index = list.GetChildCount() - 1; index >= 0; index--)
                {
                    if (((ShopItem)((ListRow)list.GetChild(index)).content).Key.Equals(str))
                    {
                        list.RemoveChild(list.GetChild(index));
                    }

                    list.SetLayoutMode(1);
                }
            }
        }

        /// <summary>
        /// Toggles item in pendingItems through HomeScreen.AddOrToggleItem with false and passes
        /// pendingItems, with the player's Flags read as signed, to Actor.a. pendingItems must
        /// already have been set by SetPendingItems.
        /// </summary>
        public void AddPendingItem(ShopItem item)
        {
            HomeScreen.AddOrToggleItem(pendingItems, item, false);
            Actor.a(pendingItems, (sbyte)GameState.CurrentPlayer.Flags);
        }

        /// <summary>
        /// i == 0 shows text 50 and keeps the data; otherwise itemLists[0] is emptied and totalText
        /// becomes "0". Both paths close popups and clear the shown rows.
        /// </summary>
        public void ResetInventory(int i)
        {
            if (i == 0)
            {
                Alerts.ShowCommandDefault(GameMessageHub.GetText(50));
            }
            else
            {
                Alerts.Show(GameMessageHub.GetText(49));
                itemLists[0].removeAllElements();
                totalText = "0";
            }

            ClearPopups();
            list.ClearChildren();
        }

        /// <summary>
        /// Sets the Quantity of the first itemLists[0] item whose ShopId equals i1 to i2. At zero
        /// or below the item and the row at the same index are removed, which relies on the rows
        /// being in itemLists[0] order; otherwise Description becomes the Name with the count, such
        /// as "Hat (3)".
        /// </summary>
        public void UpdateItemCount(int i1, int i2)
        {
            RemovePopup(GameScreen.ActivePopup);
            if (itemLists[0] != null)
            {
                for (int index = itemLists[0].size() - 1; index >= 0; index--)
                {
                    ShopItem item = (ShopItem)itemLists[0].elementAt(index);
                    if (item.ShopId == i1)
                    {
                        item.Quantity = i2;
                        if (item.Quantity <= 0)
                        {
                            itemLists[0].removeElementAt(index);
                            list.RemoveChild(list.GetChild(index));
                            list.SetLayoutMode(1);
                        }
                        else
                        {
                            item.Description = item.Name + " (" + item.Quantity + ")";
                        }

                        totalText = Util.FormatGrouped(ComputeTotal());
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Empties each vector but keeps the array and its Vector objects, so holders of those
        /// vectors see them empty; the code 1 exit handlers call it before PopScreen.
        /// </summary>
        public static void ClearAll()
        {
            commonImage = null;
            if (itemLists != null)
            {
                for (int index = 0; index < itemLists.Length; index++)
                {
                    if (itemLists[index] != null)
                    {
                        itemLists[index].removeAllElements();
                    }
                }
            }
        }

        /// <summary>
        /// A null v is ignored. selectedItems is created here if missing, and pendingItems keeps v
        /// itself, so AddPendingItem edits the caller's vector.
        /// </summary>
        public void SetPendingItems(Vector v)
        {
            if (v != null)
            {
                if (selectedItems == null)
                {
                    selectedItems = new Vector();
                }

                pendingItems = v;
            }
        }

        /// <summary>
        /// Builds the detail lines for a PageThumbnail and opens an image dialog whose action is
        /// code 3, which HandleItemCommand turns into the quantity dialog for category 27. No
        /// dialog opens if no line was added.
        /// </summary>
        private void ShowThumbnailInfo(PageThumbnail page)
        {
            Vector lines = new Vector();
            string line;
            // The price line lists Price and p in that order: Price 100 and p 0 gives text 0, ":
            // 100 " and text 84; Price 0 and p 5 gives only the p part with text 251.
            if (page.Price > 0 || page.p > 0)
            {
                line = GameMessageHub.GetText(0) + ": ";
                if (page.Price > 0)
                {
                    line = line + page.Price + " " + GameMessageHub.GetText(84);
                    if (page.p > 0)
                    {
                        line = line + ", " + page.p + " " + GameMessageHub.GetText(251);
                    }
                }
                else
                {
                    line = line + page.p + " " + GameMessageHub.GetText(251);
                }

                lines.addElement(line);
            }

            switch (page.PageType)
            {
                case 0:
                case 1:
                    lines.addElement(GameMessageHub.GetText(1) + ": " + GameMessageHub.GetText(3) + " " + (sbyte)page.Quality + " " + GameMessageHub.GetText(2));
                    lines.addElement(GameMessageHub.GetText(4) + ": " + page.Index);
                    line = GameMessageHub.GetText(5) + ": ";
                    if ((sbyte)page.LeftTop > 0 || (sbyte)page.LeftBottom > 0)
                    {
                        // LeftTop plus LeftBottom times 24, so LeftTop 3 and LeftBottom 2 shows 51
                        // followed by text 141. The fields are read as signed bytes, so a value
                        // above 127 counts as negative and fails the > 0 tests.
                        line = line + ((sbyte)page.LeftTop + (sbyte)page.LeftBottom * 24) + GameMessageHub.GetText(141);
                    }

                    if ((sbyte)page.LeftMiddle > 0)
                    {
                        line = line + (sbyte)page.LeftMiddle + GameMessageHub.GetText(142);
                    }

                    lines.addElement(line);
                    // The second line of this kind appears only when rightPage is positive and
                    // applies the same rule to the Right fields.
                    if (page.rightPage > 0)
                    {
                        line = GameMessageHub.GetText(6) + ": ";
                        if ((sbyte)page.RightTop > 0)
                        {
                            line = line + ((sbyte)page.RightTop + (sbyte)page.RightBottom * 24) + GameMessageHub.GetText(141);
                        }

                        if ((sbyte)page.RightMiddle > 0)
                        {
                            line = line + (sbyte)page.RightMiddle + GameMessageHub.GetText(142);
                        }

                        lines.addElement(line);
                    }

                    int change = (sbyte)(page.t - page.Scale) * 100;
                    int percent = page.Scale == -1 ? -change : change / page.Scale;
                    if (percent >= 0)
                    {
                        line = GameMessageHub.GetText(7) + ": " + page.t + " " + GameMessageHub.GetText(84);
                    }
                    else
                    {
                        line = GameMessageHub.GetText(7) + ": " + page.t + " " + GameMessageHub.GetText(84);
                    }

                    lines.addElement(line);
                    // Shows t times Index with digit grouping; t 25 and Index 40 gives 1000 in
                    // grouped form.
                    line = GameMessageHub.GetText(8) + ": " + Util.FormatGrouped(page.t * page.Index);
                    lines.addElement(line);
                    if (page.Info != null && !page.Info.Equals(""))
                    {
                        lines.addElement(GameMessageHub.GetText(354) + ": " + page.Info);
                    }

                    // When the page's Level is above the player's Index, text 145 followed by the
                    // Level is added.
                    if (page.Level > GameState.CurrentPlayer.Index)
                    {
                        line = GameMessageHub.GetText(145) + page.Level;
                        lines.addElement(line);
                    }

                    break;
                // PageType 2 shows only the Info and Level lines; other page types add nothing
                // after the price line.
                case 2:
                    if (page.Info != null && !page.Info.Equals(""))
                    {
                        lines.addElement(GameMessageHub.GetText(354) + ": " + page.Info);
                    }

                    if (page.Level > GameState.CurrentPlayer.Index)
                    {
                        lines.addElement(GameMessageHub.GetText(145) + page.Level);
                    }

                    break;
            }

            int count = lines.size();
            if (count > 0)
            {
                string[] texts = new string[count];
                for (int index = 0; index < count; index++)
                {
                    texts[index] = (string)lines.elementAt(index);
                }

                MenuHandler.Instance.OpenImageDialog(page.Image, page.Name, texts, null, new MenuCommand(3, GameMessageHub.GetText(28), this), null, false);
            }
        }

        /// <summary>
        /// Shows Amount and t for a panel; its action is sellCommand, which leads to the code 50
        /// quantity dialog and the code 53 send in HandleItemCommand.
        /// </summary>
        private void ShowPanelInfo(ImagePanel panel)
        {
            string[] texts =
            {
                GameMessageHub.GetText(9) + ": " + panel.Amount,
                GameMessageHub.GetText(7) + ": " + panel.t + " " + GameMessageHub.GetText(84)
            };
            MenuHandler.Instance.OpenImageDialog(panel.Image, panel.Name, texts, null, sellCommand, null, false);
        }

        /// <summary>
        /// Builds detail lines for an ImageItem and opens a dialog with a code 2 action, which
        /// HandleBarnCommand answers by showing the cost of selectedEntry.
        /// </summary>
        private void ShowEntryInfo(ImageItem entry)
        {
            Vector lines = new Vector();
            string line;
            // Same price-line rule as ShowThumbnailInfo, with Index as the first amount and Total
            // as the second.
            if (entry.Index > 0 || entry.Total > 0)
            {
                line = GameMessageHub.GetText(0) + ": ";
                if (entry.Index > 0)
                {
                    line = line + entry.Index + " " + GameMessageHub.GetText(84);
                    if (entry.Total > 0)
                    {
                        line = line + ", " + entry.Total + " " + GameMessageHub.GetText(251);
                    }
                }
                else
                {
                    line = line + entry.Total + " " + GameMessageHub.GetText(251);
                }

                lines.addElement(line);
            }

            // Util.ToTimeBytes splits CreatedTicks; elements 3, 0 and 1 are each appended with
            // their own text when positive, and the line is added only if at least one was.
            byte[] parts = Util.ToTimeBytes(entry.CreatedTicks);
            string time = "";
            bool hasTime = false;
            if ((sbyte)parts[3] > 0)
            {
                time = time + (sbyte)parts[3] + GameMessageHub.GetText(165);
                hasTime = true;
            }

            if ((sbyte)parts[0] > 0)
            {
                time = time + (sbyte)parts[0] + GameMessageHub.GetText(141);
                hasTime = true;
            }

            if ((sbyte)parts[1] > 0)
            {
                time = time + (sbyte)parts[1] + GameMessageHub.GetText(142);
                hasTime = true;
            }

            if (hasTime)
            {
                lines.addElement(GameMessageHub.GetText(147) + time);
            }

            hasTime = false;
            parts = Util.ToTimeBytes(entry.CreatedTicks);
            time = "";
            if ((sbyte)parts[3] > 0)
            {
                time = time + (sbyte)parts[3] + GameMessageHub.GetText(165);
                hasTime = true;
            }

            if ((sbyte)parts[0] > 0)
            {
                time = time + (sbyte)parts[0] + GameMessageHub.GetText(141);
                hasTime = true;
            }

            if ((sbyte)parts[1] > 0)
            {
                time = time + (sbyte)parts[1] + GameMessageHub.GetText(142);
                hasTime = true;
            }

            if (hasTime)
            {
                lines.addElement(GameMessageHub.GetText(149) + time);
            }

            // The Title line is always added, so the dialog below always opens.
            lines.addElement(GameMessageHub.GetText(354) + ": " + entry.Title);
            int count = lines.size();
            if (count > 0)
            {
                string[] texts = new string[count];
                for (int index = 0; index < count; index++)
                {
                    texts[index] = (string)lines.elementAt(index);
                }

                MenuHandler.Instance.OpenImageDialog(entry.Image, entry.Subtitle, texts, null, new MenuCommand(2, GameMessageHub.GetText(28), this), null, false);
            }
        }

        /// <summary>
        /// Creates a container at area and one GrainPanel row per element, passing the same three
        /// commands to every row. Rows are narrower than the container by twice (Margin + Padding),
        /// since + binds before &lt;&lt;: width 240 with Margin 2 and Padding 3 gives 230. Null or
        /// empty input yields a container holding one centred label, so callers that cast children
        /// to row types must handle that case.
        /// </summary>
        public static Container BuildList(Region area, Vector v, MenuCommand leftCommand, MenuCommand selectCommand, MenuCommand rightCommand, int itemHeight)
        {
            Container container = new Container(area.X, area.Y, area.Size.X, area.Size.Y);
            if (v != null && !v.isEmpty())
            {
                int count = v.size();
                for (int index = 0; index < count; index++)
                {
                    GrainPanel row = CreateRow((IListItem)v.elementAt(index), container.Width - (container.Margin + container.Padding << 1), itemHeight, leftCommand, selectCommand, rightCommand);
                    container.AddChild(row);
                }

                // Scrolling, navigation and layout are set only when real rows were added; the
                // label-only container keeps its defaults.
                container.Spacing = 0;
                container.VerticallyScrollable = true;
                container.Navigating = true;
                container.SetLayoutMode(1);
                return container;
            }

            ScrollingLabel label = new ScrollingLabel(GameMessageHub.GetText(541), Assets.oj);
            label.SetBounds(0, BaseCanvas.CenterY - (Theme.FooterHeight << 1), BaseCanvas.ScreenWidth, Theme.FooterHeight);
            label.Anchor = 17;
            container.AddChild(label);
            return container;
        }

        /// <summary>
        /// Each element must implement IListItem. ImagePanel items with a positive signed Kind get
        /// a row 6 pixels taller and the oz animation over all its frames; ResetPhase runs last,
        /// after size and animation are set.
        /// </summary>
        private static GrainPanel CreateRow(IListItem item, int width, int height, MenuCommand leftCommand, MenuCommand selectCommand, MenuCommand rightCommand)
        {
            GrainPanel row = new GrainPanel(item, width, height);
            row.TitleRenderer = Assets.oj;
            row.BodyRenderer = Assets.oo;
            row.WideTitleRenderer = Assets.oh;
            row.WideBodyRenderer = Assets.om;
            row.SelectCommand = selectCommand;
            row.LeftCommand = leftCommand;
            row.RightCommand = rightCommand;
            if (item is ImagePanel panel && (sbyte)panel.Kind > 0)
            {
                ((Widget)row).Height = height + 6;
                row.SetAnimation(Assets.Images.oz, Assets.Images.oz.FrameCount);
            }

            row.ResetPhase();
            return row;
        }

        /// <summary>
        /// Multiplies the amounts in place by quantity and passes them to ShowCostBreakdown with a
        /// command the cost cells copy. shopTypes 0 and 6 store the quantity in Data; 1, 2, 4, 5
        /// and 7 leave Data null; any other type, including 3, gets code -1. Example: Price 120, p
        /// 0 and quantity 3 give {360, 0}, so only the first cell appears.
        /// </summary>
        private void ShowCost(int[] amounts, int quantity)
        {
            MenuCommand command = new MenuCommand(4, GameMessageHub.GetText(59), this);
            switch (shopType)
            {
                case 0:
                case 6:
                    command.Data = Integer.valueOf(quantity);
                    break;
                case 1:
                case 2:
                case 4:
                case 5:
                case 7:
                    break;
                default:
                    command = new MenuCommand(-1, GameMessageHub.GetText(28), this);
                    break;
            }

            for (int index = 0; index < amounts.Length; index++)
            {
                amounts[index] = amounts[index] * quantity;
            }

            ShowCostBreakdown(amounts, command);
        }

        /// <summary>
        /// Opens a popup only if some element is above zero and makes a cell only for indexes 0 and
        /// 1 with a positive amount, so the array needs at least two elements. Each cell's select
        /// command copies command's Code and Listener and carries Integer[]{command.Data, index};
        /// the code 4 handlers pass it on to confirmCommand, and code 17 reads values[0] as
        /// quantity and values[1] as currency index.
        /// </summary>
        public static void ShowCostBreakdown(int[] iarr, MenuCommand command)
        {
            if (iarr != null && iarr.Length != 0)
            {
                bool hasAmount = false;
                for (int index = 0; index < iarr.Length; index++)
                {
                    if (iarr[index] > 0)
                    {
                        hasAmount = true;
                    }
                }

                if (hasAmount)
                {
                    // Width is 150 unless the screen is 150 or narrower, then the screen width
                    // minus two IconPadding.
                    AlertBox box = new AlertBox(0, 0, 150 >= BaseCanvas.ScreenWidth ? BaseCanvas.ScreenWidth - (Theme.IconPadding << 1) : 150, 80);
                    box.Margin = Theme.IconPadding;
                    ScrollingLabel caption = new ScrollingLabel(GameMessageHub.GetText(351));
                    caption.Anchor = 17;
                    box.AddChild(caption);
                    box.AddChild(new BorderDecorator());
                    for (int index = 0; index < 2; index++)
                    {
                        if (iarr[index] > 0)
                        {
                            BoardCell cell = new BoardCell();
                            if (index == 1)
                            {
                                IImage icon = Assets.Images.pc;
                                cell.SetImageAndSize(icon, new Point(icon.getHeight(), icon.getHeight()), true);
                                cell.ImageMode = 3;
                                cell.ResetState();
                                cell.focusColor = -13538619;
                            }
                            else if (index == 0)
                            {
                                cell.SetImage(Assets.Images.pa);
                                cell.ImageMode = 2;
                                cell.focusColor = -13538619;
                            }

                            cell.SetText(" " + Util.FormatGrouped(iarr[index]));
                            cell.SelectCommand = new MenuCommand(command.Code, GameMessageHub.GetText(28), command.Listener);
                            cell.SelectCommand.Data = new Integer[]
                            {
                                (Integer)command.Data,
                                Integer.valueOf(index)
                            };
                            box.AddChild(cell);
                        }
                    }

                    box.RightCommand = MenuCommand.CancelInstance;
                    box.GetChild(1).Focus();
                    // The box starts just below the screen and targets the vertical centre: screen
                    // height 320 and box height 80 give TargetY 120. Children are caption,
                    // decorator, then cells, so child 2, the first cell added, takes the final
                    // focus.
                    box.SetBounds(BaseCanvas.ScreenWidth - box.Width >> 1, BaseCanvas.ScreenHeight, box.Width, box.Height);
                    box.TargetY = BaseCanvas.ScreenHeight - box.Height >> 1;
                    box.SetLayoutMode(1);
                    box.VerticallyScrollable = true;
                    box.Activate(true);
                    box.GetChild(2).Focus();
                }
            }
        }

        /// <summary>
        /// Shows details for a ShopItem. shopType 3 gets a two-line dialog with no action; other
        /// types build price, restriction, level and note lines and offer code 62, which re-checks
        /// the restriction and prices one unit. Lines after the price read selectedItem rather than
        /// item, so selectedItem must be non-null.
        /// </summary>
        private void ShowItemInfo(ShopItem item)
        {
            if (item == null)
            {
                return;
            }

            string[] texts;
            if (shopType == 3)
            {
                texts = new[]
                {
                    GameMessageHub.GetText(9) + ": " + item.Quantity,
                    GameMessageHub.GetText(354) + ": " + item.Extra
                };
                if (item.Image == null)
                {
                    MenuHandler.Instance.OpenDialog(item.ImageUrl, item.Name, texts, null, null, null, true);
                }
                else
                {
                    MenuHandler.Instance.OpenImageDialog(item.Image, item.Name, texts, null, null, null, true);
                }

                return;
            }

            Vector lines = new Vector();
            string line = GameMessageHub.GetText(0) + ": ";
            // The price line appears only when Gold or Silver is positive; Gold 0 and Silver 40
            // gives just the Silver part with text 251.
            if (item.Gold > 0)
            {
                line = line + item.Gold + " " + GameMessageHub.GetText(84);
                if (item.Silver > 0)
                {
                    line = line + ", " + item.Silver + " " + GameMessageHub.GetText(251);
                }

                lines.addElement(line);
            }
            else if (item.Silver > 0)
            {
                line = line + item.Silver + " " + GameMessageHub.GetText(251);
                lines.addElement(line);
            }

            if (shopType == 1)
            {
                // shopType 1 adds a restriction line: Restriction 1 picks text 212, 0 picks 213,
                // and any other value shows both joined by a dash.
                line = GameMessageHub.GetText(352) + ": " + GameMessageHub.GetText(212) + "-" + GameMessageHub.GetText(213);
                if ((sbyte)selectedItem.Restriction == 1)
                {
                    line = GameMessageHub.GetText(352) + ": " + GameMessageHub.GetText(212);
                }
                else if ((sbyte)selectedItem.Restriction == 0)
                {
                    line = GameMessageHub.GetText(352) + ": " + GameMessageHub.GetText(213);
                }

                lines.addElement(line);
            }

            if (selectedItem.Category == 1)
            {
                lines.addElement(GameMessageHub.GetText(567) + ": " + selectedItem.Level + "hp");
            }
            else
            {
                lines.addElement(GameMessageHub.GetText(57) + ": " + selectedItem.Level);
            }

            lines.addElement(GameMessageHub.GetText(353) + ": " + selectedItem.Note);
            // A non-negative Restriction that differs from the player's signed Flags adds warning
            // text 265; -1 never does.
            if ((sbyte)selectedItem.Restriction >= 0 && (sbyte)selectedItem.Restriction != (sbyte)GameState.CurrentPlayer.Flags)
            {
                lines.addElement(GameMessageHub.GetText(265));
            }

            if (item.Extra != null && item.Extra.Length > 0)
            {
                lines.addElement(GameMessageHub.GetText(354) + ": " + item.Extra);
            }

            int count = lines.size();
            if (count > 0)
            {
                texts = new string[count];
                for (int index = 0; index < count; index++)
                {
                    texts[index] = (string)lines.elementAt(index);
                }

                // For shopType 1 the menu mode follows the filter: filters 1 and 3 force 1,
                // filters 2 and 4 force 0; otherwise it is the player's Flags when the item's
                // Restriction is -1 or equals them, else the other of 0 and 1. Example: Flags 0
                // and Restriction 1 under filter 0 give mode 1.
                if (shopType == 1)
                {
                    int gender = (sbyte)item.Restriction;
                    int mode;
                    switch (selectedIndex)
                    {
                        case 1:
                        case 3:
                            mode = 1;
                            break;
                        case 2:
                        case 4:
                            mode = 0;
                            break;
                        default:
                            mode = gender == -1 || gender == (sbyte)GameState.CurrentPlayer.Flags ? (sbyte)GameState.CurrentPlayer.Flags : (sbyte)GameState.CurrentPlayer.Flags != 0 ? 0 : 1;
                            break;
                    }

                    MenuHandler.Instance.OpenMenuWithList(selectedItems, (byte)mode, item.Name, texts, null, new MenuCommand(62, GameMessageHub.GetText(28), this), null);
                    return;
                }

                MenuHandler.Instance.OpenDialog(item.ImageUrl, item.Name, texts, null, new MenuCommand(62, GameMessageHub.GetText(28), this), null, false);
            }
        }

        /// <summary>
        /// Handles shopType 1 commands in screenModes 0 and 1. data is an object array whose first
        /// element is the chosen MenuCommand; codes not listed are ignored.
        /// </summary>
        private void HandleWardrobeCommand(object data)
        {
            MenuCommand command = (MenuCommand)((object[])data)[0];
            switch (command.Code)
            {
                case 0:
                    // Code 0 replaces selectedItems with the single chosen item, since the
                    // shopType 1 details menu lists selectedItems.
                    selectedItem = GetSelectedItem();
                    if (selectedItem == null)
                    {
                        return;
                    }

                    selectedItems.removeAllElements();
                    selectedItems.addElement(selectedItem);
                    ShowItemInfo(selectedItem);
                    return;
                case 1:
                    ClearAll();
                    GameScreen.PopScreen(null);
                    return;
                case 4:
                    // confirmCommand takes over the cost cell's Data so code 17 can read the
                    // currency index after the confirmation alert.
                    confirmCommand = new MenuCommand(17, GameMessageHub.GetText(28), this);
                    confirmCommand.Data = command.Data;
                    Alerts.ShowWithActions(GameMessageHub.GetText(225), confirmCommand, MenuCommand.CancelInstance);
                    return;
                case 6:
                    // The focused row is mapped through MapFilterToList to a 1-based source slot:
                    // filter 3 maps to 2, so when itemLists[1] has items SelectTab(1) runs and
                    // filters by selectedIndex 3. A result of 0 or an empty source shows a notice,
                    // and shopType 1 then sends the mapped number with SendSmallAction.
                    selectedIndex = list.FindFocusedIndex();
                    int tab = MapFilterToList(selectedIndex);
                    if (tab > 0 && itemLists != null && itemLists[tab - 1] != null && !itemLists[tab - 1].isEmpty())
                    {
                        SelectTab(tab - 1);
                        return;
                    }

                    Alerts.ShowNotice();
                    if (shopType == 1)
                    {
                        GameMessageHub.SendSmallAction((byte)tab);
                    }

                    return;
                case 7:
                    // Going back empties selectedItems and every list, so the next code 6 takes
                    // the request path instead of SelectTab; the first-level list is redrawn only
                    // in screenMode 0.
                    MainContainer.ClearChildren();
                    RightCommand = exitCommand;
                    LeftCommand = null;
                    selectedItems.removeAllElements();
                    for (int index = itemLists.Length - 1; index >= 0; index--)
                    {
                        if (itemLists[index] != null)
                        {
                            itemLists[index].removeAllElements();
                        }
                    }

                    if (screenMode == 0)
                    {
                        StatusText = GameMessageHub.GetText(21);
                        ShowCategories();
                    }

                    return;
                case 17:
                    // Sends the item's ShopId with the currency index from values[1]. An array
                    // length other than two returns before confirmCommand.Data is cleared.
                    if (selectedItem != null && command.Data != null)
                    {
                        Integer[] values = (Integer[])command.Data;
                        if (values.Length != 2)
                        {
                            return;
                        }

                        GameMessageHub.SendCountedAction(selectedItem.ShopId, values[1].byteValue());
                        Alerts.ShowNotice();
                    }

                    confirmCommand.Data = null;
                    return;
                case 60:
                    selectedItem = GetSelectedItem();
                    if (selectedItem == null)
                    {
                        return;
                    }

                    // Restriction -1 fits any player; any other value must equal the player's
                    // signed Flags, or text 215 is shown instead of the cost.
                    if ((sbyte)selectedItem.Restriction != -1 && (sbyte)selectedItem.Restriction != (sbyte)GameState.CurrentPlayer.Flags)
                    {
                        Alerts.ShowCommandDefault(GameMessageHub.GetText(215));
                        return;
                    }

                    ShowCost(new[]
                    {
                        selectedItem.Gold,
                        selectedItem.Silver
                    }, 1);
                    return;
                case 62:
                    if (selectedItem != null)
                    {
                        if ((sbyte)selectedItem.Restriction != -1 && (sbyte)selectedItem.Restriction != (sbyte)GameState.CurrentPlayer.Flags)
                        {
                            Alerts.ShowCommandDefault(GameMessageHub.GetText(215));
                            return;
                        }

                        ShowCost(new[]
                        {
                            selectedItem.Gold,
                            selectedItem.Silver
                        }, 1);
                    }

                    return;
            }
        }

        /// <summary>
        /// Builds the first-level list for the current shopType, or for category 27, with
        /// openCommand on each row, then refocuses selectedIndex if it is below count. When no
        /// branch applies, entries stay empty and the list holds only the empty label, which child
        /// 0 then focuses.
        /// </summary>
        private void ShowCategories()
        {
            MainContainer.ClearChildren();
            Vector entries = new Vector();
            int count = 0;
            if (shopType == 1)
            {
                count = 7;
                // Loads /profile.dat before the filter icons; the returned value is not kept here.
                ImageLoader.a("/profile.dat");
                if (filterTab0 == null)
                {
                    filterTab0 = new ShopItem();
                    filterTab0.Image = ImageLoader.a(91);
                    filterTab0.Name = GameMessageHub.GetText(221);
                    // Restriction -1 is the unrestricted value the purchase checks accept.
                    filterTab0.Restriction = unchecked((byte)(-1));
                    filterTab0.BuildStatusText();
                }

                if (filterTab1 == null)
                {
                    filterTab1 = new ShopItem();
                    filterTab1.Image = ImageLoader.a(57);
                    filterTab1.Name = GameMessageHub.GetText(259);
                    filterTab1.Restriction = unchecked((byte)(-1));
                    filterTab1.BuildStatusText();
                }

                if (filterTab2 == null)
                {
                    filterTab2 = new ShopItem();
                    filterTab2.Image = ImageLoader.a(58);
                    filterTab2.Name = GameMessageHub.GetText(260);
                    filterTab2.Restriction = unchecked((byte)(-1));
                    filterTab2.BuildStatusText();
                }

                if (filterTab3 == null)
                {
                    filterTab3 = new ShopItem();
                    filterTab3.Image = ImageLoader.a(55);
                    filterTab3.Name = GameMessageHub.GetText(261);
                    filterTab3.Restriction = unchecked((byte)(-1));
                    filterTab3.BuildStatusText();
                }

                if (filterTab4 == null)
                {
                    filterTab4 = new ShopItem();
                    filterTab4.Image = ImageLoader.a(56);
                    filterTab4.Name = GameMessageHub.GetText(262);
                    filterTab4.Restriction = unchecked((byte)(-1));
                    filterTab4.BuildStatusText();
                }

                if (filterTab5 == null)
                {
                    filterTab5 = new ShopItem();
                    filterTab5.Image = ImageLoader.a(59);
                    filterTab5.Name = GameMessageHub.GetText(263);
                    filterTab5.Restriction = unchecked((byte)(-1));
                    filterTab5.BuildStatusText();
                }

                if (filterTab6 == null)
                {
                    filterTab6 = new ShopItem();
                    filterTab6.Image = ImageLoader.a(89);
                    filterTab6.Name = GameMessageHub.GetText(264);
                    filterTab6.Restriction = unchecked((byte)(-1));
                    filterTab6.BuildStatusText();
                }

                entries.addElement(filterTab0);
                entries.addElement(filterTab1);
                entries.addElement(filterTab2);
                entries.addElement(filterTab3);
                entries.addElement(filterTab4);
                entries.addElement(filterTab5);
                entries.addElement(filterTab6);
            }
            else if (shopType == 2)
            {
                StatusText = GameMessageHub.GetText(542);
                // Animal.CountByKind and Animal.SumWeights give per-kind arrays whose first three
                // entries feed the three pen rows: counts {2, 0, 5} label them (2), (0) and (5),
                // and totalText becomes the grouped sum of the three weights.
                int[] counts = Animal.CountByKind();
                int[] weights = Animal.SumWeights();
                count = 3;
                ImageItem first = new ImageItem();
                // Pen images are cached in Assets fields and loaded from /barn.dat only on first
                // use; the fourth row's image is loaded on every call.
                if (Assets.Z == null)
                {
                    Assets.Z = ImageLoader.a("/barn.dat", 45);
                }

                first.Image = Assets.Z;
                first.Subtitle = GameMessageHub.GetText(563) + " (" + counts[0] + ")";
                first.Title = GameMessageHub.GetText(31) + ": " + Util.FormatGrouped(weights[0]) + " " + GameMessageHub.GetText(84);
                ImageItem second = new ImageItem();
                second.Subtitle = GameMessageHub.GetText(564) + " (" + counts[1] + ")";
                second.Title = GameMessageHub.GetText(31) + ": " + Util.FormatGrouped(weights[1]) + " " + GameMessageHub.GetText(84);
                if (Assets.bu == null)
                {
                    Assets.bu = ImageLoader.a("/barn.dat", 51);
                }

                second.Image = Assets.bu;
                ImageItem third = new ImageItem();
                third.Subtitle = GameMessageHub.GetText(565) + " (" + counts[2] + ")";
                third.Title = GameMessageHub.GetText(31) + ": " + Util.FormatGrouped(weights[2]) + " " + GameMessageHub.GetText(84);
                if (Assets.bz == null)
                {
                    Assets.bz = ImageLoader.a("/barn.dat", 10);
                }

                third.Image = Assets.bz;
                ImageItem fourth = new ImageItem();
                fourth.Subtitle = GameMessageHub.GetText(22);
                fourth.Image = ImageLoader.a("/barn.dat", 72);
                entries.addElement(first);
                entries.addElement(second);
                entries.addElement(third);
                entries.addElement(fourth);
                totalText = Util.FormatGrouped(weights[0] + weights[1] + weights[2]);
            }
            else if (shopType == 4)
            {
                count = 4;
                RightCommand = exitCommand;
                IImage icon = ImageLoader.a("/barn.dat", 72);
                StatusText = "Nhà kho";
                ShopItem crops = new ShopItem();
                // ShopId -1 on the first row marks this list as the storage header; Receive checks
                // child 0 for it in screenMode 1, shopType 4 to tell the header from an item list.
                crops.ShopId = -1;
                crops.Name = "Trồng trọt";
                crops.Image = icon;
                crops.BuildStatusText();
                ShopItem livestock = new ShopItem();
                livestock.Name = "Chăn nuôi";
                livestock.Image = icon;
                livestock.BuildStatusText();
                ShopItem fashion = new ShopItem();
                fashion.Name = "Thời trang";
                fashion.Image = icon;
                fashion.BuildStatusText();
                ShopItem goods = new ShopItem();
                goods.Name = "Vật phẩm";
                goods.Image = icon;
                goods.BuildStatusText();
                entries.addElement(crops);
                entries.addElement(livestock);
                entries.addElement(fashion);
                entries.addElement(goods);
            }
            else if (category == 27)
            {
                count = 3;
                PageThumbnail first = new PageThumbnail(0);
                PageThumbnail second = new PageThumbnail(1);
                PageThumbnail third = new PageThumbnail(2);
                // The three thumbnails get LoadMode -1 before they are listed.
                third.LoadMode = -1;
                second.LoadMode = -1;
                first.LoadMode = -1;
                entries.addElement(first);
                entries.addElement(second);
                entries.addElement(third);
            }

            // This list starts a third of the screen to the left, the opposite offset to SelectTab
            // and ShowCatalog, and has TargetX 0.
            list = BuildList(new Region(-BaseCanvas.ThirdWidth, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight - Theme.TitleBarHeight), entries, null, openCommand, null, Theme.ItemHeight);
            list.TargetX = 0;
            AddWidget(list);
            // count equals the rows built above, so a selectedIndex left from another list is
            // ignored instead of focusing a missing child.
            if (selectedIndex >= 0 && selectedIndex < count)
            {
                list.GetChild(selectedIndex).Focus();
                return;
            }

            list.GetChild(0).Focus();
        }

        /// <summary>
        /// Handles shopType 0 commands in screenModes 0 and 1 and tab 0 of the shopType 4 storage
        /// view; codes it does not list go to base.Receive.
        /// </summary>
        private void HandleItemCommand(object data)
        {
            MenuCommand command = (MenuCommand)((object[])data)[0];
            int tab;
            switch (command.Code)
            {
                case 0:
                    selectedPanel = GetSelectedPanel();
                    if (selectedPanel == null)
                    {
                        return;
                    }

                    // screenMode 0 treats the panel as a PageThumbnail; screenMode 1 shows the
                    // sell details.
                    if (screenMode == 0)
                    {
                        ShowThumbnailInfo((PageThumbnail)(object)selectedPanel);
                        return;
                    }

                    if (screenMode == 1)
                    {
                        ShowPanelInfo(selectedPanel);
                    }

                    return;
                case 1:
                    FarmScreen.GetInstance().Navigate(1);
                    return;
                // Codes 2 and 3 open a quantity dialog prefilled with "1" whose confirm is
                // buyCommand (code 60), only for category 27; code 2 refreshes selectedPanel from
                // focus, code 3 uses the panel chosen earlier.
                case 2:
                    selectedPanel = GetSelectedPanel();
                    if (category != 27)
                    {
                        return;
                    }

                    Alerts.OpenDialog(GameMessageHub.GetText(9), buyCommand, MenuCommand.CancelInstance, 1);
                    if (GameScreen.ActivePopup is SelectionPanel)
                    {
                        ((SelectionPanel)GameScreen.ActivePopup).Input.SetText("1");
                    }

                    return;
                case 3:
                    if (selectedPanel == null)
                    {
                        return;
                    }

                    if (category != 27)
                    {
                        return;
                    }

                    Alerts.OpenDialog(GameMessageHub.GetText(9), buyCommand, MenuCommand.CancelInstance, 1);
                    if (GameScreen.ActivePopup is SelectionPanel)
                    {
                        ((SelectionPanel)GameScreen.ActivePopup).Input.SetText("1");
                    }

                    return;
                case 4:
                    confirmCommand = new MenuCommand(17, GameMessageHub.GetText(28), this);
                    confirmCommand.Data = command.Data;
                    Alerts.ShowWithActions(GameMessageHub.GetText(225), confirmCommand, MenuCommand.CancelInstance);
                    return;
                case 5:
                    ClearPopups();
                    return;
                case 6:
                    // The focused row index selects the itemLists slot directly: a filled slot
                    // opens SelectTab, an empty one sends GameClient.SendGameChoice for category
                    // 27 and shows a notice. The index must be below three.
                    tab = list.FindFocusedIndex();
                    if (tab < 0)
                    {
                        return;
                    }

                    selectedIndex = tab;
                    if (itemLists[tab] != null && !itemLists[tab].isEmpty())
                    {
                        SelectTab(tab);
                        RightCommand = returnCommand;
                        return;
                    }

                    if (category == 27)
                    {
                        GameClient.SendGameChoice(tab);
                    }

                    Alerts.ShowNotice();
                    return;
                case 7:
                    MainContainer.ClearChildren();
                    RightCommand = exitCommand;
                    LeftCommand = null;
                    for (int index = itemLists.Length - 1; index >= 0; index--)
                    {
                        if (itemLists[index] != null)
                        {
                            itemLists[index].removeAllElements();
                        }
                    }

                    // screenMode 0 redraws the first-level list; in screenMode 1, shopType 4
                    // returns to the storage header and other types re-add the current list.
                    if (screenMode == 0)
                    {
                        StatusText = GameMessageHub.GetText(21);
                        ShowCategories();
                    }
                    else if (screenMode == 1)
                    {
                        if (shopType == 4)
                        {
                            ShowCategories();
                            return;
                        }

                        AddWidget(list);
                    }

                    return;
                case 8:
                    // Code 8 asks for confirmation; code 9 then sends SendSecondaryMood only if
                    // itemLists[0] still has items.
                    MenuCommand confirm = new MenuCommand(9, GameMessageHub.GetText(59), this);
                    Alerts.ShowWithActions(GameMessageHub.GetText(33) + "?", confirm, MenuCommand.CancelInstance);
                    return;
                case 9:
                    if (itemLists[0] == null || itemLists[0].isEmpty())
                    {
                        return;
                    }

                    Alerts.ShowNotice();
                    GameMessageHub.SendSecondaryMood();
                    return;
                case 17:
                    if (selectedPanel != null && command.Data != null)
                    {
                        Integer[] values = (Integer[])command.Data;
                        if (values.Length != 2)
                        {
                            return;
                        }

                        if (category == 27)
                        {
                            // Only category 27 sends the request, with the panel's ImageId,
                            // values[0] as quantity and values[1] as currency index; ShowCost
                            // fills values[0] only for shopTypes 0 and 6.
                            GameClient.SendTargetedRequest(selectedPanel.ImageId, values[0].intValue(), values[1].byteValue());
                        }

                        Alerts.ShowNotice();
                    }

                    confirmCommand.Data = null;
                    ClearPopups();
                    return;
                case 50:
                    if (selectedPanel == null)
                    {
                        return;
                    }

                    // Opens the sell quantity dialog with text 153, confirm code 53 and back code
                    // 5; the "1" prefill is wrapped so a failure there leaves the dialog open.
                    Alerts.OpenDialog(GameMessageHub.GetText(153), sellConfirmCommand, backCommand, 1);
                    try
                    {
                        if (GameScreen.ActivePopup is SelectionPanel)
                        {
                            ((SelectionPanel)GameScreen.ActivePopup).Input.SetText("1");
                        }
                    }
                    catch (System.Exception)
                    {
                    }

                    return;
                case 51:
                    Alerts.ShowWithActions(GameMessageHub.GetText(155) + totalText + ".", sellAllCommand, backCommand);
                    return;
                case 52:
                    Alerts.ShowDefaultNotice();
                    GameMessageHub.SendSecondaryMood();
                    return;
                case 53:
                    if (selectedPanel == null)
                    {
                        return;
                    }

                    try
                    {
                        SelectionPanel selection = (SelectionPanel)GameScreen.ActivePopup;
                        // Sends the panel's ImageId with the typed quantity; non-numeric input is
                        // dropped and no notice appears.
                        GameMessageHub.SendPairOfIds(selectedPanel.ImageId, Integer.parseInt(selection.GetOptionText(0)));
                        Alerts.ShowDefaultNotice();
                    }
                    catch (NumberFormatException)
                    {
                    }

                    return;
                case 60:
                    // ReadQuantity returns 0 on non-numeric text, so blank or invalid input ends
                    // here, like a zero or negative number, with no cost popup.
                    int quantity = ReadQuantity();
                    if (quantity <= 0 || selectedPanel == null)
                    {
                        return;
                    }

                    ShowCost(new[]
                    {
                        selectedPanel.Price,
                        selectedPanel.p
                    }, quantity);
                    return;
                case 74:
                    selectedPanel = GetSelectedPanel();
                    if (selectedPanel != null)
                    {
                        try
                        {
                            Alerts.ShowNotice();
                            // Code 74 sends the whole Amount of the focused panel in one request.
                            GameMessageHub.SendPairOfIds(selectedPanel.ImageId, selectedPanel.Amount);
                        }
                        catch (System.Exception)
                        {
                        }
                    }

                    return;
                default:
                    base.Receive(data);
                    return;
            }
        }

        /// <summary>
        /// Removes the first row whose ShopItem Key equals key, then lays out and focuses the first
        /// row if any remain. Every row must hold a ShopItem, since the cast is unchecked.
        /// </summary>
        private void RemoveRowByKey(string key)
        {
            for (int index = list.GetChildCount() - 1; index >= 0; index--)
            {
                if (((ShopItem)((ListRow)list.GetChild(index)).content).Key.Equals(key))
                {
                    list.RemoveChild(list.GetChild(index));
                    break;
                }
            }

            if (list.GetChildCount() > 0)
            {
                list.SetLayoutMode(1);
                list.GetChild(0).Focus();
            }
        }

        /// <summary>
        /// Returns the element of currentItems at the focused row's index and copies the row's
        /// image into it. A negative index, a failed cast or an out-of-range index all give null,
        /// so callers only check for null.
        /// </summary>
        private ImagePanel GetSelectedPanel()
        {
            try
            {
                int index = list.FindFocusedIndex();
                if (index < 0)
                {
                    return null;
                }

                ListRow row = (ListRow)list.GetChild(index);
                ImagePanel panel = (ImagePanel)currentItems.elementAt(index);
                panel.Image = row.content.GetImage();
                return panel;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Maps a shopType 1 filter row to a 1-based itemLists slot, 0 meaning none: filters 0, 5
        /// and 6 give 1, filters 1 and 2 give 3, filters 3 and 4 give 2. These match the source
        /// vectors SelectTab filters for each row.
        /// </summary>
        private int MapFilterToList(int filter)
        {
            if (shopType != 1)
            {
                return 0;
            }

            switch (filter)
            {
                case 0:
                case 5:
                case 6:
                    return 1;
                case 1:
                case 2:
                    return 3;
                case 3:
                case 4:
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Handles barn and storage commands: shopTypes 2 and 3 in screenMode 1, shopType 6 in
        /// screenMode 0 and tab 1 of the storage view. Pen rows, entries and item actions share
        /// this switch, so a code may act on selectedEntry or selectedItem depending on the list
        /// shown.
        /// </summary>
        private void HandleBarnCommand(object data)
        {
            MenuCommand command = (MenuCommand)((object[])data)[0];
            Vector options;
            int amount;
            switch (command.Code)
            {
                case 0:
                    selectedEntry = GetSelectedEntry();
                    if (selectedEntry == null)
                    {
                        return;
                    }

                    ShowEntryInfo(selectedEntry);
                    return;
                case 1:
                    ClearAll();
                    GameScreen.PopScreen(null);
                    return;
                case 2:
                    if (selectedEntry != null)
                    {
                        ShowCost(new[]
                        {
                            selectedEntry.Index,
                            selectedEntry.Total
                        }, 1);
                    }

                    return;
                case 4:
                    confirmCommand = new MenuCommand(17, GameMessageHub.GetText(28), this);
                    confirmCommand.Data = command.Data;
                    Alerts.ShowWithActions(GameMessageHub.GetText(225), confirmCommand, MenuCommand.CancelInstance);
                    return;
                case 5:
                    ClearPopups();
                    return;
                case 6:
                    // Rows 0 to 2 are the pen rows from ShowCategories and open MapScreen's picker
                    // with 1 to 3; row 3 sends SendRankRequest only when GameState.SelectedId is
                    // the current player, otherwise text 568 is shown.
                    switch (list.FindFocusedIndex())
                    {
                        case 0:
                            MapScreen.ShowUnitPicker(false, 1);
                            return;
                        case 1:
                            MapScreen.ShowUnitPicker(false, 2);
                            return;
                        case 2:
                            MapScreen.ShowUnitPicker(false, 3);
                            return;
                        case 3:
                            if (GameState.SelectedId == GameState.CurrentPlayer.Id)
                            {
                                RightCommand = returnCommand;
                                GameClient.SendRankRequest();
                                Alerts.ShowNotice();
                                return;
                            }

                            Alerts.ShowCommandDefault(GameMessageHub.GetText(568));
                            return;
                        default:
                            return;
                    }

                case 7:
                    LeftCommand = null;
                    RightCommand = exitCommand;
                    // Going back turns any shopType except 4 into 2, so the pen list is shown even
                    // if the screen was opened as type 3.
                    if (shopType != 4)
                    {
                        shopType = 2;
                    }

                    ShowCategories();
                    return;
                case 8:
                    selectedItem = GetSelectedItem();
                    options = new Vector();
                    // Code 8 offers details (code 68) and the remove-all confirmation (code 73).
                    options.addElement(new MenuCommand(68, GameMessageHub.GetText(79), this));
                    options.addElement(new MenuCommand(73, GameMessageHub.GetText(33), this));
                    ShowOptions(options, 0);
                    return;
                case 17:
                    if (selectedEntry != null && command.Data != null)
                    {
                        Integer[] values = (Integer[])command.Data;
                        if (values.Length != 2)
                        {
                            return;
                        }

                        // Sends the entry's Sequence with the currency index, then reopens the
                        // cost popup for whichever entry is now focused.
                        GameClient.SendSetState(selectedEntry.Sequence, values[1].byteValue());
                        Alerts.ShowNotice();
                    }

                    confirmCommand.Data = null;
                    selectedEntry = GetSelectedEntry();
                    if (selectedEntry != null)
                    {
                        ShowCost(new[]
                        {
                            selectedEntry.Index,
                            selectedEntry.Total
                        }, 1);
                    }

                    return;
                case 60:
                    selectedEntry = GetSelectedEntry();
                    if (selectedEntry != null)
                    {
                        ShowCost(new[]
                        {
                            selectedEntry.Index,
                            selectedEntry.Total
                        }, 1);
                    }

                    return;
                case 61:
                    ShowItemActions();
                    return;
                case 62:
                    if (selectedItem == null)
                    {
                        return;
                    }

                    // Codes 62, 63 and 64 open an amount dialog for the chosen item with confirm
                    // codes 70, 71 and 72, all handled by ConfirmTransfer, which reads the field
                    // captured here.
                    Alerts.OpenDialog(GameMessageHub.GetText(569) + " " + selectedItem.Name, new MenuCommand(70, "Ok", this), MenuCommand.CancelInstance, 1);
                    inputField = ((SelectionPanel)GameScreen.ActivePopup).Input;
                    return;
                case 63:
                    if (selectedItem == null)
                    {
                        return;
                    }

                    Alerts.OpenDialog(GameMessageHub.GetText(570) + " " + selectedItem.Name, new MenuCommand(71, GameMessageHub.GetText(59), this), MenuCommand.CancelInstance, 1);
                    inputField = ((SelectionPanel)GameScreen.ActivePopup).Input;
                    return;
                case 64:
                    if (selectedItem == null)
                    {
                        return;
                    }

                    Alerts.OpenDialog(GameMessageHub.GetText(571) + " " + selectedItem.Name, new MenuCommand(72, GameMessageHub.GetText(59), this), MenuCommand.CancelInstance, 1);
                    inputField = ((SelectionPanel)GameScreen.ActivePopup).Input;
                    return;
                case 65:
                    selectedItem = GetSelectedItem();
                    if (selectedItem == null)
                    {
                        return;
                    }

                    Alerts.OpenDialog(GameMessageHub.GetText(32) + " " + selectedItem.Name, new MenuCommand(66, GameMessageHub.GetText(59), this), MenuCommand.CancelInstance, 1);
                    inputField = ((SelectionPanel)GameScreen.ActivePopup).Input;
                    return;
                case 66:
                    RemovePopup(GameScreen.ActivePopup);
                    // The dialog is closed before parsing, so invalid text simply ends the flow.
                    if (selectedItem == null || inputField == null)
                    {
                        return;
                    }

                    try
                    {
                        // Amounts above the item's Quantity show text 572; otherwise the amount
                        // goes out with SendSwapRequest, which codes 69 and 74 call with -1
                        // instead.
                        amount = Integer.parseInt(inputField.GetText());
                        if (amount > selectedItem.Quantity)
                        {
                            Alerts.ShowCommandDefault(GameMessageHub.GetText(572));
                            return;
                        }

                        GameClient.SendSwapRequest(selectedItem.ShopId, amount);
                        Alerts.ShowNotice();
                    }
                    catch (NumberFormatException)
                    {
                    }

                    return;
                case 67:
                    Alerts.ShowWithActions(GameMessageHub.GetText(33) + "?", new MenuCommand(69, GameMessageHub.GetText(59), this), MenuCommand.CancelInstance);
                    return;
                case 68:
                    ShowItemInfo(GetSelectedItem());
                    return;
                case 69:
                    RemovePopup(GameScreen.ActivePopup);
                    if (selectedItem == null)
                    {
                        return;
                    }

                    GameClient.SendSwapRequest(selectedItem.ShopId, -1);
                    Alerts.ShowNotice();
                    return;
                case 70:
                case 71:
                case 72:
                    ConfirmTransfer();
                    return;
                case 73:
                    if (itemLists[0] == null || itemLists[0].size() <= 0)
                    {
                        return;
                    }

                    Alerts.ShowWithActions(GameMessageHub.GetText(33) + "?", new MenuCommand(74, GameMessageHub.GetText(59), this), MenuCommand.CancelInstance);
                    return;
                case 74:
                    if (itemLists[0] == null || itemLists[0].size() <= 0)
                    {
                        return;
                    }

                    // The loop reuses amount as its index and sends one SendSwapRequest per item,
                    // starting from the end of itemLists[0].
                    for (amount = itemLists[0].size() - 1; amount >= 0; amount--)
                    {
                        GameClient.SendSwapRequest(((ShopItem)itemLists[0].elementAt(amount)).ShopId, -1);
                    }

                    Alerts.ShowNotice();
                    return;
            }
        }

        /// <summary>
        /// Same lookup as GetSelectedPanel but returns an ImageItem and copies no image.
        /// </summary>
        private ImageItem GetSelectedEntry()
        {
            try
            {
                int index = list.FindFocusedIndex();
                if (index < 0)
                {
                    return null;
                }

                return (ImageItem)currentItems.elementAt(index);
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Parses option 0 of the active SelectionPanel; non-numeric text yields 0, which callers
        /// treat as no quantity.
        /// </summary>
        private static int ReadQuantity()
        {
            try
            {
                return Integer.parseInt(((SelectionPanel)GameScreen.ActivePopup).GetOptionText(0));
            }
            catch (NumberFormatException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Collects, from the end of the list, every row that shows its overlay and has a positive
        /// Gold, and sends them in one list; with none, text 544 is shown. pricesChanged is cleared
        /// either way, so a later exit does not ask again.
        /// </summary>
        private void SubmitPriceChanges()
        {
            Vector changed = new Vector();
            for (int index = list.GetChildCount() - 1; index >= 0; index--)
            {
                ShopItem item = (ShopItem)((ListRow)list.GetChild(index)).content;
                if (item.ShowOverlay && item.Gold > 0)
                {
                    changed.addElement(item);
                }
            }

            if (!changed.isEmpty())
            {
                GameMessageHub.SendItemList(changed);
                Alerts.ShowNotice();
            }
            else
            {
                Alerts.ShowCommandDefault(GameMessageHub.GetText(544));
            }

            pricesChanged = false;
        }

        /// <summary>
        /// Takes the focused widget (searched with true) and returns its content as a ShopItem only
        /// when it is a ListRow; the cast of the content is unchecked.
        /// </summary>
        private ShopItem GetSelectedItem()
        {
            Widget focused = list.GetFocusedWidget(true);
            if (focused is ListRow row)
            {
                return (ShopItem)row.content;
            }

            return null;
        }

        /// <summary>
        /// Only screenMode 5 rows are read as OptionSelector content; any other mode returns null.
        /// </summary>
        private OptionSelector GetSelectedOption()
        {
            if (screenMode == 5)
            {
                Widget focused = list.GetFocusedWidget(true);
                if (focused is GrainPanel panel)
                {
                    return (OptionSelector)panel.content;
                }
            }

            return null;
        }

        /// <summary>
        /// Sums currentItems by shopType: type 0 adds t times Amount per ImagePanel, type 3 adds
        /// Quantity times Gold per ShopItem, other types give 0. Example: panels with t 10, Amount
        /// 3 and t 5, Amount 2 give 40. currentItems must be set before the call.
        /// </summary>
        private int ComputeTotal()
        {
            int total = 0;
            int count = currentItems.size();
            switch (shopType)
            {
                case 0:
                    for (int index = 0; index < count; index++)
                    {
                        ImagePanel panel = (ImagePanel)currentItems.elementAt(index);
                        total += panel.t * panel.Amount;
                    }

                    break;
                case 3:
                    for (int index = 0; index < count; index++)
                    {
                        ShopItem item = (ShopItem)currentItems.elementAt(index);
                        total += item.Quantity * item.Gold;
                    }

                    break;
            }

            return total;
        }

        /// <summary>
        /// Closes the dialog, then accepts an amount from 1 to the item's Quantity and sends
        /// SendUpgradeRequest; with Quantity 5, an entry of 6 or 0 shows text 572, and non-numeric
        /// text does nothing more.
        /// </summary>
        private void ConfirmTransfer()
        {
            RemovePopup(GameScreen.ActivePopup);
            if (selectedItem != null && inputField != null)
            {
                try
                {
                    int amount = Integer.parseInt(inputField.GetText());
                    if (amount <= selectedItem.Quantity && amount > 0)
                    {
                        GameClient.SendUpgradeRequest(selectedItem.ShopId, amount);
                        Alerts.ShowNotice();
                        return;
                    }

                    Alerts.ShowCommandDefault(GameMessageHub.GetText(572));
                }
                catch (NumberFormatException)
                {
                }
            }
        }

        /// <summary>
        /// Builds the option menu from State bits in a fixed order: 1 gives code 65, 2 gives 67, 16
        /// gives 62, 4 gives 63 and 8 gives 64. Example: State 5 offers codes 65 and 63; State 0
        /// shows an empty menu.
        /// </summary>
        private void ShowItemActions()
        {
            selectedItem = GetSelectedItem();
            if (selectedItem != null)
            {
                Vector options = new Vector();
                if ((selectedItem.State & 1) != 0)
                {
                    options.addElement(new MenuCommand(65, GameMessageHub.GetText(32), this));
                }

                if ((selectedItem.State & 2) != 0)
                {
                    options.addElement(new MenuCommand(67, GameMessageHub.GetText(33), this));
                }

                if ((selectedItem.State & 16) != 0)
                {
                    options.addElement(new MenuCommand(62, GameMessageHub.GetText(569), this));
                }

                if ((selectedItem.State & 4) != 0)
                {
                    options.addElement(new MenuCommand(63, GameMessageHub.GetText(570), this));
                }

                if ((selectedItem.State & 8) != 0)
                {
                    options.addElement(new MenuCommand(64, GameMessageHub.GetText(571), this));
                }

                ShowOptions(options, 2);
            }
        }

        /// <summary>
        /// Fills the whole screen with one colour, then for screenMode 1 with shopType 0 or 3 draws
        /// text 31, the pa icon and totalText in a row below the title bar, each piece starting
        /// where the previous one ends.
        /// </summary>
        public sealed override void PaintBackground()
        {
            BaseCanvas.Graphics.setColor(16777215);
            BaseCanvas.Graphics.fillRect(0, 0, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight);
            if (screenMode == 1 && (shopType == 0 || shopType == 3))
            {
                int y = Theme.TitleBarHeight + Theme.IconPadding;
                int x = Theme.IconPadding;
                string label = GameMessageHub.GetText(31) + ": ";
                Assets.oj.Draw(BaseCanvas.Graphics, label, x, y, 0);
                x += Assets.oj.MeasureWidth(label);
                BaseCanvas.Graphics.drawImage(Assets.Images.pa, x, y, 0);
                x += Assets.Images.pa.getWidth();
                Assets.oj.Draw(BaseCanvas.Graphics, totalText, x, y, 0);
            }
        }

        /// <summary>
        /// Routes menu commands by screenMode, then shopType: some pairs delegate to the three
        /// handlers, the rest use inline switches. obj is an object array whose first element is
        /// the MenuCommand; screenModes other than 0, 1, 2 and 5 and unlisted codes are ignored
        /// here.
        /// </summary>
        public sealed override void Receive(object obj)
        {
            MenuCommand command;
            Vector options;
            Integer[] values;
            string text;
            int number;
            switch (screenMode)
            {
                case 0:
                    switch (shopType)
                    {
                        case 0:
                            HandleItemCommand(obj);
                            return;
                        case 1:
                            HandleWardrobeCommand(obj);
                            return;
                        case 2:
                        case 5:
                        case 7:
                            // shopTypes 2, 5 and 7 share one purchase switch: code 0 shows
                            // details, 60 prices the focused item, 62 prices the item from the
                            // details dialog, and 4 and 17 confirm.
                            command = (MenuCommand)((object[])obj)[0];
                            switch (command.Code)
                            {
                                case 0:
                                    selectedItem = GetSelectedItem();
                                    if (selectedItem == null)
                                    {
                                        return;
                                    }

                                    ShowItemInfo(selectedItem);
                                    return;
                                case 1:
                                    ClearAll();
                                    GameScreen.PopScreen(null);
                                    return;
                                case 4:
                                    confirmCommand = new MenuCommand(17, GameMessageHub.GetText(28), this);
                                    confirmCommand.Data = command.Data;
                                    Alerts.ShowWithActions(GameMessageHub.GetText(225), confirmCommand, MenuCommand.CancelInstance);
                                    return;
                                case 17:
                                    if (selectedItem != null && command.Data != null)
                                    {
                                        values = (Integer[])command.Data;
                                        if (values.Length != 2)
                                        {
                                            return;
                                        }

                                        // This confirm removes the popup instead of showing a
                                        // notice as the other code 17 handlers do.
                                        GameMessageHub.SendCountedAction(selectedItem.ShopId, values[1].byteValue());
                                        RemovePopup(GameScreen.ActivePopup);
                                    }

                                    confirmCommand.Data = null;
                                    return;
                                case 60:
                                    selectedItem = GetSelectedItem();
                                    if (selectedItem == null)
                                    {
                                        return;
                                    }

                                    if ((sbyte)selectedItem.Restriction != -1 && (sbyte)selectedItem.Restriction != (sbyte)GameState.CurrentPlayer.Flags)
                                    {
                                        Alerts.ShowCommandDefault(GameMessageHub.GetText(215));
                                        return;
                                    }

                                    ShowCost(new[]
                                    {
                                        selectedItem.Gold,
                                        selectedItem.Silver
                                    }, 1);
                                    return;
                                case 62:
                                    if (selectedItem != null)
                                    {
                                        if ((sbyte)selectedItem.Restriction != -1 && (sbyte)selectedItem.Restriction != (sbyte)GameState.CurrentPlayer.Flags)
                                        {
                                            Alerts.ShowCommandDefault(GameMessageHub.GetText(215));
                                            return;
                                        }

                                        ShowCost(new[]
                                        {
                                            selectedItem.Gold,
                                            selectedItem.Silver
                                        }, 1);
                                    }

                                    return;
                            }

                            return;
                        case 3:
                            // shopType 3 is the price-setting list: code 0 opens options, 65 and
                            // 66 enter a price, 67 toggles the overlay mark, 68 submits, 73 and 74
                            // send a text, and code 1 exits.
                            command = (MenuCommand)((object[])obj)[0];
                            switch (command.Code)
                            {
                                case 0:
                                    selectedItem = GetSelectedItem();
                                    if (selectedItem == null)
                                    {
                                        return;
                                    }

                                    options = new Vector();
                                    if (selectedItem.ShowOverlay)
                                    {
                                        options.addElement(new MenuCommand(67, GameMessageHub.GetText(281), this));
                                    }
                                    else
                                    {
                                        options.addElement(new MenuCommand(67, GameMessageHub.GetText(10), this));
                                    }

                                    options.addElement(new MenuCommand(72, GameMessageHub.GetText(79), this));
                                    options.addElement(new MenuCommand(68, GameMessageHub.GetText(545), this));
                                    options.addElement(new MenuCommand(73, GameMessageHub.GetText(546), this));
                                    ShowOptions(options, 0);
                                    return;
                                case 1:
                                    MapScreen.LastStateCode = -1;
                                    bool hasChanges = false;
                                    // Exit asks to save only when a price was entered and at least
                                    // one row still shows its overlay; code 70 then submits and
                                    // leaves, code 71 leaves without sending.
                                    if (pricesChanged)
                                    {
                                        for (number = list.GetChildCount() - 1; number >= 0; number--)
                                        {
                                            if (((ShopItem)((ListRow)list.GetChild(number)).content).ShowOverlay)
                                            {
                                                hasChanges = true;
                                                break;
                                            }
                                        }
                                    }

                                    if (hasChanges)
                                    {
                                        Alerts.ShowWithActions(GameMessageHub.GetText(257), new MenuCommand(70, MenuCommand.OkInstance.Label, this), new MenuCommand(71, MenuCommand.CancelInstance.Label, this));
                                        return;
                                    }

                                    ClearAll();
                                    GameScreen.PopScreen(null);
                                    return;
                                case 65:
                                    selectedItem = GetSelectedItem();
                                    if (selectedItem == null)
                                    {
                                        return;
                                    }

                                    Alerts.OpenDialog(GameMessageHub.GetText(538) + ": " + selectedItem.Name, new MenuCommand(66, GameMessageHub.GetText(59), this), MenuCommand.CancelInstance, 1);
                                    inputField = ((SelectionPanel)GameScreen.ActivePopup).Input;
                                    return;
                                case 66:
                                    if (selectedItem == null)
                                    {
                                        return;
                                    }

                                    try
                                    {
                                        // pricesChanged is set before parsing, so even invalid
                                        // text counts. A positive price replaces Gold, rewrites
                                        // Status, marks the row and closes the dialog; zero or
                                        // negative leaves item and dialog as they are.
                                        pricesChanged = true;
                                        number = Integer.parseInt(inputField.GetText());
                                        if (number > 0)
                                        {
                                            selectedItem.Gold = number;
                                            selectedItem.Status = GameMessageHub.GetText(538) + ": " + Util.FormatGrouped(number) + " " + GameMessageHub.GetText(84);
                                            selectedItem.ShowOverlay = true;
                                            ((GameScreen)BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
                                        }
                                    }
                                    catch (NumberFormatException)
                                    {
                                    }

                                    return;
                                case 67:
                                    if (selectedItem == null)
                                    {
                                        return;
                                    }

                                    // Code 67 toggles the row's overlay mark, which
                                    // SubmitPriceChanges and the exit check both read.
                                    selectedItem.ShowOverlay = !selectedItem.ShowOverlay;
                                    return;
                                case 68:
                                    SubmitPriceChanges();
                                    return;
                                case 70:
                                    SubmitPriceChanges();
                                    ClearAll();
                                    GameScreen.PopScreen(null);
                                    return;
                                case 71:
                                    ClearAll();
                                    GameScreen.PopScreen(null);
                                    return;
                                case 72:
                                    if (selectedItem == null)
                                    {
                                        return;
                                    }

                                    ShowItemInfo(selectedItem);
                                    return;
                                case 73:
                                    Alerts.OpenDialog(GameMessageHub.GetText(546), new MenuCommand(74, GameMessageHub.GetText(59), this), MenuCommand.CancelInstance, 0);
                                    inputField = ((SelectionPanel)GameScreen.ActivePopup).Input;
                                    return;
                                case 74:
                                    try
                                    {
                                        RemovePopup(GameScreen.ActivePopup);
                                        text = inputField.GetText();
                                        // Empty text sends nothing. The message is written as byte
                                        // 9, byte 31 and the UTF text, queued on
                                        // GameClient.Outbox, and writer.d() is called after
                                        // queueing.
                                        if (text.Length > 0)
                                        {
                                            MessageWriter writer = new MessageWriter(108);
                                            try
                                            {
                                                writer.c().writeByte(9);
                                                writer.c().writeByte(31);
                                                writer.c().writeUTF(text);
                                            }
                                            catch (System.Exception)
                                            {
                                            }

                                            GameClient.Outbox.a(writer);
                                            writer.d();
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                    }

                                    return;
                            }

                            return;
                        case 4:
                            // shopType 4 in screenMode 0: code 2 opens options, 3 and 5 send a
                            // message, 17 sends the item key, 73 and 74 send a name, and 60 and 62
                            // price an item.
                            command = (MenuCommand)((object[])obj)[0];
                            switch (command.Code)
                            {
                                case 0:
                                    selectedItem = GetSelectedItem();
                                    if (selectedItem == null)
                                    {
                                        return;
                                    }

                                    // Items of Category 1, 20, 21 and 22 keep the previous
                                    // selectedItems contents; others replace them with the chosen
                                    // item.
                                    if (selectedItem.Category != 1 && selectedItem.Category != 20 && selectedItem.Category != 21 && selectedItem.Category != 22)
                                    {
                                        selectedItems.removeAllElements();
                                        selectedItems.addElement(selectedItem);
                                    }

                                    ShowItemInfo(selectedItem);
                                    return;
                                case 1:
                                    ClearAll();
                                    GameScreen.PopScreen(null);
                                    return;
                                case 2:
                                    selectedItem = GetSelectedItem();
                                    options = new Vector();
                                    options.addElement(new MenuCommand(72, GameMessageHub.GetText(79), this));
                                    // shopName is filled here so code 5 always has a name to send.
                                    if (shopName == null)
                                    {
                                        shopName = "ID-" + shopId;
                                    }

                                    options.addElement(new MenuCommand(73, GameMessageHub.GetText(552), this));
                                    options.addElement(new MenuCommand(3, GameMessageHub.GetText(553), this));
                                    ShowOptions(options, 0);
                                    return;
                                case 3:
                                    // Code 3 opens a grid input menu whose confirm is code 5; code
                                    // 5 reads the TextField from that command's Data.
                                    MenuHandler.Instance.OpenGridMenu(-1, GameMessageHub.GetText(553), null, new byte[] { 0 }, false, MenuCommand.CancelInstance, new MenuCommand(5, GameMessageHub.GetText(59), this), null);
                                    return;
                                case 4:
                                    confirmCommand = new MenuCommand(17, GameMessageHub.GetText(28), this);
                                    confirmCommand.Data = command.Data;
                                    Alerts.ShowWithActions(GameMessageHub.GetText(225), confirmCommand, MenuCommand.CancelInstance);
                                    return;
                                case 5:
                                    if (command.Data == null)
                                    {
                                        return;
                                    }

                                    text = ((TextField)command.Data).GetText();
                                    if (text.Length > 0)
                                    {
                                        RemovePopup(GameScreen.ActivePopup);
                                        // The key sent is the player's Key, ">" and shopName, for
                                        // example "abc>ID-42"; a ChatScreen is then created and
                                        // detached even when the text was empty.
                                        GameMessageHub.SendNamedPair(GameState.CurrentPlayer.Key + ">" + shopName, text);
                                    }

                                    ChatScreen chat = new ChatScreen();
                                    chat.Detach();
                                    return;
                                case 17:
                                    RemovePopup(GameScreen.ActivePopup);
                                    if (selectedItem != null)
                                    {
                                        // The message carries 9, 27, MapScreen.LastStateCode and
                                        // the item Key; the code 1 exit of shopType 3 sets
                                        // LastStateCode to -1.
                                        int stateCode = MapScreen.LastStateCode;
                                        string key = selectedItem.Key;
                                        MessageWriter writer = new MessageWriter(108);
                                        try
                                        {
                                            writer.a(9);
                                            writer.a(27);
                                            writer.b(stateCode);
                                            writer.a(key);
                                        }
                                        catch (System.Exception)
                                        {
                                        }

                                        GameClient.Outbox.a(writer);
                                        writer.d();
                                        Alerts.ShowNotice();
                                    }

                                    confirmCommand.Data = null;
                                    return;
                                case 60:
                                    selectedItem = GetSelectedItem();
                                    if (selectedItem == null)
                                    {
                                        return;
                                    }

                                    if ((sbyte)selectedItem.Restriction != -1 && (sbyte)selectedItem.Restriction != (sbyte)GameState.CurrentPlayer.Flags)
                                    {
                                        Alerts.ShowCommandDefault(GameMessageHub.GetText(215));
                                        return;
                                    }

                                    ShowCost(new[]
                                    {
                                        selectedItem.Gold,
                                        selectedItem.Silver
                                    }, 1);
                                    return;
                                case 62:
                                    if (selectedItem == null)
                                    {
                                        return;
                                    }

                                    if ((sbyte)selectedItem.Restriction != -1 && (sbyte)selectedItem.Restriction != (sbyte)GameState.CurrentPlayer.Flags)
                                    {
                                        Alerts.ShowCommandDefault(GameMessageHub.GetText(215));
                                        return;
                                    }

                                    ShowCost(new[]
                                    {
                                        selectedItem.Gold,
                                        selectedItem.Silver
                                    }, 1);
                                    return;
                                case 72:
                                    if (selectedItem == null)
                                    {
                                        return;
                                    }

                                    ShowItemInfo(selectedItem);
                                    return;
                                case 73:
                                    Alerts.OpenDialog(GameMessageHub.GetText(548), new MenuCommand(74, GameMessageHub.GetText(59), this), MenuCommand.CancelInstance, 0);
                                    inputField = ((SelectionPanel)GameScreen.ActivePopup).Input;
                                    return;
                                case 74:
                                    // Sends shopId with the typed text only when a field exists
                                    // and is non-empty; the popup closes either way.
                                    if (inputField != null && inputField.GetText().Length > 0)
                                    {
                                        GameMessageHub.SendIdAndName(shopId, inputField.GetText());
                                    }

                                    RemovePopup(GameScreen.ActivePopup);
                                    return;
                            }

                            return;
                        case 6:
                            HandleBarnCommand(obj);
                            return;
                        default:
                            return;
                    }

                case 1:
                    // screenMode 1 routes shopTypes 0 and 1 to their handlers and 2 and 3 to
                    // HandleBarnCommand; shopType 4 is handled below.
                    switch (shopType)
                    {
                        case 0:
                            HandleItemCommand(obj);
                            return;
                        case 1:
                            HandleWardrobeCommand(obj);
                            return;
                        case 2:
                        case 3:
                            HandleBarnCommand(obj);
                            return;
                        case 4:
                            // A first row holding a ShopItem with ShopId -1 means the storage
                            // header from ShowCategories is showing; there code 1 exits and any
                            // other code opens the focused tab.
                            if (list.GetChildCount() > 0 && list.GetChild(0) is ListRow firstRow && firstRow.content is ShopItem header && header.ShopId == -1)
                            {
                                if (((MenuCommand)((object[])obj)[0]).Code == 1)
                                {
                                    // If a tab 2 or 3 row was acted on, the keys of Actor.y.r are
                                    // sent as one list before leaving; an empty Actor.y.r sends
                                    // nothing.
                                    if (wardrobeChanged)
                                    {
                                        string[] keys = new string[Actor.y.r.size()];
                                        if (keys.Length > 0)
                                        {
                                            for (number = 0; number < keys.Length; number++)
                                            {
                                                keys[number] = ((ShopItem)Actor.y.r.elementAt(number)).Key;
                                            }

                                            GameMessageHub.SendStringList(keys);
                                        }
                                    }

                                    ClearAll();
                                    GameScreen.PopScreen(null);
                                }
                                else
                                {
                                    // No focus falls back to tab 0. Tabs 0, 1, 2 and 3 send
                                    // SendHeartbeat, SendRankRequest, SendTick, and SendTick with
                                    // GameMenu.ProfileOpen false; a notice is shown after any tab.
                                    int tab = list.FindFocusedIndex();
                                    if (tab < 0)
                                    {
                                        list.GetChild(0).Focus();
                                        tab = 0;
                                    }

                                    currentTab = tab;
                                    selectedIndex = tab;
                                    GameMenu.ProfileOpen = true;
                                    switch (tab)
                                    {
                                        case 0:
                                            GameMessageHub.SendHeartbeat();
                                            break;
                                        case 1:
                                            GameClient.SendRankRequest();
                                            break;
                                        case 2:
                                            GameMessageHub.SendTick();
                                            break;
                                        case 3:
                                            GameMenu.ProfileOpen = false;
                                            GameMessageHub.SendTick();
                                            break;
                                    }

                                    Alerts.ShowNotice();
                                }

                                return;
                            }

                            // Inside a tab, tab 0 uses HandleItemCommand and tab 1
                            // HandleBarnCommand; tabs 2 and 3 use the switch below and other tabs
                            // are ignored.
                            switch (currentTab)
                            {
                                case 0:
                                    HandleItemCommand(obj);
                                    return;
                                case 1:
                                    HandleBarnCommand(obj);
                                    return;
                                case 2:
                                case 3:
                                    break;
                                default:
                                    return;
                            }

                            command = (MenuCommand)((object[])obj)[0];
                            switch (command.Code)
                            {
                                case 0:
                                    selectedItem = GetSelectedItem();
                                    options = new Vector();
                                    options.addElement(new MenuCommand(2, "Hủy", this));
                                    options.addElement(new MenuCommand(4, "Xem t.tin", this));
                                    ShowOptions(options, 0);
                                    return;
                                case 1:
                                    selectedItem = GetSelectedItem();
                                    if (selectedItem == null)
                                    {
                                        return;
                                    }

                                    // Tab 2 toggles the item in Actor.y.r and relabels the row by
                                    // ShowOverlay, text 254 when set and 255 when clear; tab 3
                                    // sends the key at once and removes its row.
                                    wardrobeChanged = true;
                                    if (currentTab == 2)
                                    {
                                        HomeScreen.AddOrToggleItem(Actor.y.r, selectedItem, true);
                                        if (selectedItem.ShowOverlay)
                                        {
                                            list.GetFocusedWidget(true).SelectCommand.Label = GameMessageHub.GetText(254);
                                            return;
                                        }

                                        list.GetFocusedWidget(true).SelectCommand.Label = GameMessageHub.GetText(255);
                                        return;
                                    }

                                    if (currentTab == 3)
                                    {
                                        GameMessageHub.SendStringList(new[]
                                        {
                                            selectedItem.Key
                                        });
                                        RemoveRowByKey(selectedItem.Key);
                                    }

                                    return;
                                case 2:
                                    if (selectedItem == null)
                                    {
                                        return;
                                    }

                                    Alerts.ShowWithActions("Bạn muốn hủy ", new MenuCommand(3, "Ok", this), MenuCommand.CancelInstance);
                                    return;
                                case 3:
                                    ((GameScreen)BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
                                    if (selectedItem == null)
                                    {
                                        return;
                                    }

                                    // Removal is refused with a literal message when Actor.y.b
                                    // returns true for the key; otherwise the key is sent and the
                                    // item leaves both itemLists[0] and the list.
                                    text = selectedItem.Key;
                                    if (!Actor.y.b(text))
                                    {
                                        GameMessageHub.SendLookupByName(text);
                                        itemLists[0].removeElement(selectedItem);
                                        RemoveRowByKey(selectedItem.Key);
                                        return;
                                    }

                                    Alerts.ShowCommandDefault("Không thể hủy đồ đang sử dụng");
                                    return;
                                case 4:
                                    if (selectedItem != null)
                                    {
                                        selectedItem.ShowDetails(null, null, null);
                                    }

                                    return;
                                case 7:
                                    MainContainer.ClearChildren();
                                    ShowCategories();
                                    return;
                            }

                            return;
                        default:
                            return;
                    }

                case 2:
                    // screenMode 2 serves the ShowCatalog list: code 0 pops the screen, 1 opens
                    // options for the focused row, 2 sets HomeScreen.SkipRefresh and
                    // GameState.State and passes a LazyImage with the id to
                    // MenuHandler.ProcessEvent, 5 sends the id and 6 opens a message.
                    command = (MenuCommand)((object[])obj)[0];
                    switch (command.Code)
                    {
                        case 0:
                            GameScreen.PopScreen(null);
                            return;
                        case 1:
                            Widget focused = list.GetFocusedWidget(true);
                            selectedFriend = !(focused is ListRow) ? null : (RemoteImage)((ListRow)focused).content;
                            options = new Vector();
                            options.addElement(new MenuCommand(2, GameMessageHub.GetText(327), this));
                            options.addElement(new MenuCommand(5, GameMessageHub.GetText(79), this));
                            options.addElement(new MenuCommand(6, GameMessageHub.GetText(54), this));
                            ((GameScreen)BaseCanvas.CurrentScreen).ShowOptions(options, 2);
                            return;
                        case 2:
                            if (selectedFriend != null)
                            {
                                LazyImage target = new LazyImage();
                                target.Id = selectedFriend.Id;
                                HomeScreen.SkipRefresh = true;
                                GameState.State = 29;
                                MenuHandler.ProcessEvent(target);
                            }

                            return;
                        case 5:
                            if (selectedFriend == null)
                            {
                                return;
                            }

                            GameMessageHub.SendTargetId(selectedFriend.Id);
                            Alerts.ShowNotice();
                            return;
                        case 6:
                            if (selectedFriend != null)
                            {
                                MenuHandler.ShowMessage(selectedFriend.Name);
                            }

                            return;
                    }

                    return;
                case 5:
                    // screenMode 5 serves the OptionSelector list: code 0 asks to leave and its
                    // confirm, code 3, navigates a new AreaSelectScreen; codes 2, 9, 10 and 13
                    // offer, read and send a room number or a ping.
                    command = (MenuCommand)((object[])obj)[0];
                    switch (command.Code)
                    {
                        case 0:
                            Alerts.ShowWithActions("Bạn muốn thoát?", new MenuCommand(3, "OK", this), MenuCommand.CancelInstance);
                            return;
                        case 1:
                            selectedOption = GetSelectedOption();
                            if (selectedOption == null)
                            {
                                return;
                            }

                            // C# remainder keeps the dividend's sign, so this holds for a positive
                            // SelectedId whose value modulo 10000 is 9: 20009 gives -9, while -9
                            // gives 9 and fails. The request is -90000 minus Offset, so Offset 3
                            // sends -90003.
                            if (-GameState.SelectedId % 10000 == -9)
                            {
                                GameClient.SendTradeRequest(GameState.SelectedId, GameState.CurrentPlayer.Id);
                            }

                            GameClient.SendItemRequest(-90000 - selectedOption.Offset);
                            selectedOption = null;
                            Alerts.ShowNotice();
                            return;
                        case 2:
                            selectedOption = GetSelectedOption();
                            options = new Vector();
                            options.addElement(new MenuCommand(13, "Cập nhật", this));
                            options.addElement(new MenuCommand(9, "Đến phòng số", this));
                            ShowOptions(options, 0);
                            return;
                        case 3:
                            AreaSelectScreen areaScreen = new AreaSelectScreen();
                            areaScreen.Navigate(1);
                            return;
                        case 9:
                            Alerts.OpenDialog("Nhập phòng cần đến", new MenuCommand(10, "Ok", this), MenuCommand.CancelInstance, 1);
                            inputField = ((SelectionPanel)GameScreen.ActivePopup).Input;
                            return;
                        case 10:
                            try
                            {
                                // Numbers above 1000 are refused with a literal message; otherwise
                                // -90000 - number + 1 is sent, so room 5 sends -90004. Non-numeric
                                // input is ignored.
                                number = Integer.parseInt(inputField.GetText());
                                if (number > 1000)
                                {
                                    Alerts.ShowCommandDefault("Số phòng phải nhỏ hơn 1000");
                                    return;
                                }

                                GameClient.SendTradeRequest(GameState.SelectedId, GameState.CurrentPlayer.Id);
                                GameClient.SendItemRequest(-90000 - number + 1);
                                Alerts.ShowNotice();
                            }
                            catch (NumberFormatException)
                            {
                            }

                            return;
                        case 13:
                            GameClient.SendPingRequest();
                            Alerts.ShowNotice();
                            return;
                    }

                    return;
            }
        }

        /// <summary>
        /// Only the array is created; its three slots stay null until assigned, which is why
        /// readers null-check itemLists entries.
        /// </summary>
        static ShopScreen()
        {
            itemLists = new Vector[3];
        }
    }
}
