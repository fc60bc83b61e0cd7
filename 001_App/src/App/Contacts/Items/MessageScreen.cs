using App.Me.Screens;
using App.Widgets.Animation;
using App.Game.Farm.Messages;
using vn.me.Ui;
using vn.me.Geometry;

namespace App.Contacts.Items {
    
    /// <summary>
    /// Message screen over five static entry lists shared by all instances. Category numbers are 0
    /// general, 1 request, 2 chat, 3 and 4. They match ChatListItem.Kind and index PageCounts.
    /// Pages hold 10 entries, and the server offset is page * 10.
    /// </summary>
    public sealed class MessageScreen : GameScreen {
        private static java.util.Vector generalEntries;
        
        private static java.util.Vector requestEntries;
        
        private static java.util.Vector chatEntries;
        
        private static java.util.Vector kindThreeEntries;
        
        private static java.util.Vector kindFourEntries;
        
        public static int[] PageCounts;
        
        public static game.platform.IImage[] PageImages;
        
        private game.platform.IImage requestIcon;
        
        private game.platform.IImage kindFourIcon;
        
        private static game.platform.IImage chatIcon;
        
        private game.platform.IImage kindThreeIcon;
        
        private game.platform.IImage generalIcon;
        
        private game.platform.IImage buddyIcon;
        
        private game.platform.IImage submenuIcon;
        
        private game.platform.IImage optionThreeIcon;
        
        private game.platform.IImage optionFourIcon;
        
        private int selectedIndex;
        
        private sbyte selectedRow;
        
        private Container list;
        
        private MenuCommand deleteCommand;
        
        private MenuCommand menuCommand;
        
        private MenuCommand secondaryMenuCommand;
        
        private MenuCommand replyCommand;
        
        private MenuCommand acceptCommand;
        
        private MenuCommand declineCommand;
        
        private MenuCommand optionsCommand;
        
        private bool returnToParent;
        
        private MenuCommand refreshCommand;
        
        private ChatListItem selectedItem;
        
        private bool hideListActions;
        
        private bool hasPendingRead;
        
        private java.util.Vector pendingRead;
        
        private bool onLastPage;
        
        private byte menuLevel;
        
        public bool IsBusy;
        
        private static bool hasUnread;
        
        /// <summary>
        /// Lists are created once per process; ResetAll empties them rather than replacing them.
        /// </summary>
        static MessageScreen() {
            GameScreen.InitStatics();
            generalEntries = new java.util.Vector();
            requestEntries = new java.util.Vector();
            chatEntries = new java.util.Vector();
            kindThreeEntries = new java.util.Vector();
            kindFourEntries = new java.util.Vector();
            PageCounts = new int[5];
            // Every index-only ImageLoader.a call in this file follows a call with "/message.dat";
            // keep the path call first.
            ImageLoader.a("/message.dat");
            chatIcon = ImageLoader.a(5);
        }
        
        public static void ClearStaticState() {
        }
        
        /// <summary>
        /// ShowRootMenu at the end replaces both commands from this constructor and clears
        /// LeftCommand.
        /// </summary>
        public MessageScreen() : 
                base(true) {
            this.selectedRow = 0;
            this.returnToParent = false;
            this.hideListActions = true;
            this.pendingRead = new java.util.Vector();
            this.Title = "MESSAGE_SCREEN";
            App.Dispatch.FarmScene.ConfigureDisplay(this);
            this.StatusText = GameMessageHub.GetText(166);
            ImageLoader.a("/message.dat");
            // PageImages is static and is rebuilt from a three-frame strip on every construction.
            SpriteStrip pageStrip = new SpriteStrip(ImageLoader.a(6), 3);
            PageImages = new game.platform.IImage[3];
            for (int i = 0; i < 3; i++) {
                PageImages[i] = pageStrip.GetFrame(i);
            }
            ImageLoader.a("/message.dat");
            MessageScreen.chatIcon = ImageLoader.a(5);
            this.kindFourIcon = ImageLoader.a(9);
            this.requestIcon = ImageLoader.a(3);
            this.kindThreeIcon = ImageLoader.a(4);
            this.generalIcon = ImageLoader.a(7);
            this.buddyIcon = ImageLoader.a(1);
            this.submenuIcon = ImageLoader.a(2);
            this.optionThreeIcon = ImageLoader.a(0);
            this.optionFourIcon = ImageLoader.a(8);
            MenuCommand.StaticInit();
            this.RightCommand = new MenuCommand(105, GameMessageHub.GetText(11), this);
            MenuCommand.StaticInit();
            this.optionsCommand = new MenuCommand(100, GameMessageHub.GetText(37), this);
            this.LeftCommand = this.optionsCommand;
            this.hideListActions = false;
            this.hasPendingRead = false;
            this.ShowRootMenu();
            // Opening the screen stops the blinking indicator drawn by DrawBorder.
            MessageScreen.hasUnread = false;
        }
        
        /// <summary>
        /// Submenu holding categories 3, 1 and 4 plus a buddy row. canGoBack selects command 105,
        /// which leaves the screen, or 55, which returns to the root menu.
        /// </summary>
        public void ShowMainMenu(bool canGoBack) {
            this.IsBusy = false;
            this.returnToParent = canGoBack;
            App.Me.Screens.AlertBox.CloseIfPending();
            this.MainContainer.ClearChildren();
            this.StatusText = GameMessageHub.GetText(23);
            MenuCommand.StaticInit();
            this.LeftCommand = new MenuCommand(15, GameMessageHub.GetText(54), App.Dialogs.MenuHandler.Instance);
            if (this.returnToParent) {
                MenuCommand.StaticInit();
                this.RightCommand = new MenuCommand(105, GameMessageHub.GetText(11), this);
            }
            else {
                MenuCommand.StaticInit();
                this.RightCommand = new MenuCommand(55, GameMessageHub.GetText(226), this);
            }
            // Row order below must match CurrentCategory for menuLevel 1 and the row cases in
            // Receive code 50.
            this.menuLevel = 1;
            java.util.Vector rows = new java.util.Vector();
            ChatListItem kindThreeRow = new ChatListItem();
            kindThreeRow.CustomIcon = this.kindThreeIcon;
            kindThreeRow.DisplayNameOverride = GameMessageHub.GetText(279);
            if (MessageScreen.kindThreeEntries.isEmpty()) {
                kindThreeRow.DisplayNameOverride = new java.lang.StringBuilder().append(kindThreeRow.DisplayNameOverride).append(" (0)").toString();
            }
            else {
                kindThreeRow.DisplayNameOverride = new java.lang.StringBuilder().append(kindThreeRow.DisplayNameOverride).append(MessageScreen.FormatCount(MessageScreen.kindThreeEntries)).toString();
            }
            ChatListItem requestRow = new ChatListItem();
            requestRow.CustomIcon = this.requestIcon;
            requestRow.DisplayNameOverride = GameMessageHub.GetText(275);
            if (MessageScreen.requestEntries.isEmpty()) {
                requestRow.DisplayNameOverride = new java.lang.StringBuilder().append(requestRow.DisplayNameOverride).append(" (0)").toString();
            }
            else {
                requestRow.DisplayNameOverride = new java.lang.StringBuilder().append(requestRow.DisplayNameOverride).append(MessageScreen.FormatCount(MessageScreen.requestEntries)).toString();
            }
            ChatListItem kindFourRow = new ChatListItem();
            kindFourRow.CustomIcon = this.kindFourIcon;
            kindFourRow.DisplayNameOverride = GameMessageHub.GetText(276);
            if (MessageScreen.kindFourEntries.isEmpty()) {
                kindFourRow.DisplayNameOverride = new java.lang.StringBuilder().append(kindFourRow.DisplayNameOverride).append(" (0)").toString();
            }
            else {
                kindFourRow.DisplayNameOverride = new java.lang.StringBuilder().append(kindFourRow.DisplayNameOverride).append(MessageScreen.FormatCount(MessageScreen.kindFourEntries)).toString();
            }
            ChatListItem buddyRow = new ChatListItem();
            buddyRow.CustomIcon = this.buddyIcon;
            buddyRow.DisplayNameOverride = GameMessageHub.GetText(280);
            rows.addElement(kindThreeRow);
            rows.addElement(requestRow);
            rows.addElement(kindFourRow);
            rows.addElement(buddyRow);
            this.RemoveWidget(this.list);
            this.list = MessageScreen.CreateList(new Region(0, Theme.TitleBarHeight, vn.me.core.BaseCanvas.ScreenWidth, vn.me.core.BaseCanvas.ScreenHeight - Theme.TitleBarHeight - Theme.FooterHeight), rows, null, new MenuCommand(50, "Vào", this), null);
            this.AddWidget(this.list);
            // Restores the saved row. Index 0 and out-of-range values fall back to the first row.
            if (((this.selectedIndex > 0) 
                        && (this.selectedIndex < this.list.GetChildCount()))) {
                this.list.GetChild(this.selectedIndex).Focus();
                return;
            }
            this.list.GetChild(0).Focus();
        }
        
        /// <summary>
        /// Files each entry into the list for its Kind; unknown kinds go to the general list. A
        /// single entry is treated as newly arrived and put at the front. A batch is treated as a
        /// page and appended in order.
        /// </summary>
        public static void DistributeEntries(java.util.Vector v) {
            bool foundUnread = false;
            int count = v.size();
            bool single = (count == 1);
            for (int i = 0; i < count; i++) {
                ChatListItem entry = ((ChatListItem)(v.elementAt(i)));
                if (!entry.UseSecondaryIcon) {
                    foundUnread = true;
                }
                switch (entry.Kind) {
                    case 1:
                        if (single) {
                            MessageScreen.requestEntries.insertElementAt(entry, 0);
                        }
                        else {
                            MessageScreen.requestEntries.addElement(entry);
                        }
                        break;
                    case 2:
                        if (single) {
                            MessageScreen.chatEntries.insertElementAt(entry, 0);
                        }
                        else {
                            MessageScreen.chatEntries.addElement(entry);
                        }
                        break;
                    case 3:
                        if (single) {
                            MessageScreen.kindThreeEntries.insertElementAt(entry, 0);
                        }
                        else {
                            MessageScreen.kindThreeEntries.addElement(entry);
                        }
                        break;
                    case 4:
                        if (single) {
                            MessageScreen.kindFourEntries.insertElementAt(entry, 0);
                        }
                        else {
                            MessageScreen.kindFourEntries.addElement(entry);
                        }
                        break;
                    default:
                        if (single) {
                            MessageScreen.generalEntries.insertElementAt(entry, 0);
                        }
                        else {
                            MessageScreen.generalEntries.addElement(entry);
                        }
                        break;
                }
            }
            // Only sets the unread flag. Clearing happens on leaving the screen, on construction
            // and in ResetAll.
            if (foundUnread) {
                MessageScreen.hasUnread = true;
            }
        }
        
        /// <summary>
        /// Stores incoming entries. When a category view is open (IsBusy), it first trims or clears
        /// that category and then redraws it. A null vector is ignored.
        /// </summary>
        public void ShowEntries(java.util.Vector entries, string title) {
            App.Me.Screens.AlertBox.CloseIfPending();
            if ((entries != null)) {
                int len = entries.size();
                if (this.IsBusy) {
                    this.list.ClearChildren();
                    if ((len != 0)) {
                        java.util.Vector current = this.CurrentCategoryList();
                        if ((current != null)) {
                            // One new entry: the list is trimmed to 9 so the insert brings it to
                            // 10. For example, 12 held means 3 are removed from the tail.
                            if ((len == 1)) {
                                len = (10 - len);
                                if (((len = (current.size() - len)) > 0)) {
                                    for (int i = 0; i < len; i++) {
                                        // Each pass removes at least the tail entry, since it
                                        // matches its own id.
                                        int id = ((ChatListItem)(current.elementAt((current.size() - 1)))).UnreadCount;
                                        this.RemoveEntryWidget(id);
                                        this.RemoveEntry(id);
                                    }
                                }
                            }
                            else {
                                // A batch replaces the whole current category.
                                current.removeAllElements();
                            }
                        }
                    }
                }
                MessageScreen.DistributeEntries(entries);
                if (this.IsBusy) {
                    switch (this.CurrentCategory()) {
                        case 0:
                            this.ShowCategory(title, MessageScreen.generalEntries);
                            return;
                        case 1:
                            this.ShowCategory(title, MessageScreen.requestEntries);
                            return;
                        case 2:
                            this.ShowCategory(title, MessageScreen.chatEntries);
                            return;
                        case 3:
                            this.ShowCategory(title, MessageScreen.kindThreeEntries);
                            return;
                        case 4:
                            this.ShowCategory(title, MessageScreen.kindFourEntries);
                            return;
                    }
                }
            }
        }
        
        /// <summary>
        /// Blinks the chat icon while unread entries exist. It is drawn on frames 11–49 of each
        /// 50-frame cycle, 10 pixels lower on screens narrower than 180, and at y 10 instead of 20
        /// when State is 27.
        /// </summary>
        public static void DrawBorder() {
            if (MessageScreen.hasUnread) {
                int phase = (vn.me.core.BaseCanvas.FrameCount % 50);
                if ((phase > 10)) {
                    int offset = 0;
                    if ((vn.me.core.BaseCanvas.ScreenWidth < 180)) {
                        offset = 10;
                    }
                    if ((App.Dialogs.GameState.State == 27)) {
                        vn.me.core.BaseCanvas.Graphics.drawImage(MessageScreen.chatIcon, 1, (offset + 10), 0);
                        return;
                    }
                    vn.me.core.BaseCanvas.Graphics.drawImage(MessageScreen.chatIcon, 1, (offset + 20), 0);
                }
            }
        }
        
        internal static byte CategoryOf(MessageScreen screen) {
            return ((byte)(screen.CurrentCategory()));
        }
        
        internal static void ClearCategory(MessageScreen screen) {
            switch (screen.CurrentCategory()) {
                case 0:
                    MessageScreen.generalEntries.removeAllElements();
                    return;
                case 1:
                    MessageScreen.requestEntries.removeAllElements();
                    return;
                case 2:
                    MessageScreen.chatEntries.removeAllElements();
                    return;
                case 3:
                    MessageScreen.kindThreeEntries.removeAllElements();
                    return;
                case 4:
                    MessageScreen.kindFourEntries.removeAllElements();
                    return;
            }
        }
        
        /// <summary>
        /// The listener is installed before the request so the reply reaches it; the first page is
        /// requested at offset 0.
        /// </summary>
        private void RequestPage(byte category, string title) {
            global::Game.Services.MessageDispatcher.SharedListener = new TaggedResultHandler(this, title);
            GameMessageHub.SendByteAndInt(category, 0);
            App.Me.Screens.AlertBox.ShowNotice();
        }
        
        /// <summary>
        /// Shows one page of a category. IsBusy is set even when no category is active, and
        /// ShowEntries uses it to refresh the open view.
        /// </summary>
        private void ShowCategory(string title, java.util.Vector entries) {
            this.IsBusy = true;
            App.Me.Screens.AlertBox.CloseIfPending();
            sbyte category = this.CurrentCategory();
            if (category >= 0) {
                this.hideListActions = false;
                App.Me.Screens.AlertBox.CloseIfPending();
                this.StatusText = title;
                this.MainContainer.ClearChildren();
                int count = entries.size();
                if ((count > 0)) {
                    this.list = MessageScreen.CreateList(new Region(0, Theme.TitleBarHeight, vn.me.core.BaseCanvas.ScreenWidth, vn.me.core.BaseCanvas.ScreenHeight - Theme.TitleBarHeight - Theme.FooterHeight - Theme.IconPadding), entries, null, new MenuCommand(107, "Chọn", this), null);
                    Container.EnsureInitialized2();
                    Container pager = new Container(0, 0, vn.me.core.BaseCanvas.ScreenWidth, Theme.FooterHeight);
                    bool hasPager = false;
                    BoardCell button;
                    // A back button appears only past the first page.
                    if ((MessageScreen.PageCounts[category] > 0)) {
                        button = new BoardCell("<<<");
                        button.Anchor = 17;
                        int padding = Theme.IconPadding;
                        button.SetBounds(padding, padding, 30, Theme.FooterHeight);
                        MenuCommand.StaticInit();
                        button.SelectCommand = new MenuCommand(52, GameMessageHub.GetText(242), this);
                        pager.AddChild(button);
                        hasPager = true;
                    }
                    this.onLastPage = true;
                    // Eleven or more entries means more than the 10 shown, so a next button
                    // appears and this is not the last page.
                    if ((count >= 11)) {
                        this.onLastPage = false;
                        button = new BoardCell(">>>");
                        button.Anchor = 17;
                        button.SetBounds(vn.me.core.BaseCanvas.ScreenWidth - 30 - Theme.IconPadding, Theme.IconPadding, 30, Theme.FooterHeight);
                        MenuCommand.StaticInit();
                        button.SelectCommand = new MenuCommand(53, GameMessageHub.GetText(241), this);
                        pager.AddChild(button);
                        hasPager = true;
                    }
                    if (hasPager) {
                        ScrollingLabel.InitializeStatics();
                        // Page numbers are shown from 1; PageCounts counts from 0.
                        ScrollingLabel pageLabel = new ScrollingLabel(new java.lang.StringBuilder().append(GameMessageHub.GetText(271)).append("-").append((MessageScreen.PageCounts[category] + 1)).toString());
                        pageLabel.NormalFont = App.Dispatch.Assets.oj;
                        pageLabel.Anchor = 17;
                        pageLabel.SetBounds(0, Theme.IconPadding, vn.me.core.BaseCanvas.ScreenWidth, Theme.FooterHeight);
                        pager.AddChild(pageLabel);
                    }
                    if ((pager.GetChildCount() > 0)) {
                        this.list.AddChild(pager);
                        this.list.SetLayoutMode(1);
                    }
                    if ((!entries.isEmpty())) {
                        this.list.GetChild(0).Focus();
                    }
                    this.AddWidget(this.list);
                }
                else {
                    this.RemoveWidget(this.list);
                    ScrollingLabel.InitializeStatics();
                    ScrollingLabel emptyLabel = new ScrollingLabel(GameMessageHub.GetText(202));
                    emptyLabel.NormalFont = App.Dispatch.Assets.oj;
                    emptyLabel.SetBounds(0, (Theme.FooterHeight + Theme.TitleBarHeight), vn.me.core.BaseCanvas.ScreenWidth, Theme.FooterHeight);
                    emptyLabel.Anchor = 17;
                    this.AddWidget(emptyLabel);
                }
                // Root-level categories 0 and 2 go back to the root menu (55); submenu categories
                // go back to the submenu (108).
                switch (category) {
                    case 0:
                    case 2: {
                        MenuCommand.StaticInit();
                        this.RightCommand = new MenuCommand(55, GameMessageHub.GetText(226), this);
                        break;
                    }
                    case 1:
                    case 3:
                    case 4: {
                        MenuCommand.StaticInit();
                        this.RightCommand = new MenuCommand(108, GameMessageHub.GetText(226), this);
                        break;
                    }
                }
                this.LeftCommand = this.optionsCommand;
            }
        }
        
        /// <summary>
        /// Builds a scrolling list of at most 10 rows. A null or empty vector yields a bare
        /// container with no children, so callers must not focus child 0 in that case.
        /// </summary>
        private static Container CreateList(Region region, java.util.Vector entries, MenuCommand leftCommand, MenuCommand selectCommand, MenuCommand rightCommand) {
            Container.EnsureInitialized2();
            Container result = new Container(region.X, region.Y, region.Size.X, region.Size.Y);
            if (((entries != null) 
                        && (entries.isEmpty() == false))) {
                int count = entries.size();
                for (int i = 0; ((i < count) 
                            && (i < 10)); i++) {
                    ChatListItem entry = ((ChatListItem)(entries.elementAt(i)));
                    // The name is cached by Rank before the panel for the entry is built.
                    App.Dialogs.MenuHandler.CacheById(App.Buddy.Screens.BuddyScreen.Registry, entry.Rank, entry.Name);
                    App.Screens.GrainPanel.InitializeStatics();
                    // Row width is the container width minus margin and padding on both sides.
                    App.Screens.GrainPanel panel = new App.Screens.GrainPanel(entry, (result.Width - ((result.Margin + result.Padding) * 2)), Theme.ItemHeight);
                    panel.TitleRenderer = App.Dispatch.Assets.oj;
                    panel.FooterRenderer = App.Dispatch.Assets.oj;
                    panel.BodyRenderer = App.Dispatch.Assets.oo;
                    panel.WideTitleRenderer = App.Dispatch.Assets.oh;
                    panel.WideBodyRenderer = App.Dispatch.Assets.om;
                    panel.SelectCommand = selectCommand;
                    panel.LeftCommand = leftCommand;
                    panel.RightCommand = rightCommand;
                    panel.ResetPhase();
                    result.AddChild(panel);
                }
                result.Spacing = 0;
                result.VerticallyScrollable = true;
                result.Navigating = true;
                result.SetLayoutMode(1);
                if ((count > 0)) {
                    result.Focused = true;
                    result.GetChild(0).Focus();
                }
                return result;
            }
            return new Container();
        }
        
        /// <summary>
        /// Removes the first row whose entry has this id, together with the stored entry. Other
        /// widget types, such as the pager, are skipped.
        /// </summary>
        private void RemoveEntryWidget(int id) {
            if ((this.list != null)) {
                int count = this.list.GetChildCount();
                for (int i = 0; (i < count); i++) {
                    Widget child = this.list.GetChild(i);
                    if (child is MessageItem) {
                        MessageItem item = ((MessageItem)(child));
                        if (((ChatListItem)(item.content)).UnreadCount == id) {
                            this.list.RemoveChild(item);
                            this.list.SetLayoutMode(1);
                            this.RemoveEntry(id);
                            // count was taken before removal, so above 1 means another child
                            // remains to take focus.
                            if ((count > 1)) {
                                this.list.GetChild(0).Focus();
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// True if any entry, not just the first 10, is still unread; an empty list gives false.
        /// </summary>
        private static bool HasUnread(java.util.Vector entries) {
            int i = entries.size();
            do {
                i--;
                if ((i < 0)) {
                    return false;
                }
            }
            while (((ChatListItem)(entries.elementAt(i))).UseSecondaryIcon);
            return true;
        }
        
        private java.util.Vector CurrentCategoryList() {
            java.util.Vector result = null;
            switch (this.CurrentCategory()) {
                case 0:
                    result = MessageScreen.generalEntries;
                    break;
                case 1:
                    result = MessageScreen.requestEntries;
                    break;
                case 2:
                    result = MessageScreen.chatEntries;
                    break;
                case 3:
                    result = MessageScreen.kindThreeEntries;
                    break;
                case 4:
                    result = MessageScreen.kindFourEntries;
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Produces " (unread/shown)", where shown is capped at 10. For example, 14 entries with 3
        /// unread among the first 10 give " (3/10)".
        /// </summary>
        private static string FormatCount(java.util.Vector entries) {
            if ((entries == null)) {
                return " (0)";
            }
            int total;
            if (((total = entries.size()) >= 11)) {
                total = 10;
            }
            return new java.lang.StringBuilder(" (").append(MessageScreen.CountUnread(entries)).append("/").append(total).append(")").toString();
        }
        
        /// <summary>
        /// Root menu. Row order must match CurrentCategory for menuLevel 0 and the row cases in
        /// Receive code 50.
        /// </summary>
        private void ShowRootMenu() {
            this.IsBusy = false;
            this.MainContainer.ClearChildren();
            this.StatusText = GameMessageHub.GetText(277);
            this.menuLevel = 0;
            java.util.Vector rows = new java.util.Vector();
            ChatListItem generalRow = new ChatListItem();
            generalRow.CustomIcon = this.generalIcon;
            generalRow.DisplayNameOverride = GameMessageHub.GetText(274);
            if (MessageScreen.generalEntries.isEmpty()) {
                generalRow.DisplayNameOverride = new java.lang.StringBuilder().append(generalRow.DisplayNameOverride).append(" (0)").toString();
            }
            else {
                generalRow.DisplayNameOverride = new java.lang.StringBuilder().append(generalRow.DisplayNameOverride).append(MessageScreen.FormatCount(MessageScreen.generalEntries)).toString();
            }
            ChatListItem chatRow = new ChatListItem();
            chatRow.CustomIcon = MessageScreen.chatIcon;
            chatRow.DisplayNameOverride = GameMessageHub.GetText(246);
            if (MessageScreen.chatEntries.isEmpty()) {
                chatRow.DisplayNameOverride = new java.lang.StringBuilder().append(chatRow.DisplayNameOverride).append(" (0)").toString();
            }
            else {
                chatRow.DisplayNameOverride = new java.lang.StringBuilder().append(chatRow.DisplayNameOverride).append(MessageScreen.FormatCount(MessageScreen.chatEntries)).toString();
            }
            ChatListItem submenuRow = new ChatListItem();
            submenuRow.CustomIcon = this.submenuIcon;
            submenuRow.DisplayNameOverride = GameMessageHub.GetText(23);
            // The submenu row carries a badge when any of its three categories holds an unread
            // entry.
            if (MessageScreen.HasUnread(MessageScreen.kindThreeEntries) || MessageScreen.HasUnread(MessageScreen.requestEntries) || MessageScreen.HasUnread(MessageScreen.kindFourEntries)) {
                submenuRow.BadgeIcon = ImageLoader.a("/profile.dat", 26);
            }
            ChatListItem optionThreeRow = new ChatListItem();
            optionThreeRow.CustomIcon = this.optionThreeIcon;
            optionThreeRow.DisplayNameOverride = GameMessageHub.GetText(278);
            ChatListItem optionFourRow = new ChatListItem();
            optionFourRow.CustomIcon = this.optionFourIcon;
            optionFourRow.DisplayNameOverride = GameMessageHub.GetText(307);
            ChatListItem playerRow = new ChatListItem();
            playerRow.CustomIcon = ImageLoader.a("/profile.dat", 16);
            playerRow.DisplayNameOverride = App.Dialogs.GameState.CurrentPlayer.Key;
            ChatListItem backRow = new ChatListItem();
            backRow.CustomIcon = ImageLoader.a("/common.dat", 8);
            backRow.DisplayNameOverride = GameMessageHub.GetText(229);
            rows.addElement(generalRow);
            rows.addElement(chatRow);
            rows.addElement(submenuRow);
            rows.addElement(optionThreeRow);
            rows.addElement(optionFourRow);
            rows.addElement(playerRow);
            rows.addElement(backRow);
            this.RemoveWidget(this.list);
            this.list = MessageScreen.CreateList(new Region(0, Theme.TitleBarHeight, vn.me.core.BaseCanvas.ScreenWidth, vn.me.core.BaseCanvas.ScreenHeight - Theme.TitleBarHeight - Theme.FooterHeight), rows, null, new MenuCommand(50, "Vào", this), null);
            this.AddWidget(this.list);
            if (((this.selectedIndex > 0) 
                        && (this.selectedIndex < this.list.GetChildCount()))) {
                this.list.GetChild(this.selectedIndex).Focus();
            }
            else {
                this.list.GetChild(0).Focus();
            }
            MenuCommand.StaticInit();
            this.RightCommand = new MenuCommand(105, GameMessageHub.GetText(11), this);
            this.LeftCommand = null;
        }
        
        /// <summary>
        /// Walks backward so removals do not skip elements, and removes every entry with this id.
        /// </summary>
        private void RemoveEntry(int id) {
            java.util.Vector current;
            if ((null != (current = this.CurrentCategoryList()))) {
                int i = current.size();
                for (; ; ) {
                    i--;
                    if ((i < 0)) {
                        return;
                    }
                    if (((ChatListItem)(current.elementAt(i))).UnreadCount == id) {
                        current.removeElementAt(i);
                    }
                }
            }
        }
        
        /// <summary>
        /// Counts unread entries among the first 10 only, matching what one page shows.
        /// </summary>
        private static int CountUnread(java.util.Vector entries) {
            int total = entries.size();
            int unread = 0;
            for (int i = 0; ((i < total) 
                        && (i < 10)); i++) {
                if ((!((ChatListItem)(entries.elementAt(i))).UseSecondaryIcon)) {
                    unread++;
                }
            }
            return unread;
        }
        
        /// <summary>
        /// Maps (menuLevel, selectedRow) to a category. Level 0 rows 0 and 1 give 0 and 2; level 1
        /// rows 0, 1 and 2 give 3, 1 and 4; anything else gives -1.
        /// </summary>
        private sbyte CurrentCategory() {
            switch (this.menuLevel) {
                case 0:
                {
                    switch (this.selectedRow) {
                        case 0:
                        {
                            return 0;
                        }
                        case 1:
                        {
                            return 2;
                        }
                    }
                    break;
                }
                case 1:
                {
                    switch (this.selectedRow) {
                        case 0:
                        {
                            return 3;
                        }
                        case 1:
                        {
                            return 1;
                        }
                        case 2:
                        {
                            return 4;
                        }
                    }
                    break;
                }
            }
            return -1;
        }
        
        /// <summary>
        /// Reports every item opened since the last flush in one message and then empties the
        /// queue.
        /// </summary>
        private void FlushReadEntries() {
            if (this.hasPendingRead) {
                int count;
                if (((count = this.pendingRead.size()) > 0)) {
                    ChatListItem[] items = new ChatListItem[count];
                    for (int i = 0; (i < count); i++) {
                        items[i] = ((ChatListItem)(this.pendingRead.elementAt(i)));
                    }
                    GameMessageHub.SendItemIds(items);
                    this.pendingRead.removeAllElements();
                }
            }
        }
        
        /// <summary>
        /// Null when focus is on something other than a message row, such as a pager button.
        /// </summary>
        private ChatListItem SelectedItem() {
            Widget focused;
            if ((focused = this.list.GetFocusedWidget(true)) is MessageItem) {
                return ((ChatListItem)(((MessageItem)(focused)).content));
            }
            return null;
        }
        
        public static void ResetAll() {
            if ((MessageScreen.generalEntries != null)) {
                MessageScreen.generalEntries.removeAllElements();
            }
            if ((MessageScreen.requestEntries != null)) {
                MessageScreen.requestEntries.removeAllElements();
            }
            if ((MessageScreen.chatEntries != null)) {
                MessageScreen.chatEntries.removeAllElements();
            }
            if ((MessageScreen.kindThreeEntries != null)) {
                MessageScreen.kindThreeEntries.removeAllElements();
            }
            if ((MessageScreen.kindFourEntries != null)) {
                MessageScreen.kindFourEntries.removeAllElements();
            }
            if ((MessageScreen.PageCounts != null)) {
                for (int i = 0; (i < MessageScreen.PageCounts.Length); i++) {
                    MessageScreen.PageCounts[i] = 0;
                }
            }
            MessageScreen.hasUnread = false;
        }
        
        /// <summary>
        /// Restores focus to the saved row, or to the first row when the index is out of range.
        /// </summary>
        public sealed override void Hide() {
            if ((this.list != null)) {
                if (((this.selectedIndex >= 0) 
                            && (this.selectedIndex < this.list.GetChildCount()))) {
                    this.list.GetChild(this.selectedIndex).Focus();
                }
                else {
                    this.list.GetChild(0).Focus();
                }
            }
            base.Hide();
        }
        
        public sealed override void PaintBackground() {
            vn.me.core.BaseCanvas.Graphics.setColor(16777215);
            vn.me.core.BaseCanvas.Graphics.fillRect(0, 0, vn.me.core.BaseCanvas.ScreenWidth, vn.me.core.BaseCanvas.ScreenHeight);
        }
        
        /// <summary>
        /// obj must be an object array whose first element is a MenuCommand; its Code selects the
        /// action.
        /// </summary>
        public sealed override void Receive(object obj) {
            int code = ((MenuCommand)((object[])obj)[0]).Code;
            SelectionPanel panel;
            string text;
            sbyte category;
            java.util.Vector entries;
            switch (code) {
                // Deletes marked entries. This needs an open category, because CurrentCategoryList
                // is null otherwise.
                case 0: {
                    entries = this.CurrentCategoryList();
                    java.util.Vector removedIds = new java.util.Vector();
                    int i = entries.size();
                    // Walks backward because RemoveEntryWidget also drops the entry from this same
                    // list.
                    while (true) {
                        i--;
                        if (i < 0) {
                            break;
                        }
                        ChatListItem entry = (ChatListItem)entries.elementAt(i);
                        if (entry.UseAltBadge) {
                            removedIds.addElement(java.lang.Integer.valueOf(entry.UnreadCount));
                            this.RemoveEntryWidget(entry.UnreadCount);
                        }
                    }
                    // Payload is two bytes, 5 and 7, then the count and the ids. Ids were
                    // collected from the tail and are written from the end again, so they go out
                    // in list order. A write IOException is swallowed and the message is still
                    // sent.
                    App.Me.Messaging.MessageWriter message = new App.Me.Messaging.MessageWriter(108);
                    try {
                        message.c().writeByte(5);
                        message.c().writeByte(7);
                        int n = removedIds.size();
                        message.c().writeInt(n);
                        while (true) {
                            n--;
                            if (n < 0) {
                                break;
                            }
                            message.c().writeInt(((java.lang.Integer)removedIds.elementAt(n)).intValue());
                        }
                    }
                    catch (java.io.IOException) {
                    }
                    App.Client.GameClient.Outbox.a(message);
                    message.d();
                    // If the last page is now empty, the previous page is loaded instead.
                    if (this.list.GetChildCount() == 0 && this.onLastPage) {
                        this.Receive(new object[] { new MenuCommand(52, "", this) });
                        return;
                    }
                    // Only categories above 0 reload the current page here.
                    category = this.CurrentCategory();
                    if (category > 0) {
                        GameMessageHub.SendByteAndInt((byte)category, MessageScreen.PageCounts[category] * 10);
                        App.Me.Screens.AlertBox.ShowNotice();
                    }
                    return;
                }
                case 6: {
                    if (this.selectedItem == null) {
                        return;
                    }
                    ChatListItem item = this.selectedItem;
                    string prompt = new java.lang.StringBuilder().append(GameMessageHub.GetText(188)).append(item.Name).append(":").toString();
                    MenuCommand.StaticInit();
                    App.Me.Screens.AlertBox.OpenDialog(prompt, new MenuCommand(103, GameMessageHub.GetText(59), item, this), MenuCommand.CancelInstance, 0);
                    return;
                }
                // Input that is empty after trimming is ignored and the popup stays open.
                case 24:
                    panel = (SelectionPanel)GameScreen.ActivePopup;
                    text = panel.GetOptionText(0).Trim();
                    if ("" == text) {
                        return;
                    }
                    App.Me.Screens.AlertBox.ShowNotice();
                    panel.Dismiss();
                    GameMessageHub.SendNameRequest(text);
                    return;
                case 50:
                    // -1 means nothing is focused; the saved index is cleared and nothing opens.
                    this.selectedRow = (sbyte)this.list.FindFocusedIndex();
                    if (this.selectedRow < 0) {
                        this.selectedIndex = -1;
                        return;
                    }
                    App.Me.Screens.AlertBox.ShowNotice();
                    this.selectedIndex = this.selectedRow;
                    switch (this.menuLevel) {
                        case 0:
                            switch (this.selectedRow) {
                                // A cached category opens directly; an empty one requests its
                                // first page from the server.
                                case 0:
                                    if (!MessageScreen.generalEntries.isEmpty()) {
                                        this.ShowCategory(GameMessageHub.GetText(274), MessageScreen.generalEntries);
                                        return;
                                    }
                                    this.RequestPage((byte)this.CurrentCategory(), GameMessageHub.GetText(274));
                                    return;
                                case 1:
                                    if (!MessageScreen.chatEntries.isEmpty()) {
                                        this.ShowCategory(GameMessageHub.GetText(246), MessageScreen.chatEntries);
                                        return;
                                    }
                                    this.RequestPage((byte)this.CurrentCategory(), GameMessageHub.GetText(246));
                                    return;
                                // Focuses the first submenu row, then saves 2 so returning to the
                                // root refocuses the submenu row.
                                case 2:
                                    this.selectedIndex = 0;
                                    this.ShowMainMenu(this.returnToParent);
                                    this.selectedIndex = 2;
                                    return;
                                case 3:
                                    App.Me.Screens.AlertBox.ShowChoice(GameMessageHub.GetText(355), true);
                                    return;
                                case 4:
                                    App.Me.Screens.AlertBox.ShowChoice(GameMessageHub.GetText(355), true);
                                    return;
                                case 5:
                                    GameMessageHub.SendTargetId(App.Dialogs.GameState.CurrentPlayer.Id);
                                    App.Me.Screens.AlertBox.ShowNotice();
                                    return;
                                case 6:
                                    App.Dialogs.MenuHandler.ShowMainMenu();
                                    return;
                            }
                            break;
                        case 1:
                            switch (this.selectedRow) {
                                case 0:
                                    if (!MessageScreen.kindThreeEntries.isEmpty()) {
                                        this.ShowCategory(GameMessageHub.GetText(279), MessageScreen.kindThreeEntries);
                                        return;
                                    }
                                    this.RequestPage((byte)this.CurrentCategory(), GameMessageHub.GetText(279));
                                    return;
                                case 1:
                                    if (!MessageScreen.requestEntries.isEmpty()) {
                                        this.ShowCategory(GameMessageHub.GetText(275), MessageScreen.requestEntries);
                                        return;
                                    }
                                    this.RequestPage((byte)this.CurrentCategory(), GameMessageHub.GetText(275));
                                    return;
                                case 2:
                                    if (!MessageScreen.kindFourEntries.isEmpty()) {
                                        this.ShowCategory(GameMessageHub.GetText(276), MessageScreen.kindFourEntries);
                                        return;
                                    }
                                    this.RequestPage((byte)this.CurrentCategory(), GameMessageHub.GetText(276));
                                    return;
                                case 3:
                                    App.Buddy.Screens.BuddyScreen.ResetSession();
                                    GameMessageHub.SendQuantityRequest(App.Dialogs.GameState.CurrentPlayer.Id, 0);
                                    App.Me.Screens.AlertBox.ShowNotice();
                                    return;
                            }
                            break;
                    }
                    return;
                case 51: {
                    this.selectedItem = this.SelectedItem();
                    ChatListItem item = this.selectedItem;
                    if (item != null) {
                        // The first open of an unread entry queues it for the read report sent by
                        // FlushReadEntries.
                        if (!item.UseSecondaryIcon) {
                            this.hasPendingRead = true;
                            this.pendingRead.addElement(item);
                        }
                        item.UseSecondaryIcon = true;
                        switch (item.Kind) {
                            // A request is removed from the list at once and offers accept (77) or
                            // decline (78), both keyed by Rank.
                            case 1:
                                this.RemoveEntryWidget(item.UnreadCount);
                                MenuCommand.StaticInit();
                                this.acceptCommand = new MenuCommand(77, GameMessageHub.GetText(245), this);
                                MenuCommand.StaticInit();
                                this.declineCommand = new MenuCommand(78, GameMessageHub.GetText(313), this);
                                App.Me.Screens.AlertBox.ShowWithThreeActions(new java.lang.StringBuilder().append(item.Name).append(" ").append(item.Preview).toString(), this.acceptCommand, null, this.declineCommand);
                                return;
                            case 2:
                                MenuCommand.StaticInit();
                                this.replyCommand = new MenuCommand(6, GameMessageHub.GetText(67), this);
                                App.Me.Screens.AlertBox.ShowWithThreeActions(item.Preview, this.replyCommand, null, MenuCommand.CancelInstance);
                                return;
                            case 3:
                                return;
                            default:
                                App.Me.Screens.AlertBox.ShowWithThreeActions(item.Preview, null, null, MenuCommand.CancelInstance);
                                return;
                        }
                    }
                    return;
                }
                // Ignored on the first page or without a category. For example, page 2 requests
                // offset 10.
                case 52:
                    category = this.CurrentCategory();
                    if (category < 0 || MessageScreen.PageCounts[category] <= 0) {
                        return;
                    }
                    App.Me.Screens.AlertBox.ShowNotice();
                    // The listener is installed before the request goes out.
                    global::Game.Services.MessageDispatcher.SharedListener = new UnreadDecrementHandler(this);
                    App.Me.Screens.AlertBox.ShowNotice();
                    GameMessageHub.SendByteAndInt((byte)category, (MessageScreen.PageCounts[category] - 1) * 10);
                    return;
                // Has no upper bound check; the server's reply decides whether another page
                // exists.
                case 53:
                    global::Game.Services.MessageDispatcher.SharedListener = new UnreadIncrementHandler(this);
                    App.Me.Screens.AlertBox.ShowNotice();
                    category = this.CurrentCategory();
                    if (category < 0) {
                        return;
                    }
                    GameMessageHub.SendByteAndInt((byte)category, (MessageScreen.PageCounts[category] + 1) * 10);
                    return;
                case 54:
                    // Reads are reported before the reload so the new page reflects them.
                    this.FlushReadEntries();
                    global::Game.Services.MessageDispatcher.SharedListener = new NonEmptyResultHandler(this);
                    category = this.CurrentCategory();
                    if (category >= 0) {
                        GameMessageHub.SendByteAndInt((byte)category, MessageScreen.PageCounts[category] * 10);
                    }
                    App.Me.Screens.AlertBox.ShowNotice();
                    return;
                case 55:
                    this.FlushReadEntries();
                    this.ShowRootMenu();
                    return;
                case 77:
                    base.RemovePopup(GameScreen.ActivePopup);
                    if (this.selectedItem == null) {
                        return;
                    }
                    GameMessageHub.SendPageRequest(this.selectedItem.Rank);
                    return;
                case 78:
                    base.RemovePopup(GameScreen.ActivePopup);
                    if (this.selectedItem == null) {
                        return;
                    }
                    GameMessageHub.SendStatusRequest(this.selectedItem.Rank);
                    return;
                case 100: {
                    this.selectedItem = this.SelectedItem();
                    java.util.Vector options = new java.util.Vector();
                    MenuCommand.StaticInit();
                    this.menuCommand = new MenuCommand(15, GameMessageHub.GetText(54), App.Dialogs.MenuHandler.Instance);
                    MenuCommand.StaticInit();
                    this.secondaryMenuCommand = new MenuCommand(35, GameMessageHub.GetText(65), App.Dialogs.MenuHandler.Instance);
                    MenuCommand.StaticInit();
                    this.refreshCommand = new MenuCommand(54, GameMessageHub.GetText(167), this);
                    MenuCommand.StaticInit();
                    this.deleteCommand = new MenuCommand(0, GameMessageHub.GetText(312), this);
                    options.addElement(this.menuCommand);
                    options.addElement(this.secondaryMenuCommand);
                    // Refresh and delete are offered only when list actions are shown.
                    if (!this.hideListActions) {
                        options.addElement(this.refreshCommand);
                        options.addElement(this.deleteCommand);
                    }
                    MenuCommand.StaticInit();
                    options.addElement(new MenuCommand(109, GameMessageHub.GetText(273), this));
                    this.ShowOptions(options, 0);
                    return;
                }
                case 102: {
                    panel = (SelectionPanel)GameScreen.ActivePopup;
                    text = panel.GetOptionText(0);
                    string second = panel.GetOptionText(1);
                    GameMessageHub.SendStringPair(text, second);
                    ((GameScreen)vn.me.core.BaseCanvas.GetScreen()).RemovePopup(GameScreen.ActivePopup);
                    return;
                }
                case 103:
                    if (this.selectedItem == null) {
                        return;
                    }
                    panel = (SelectionPanel)GameScreen.ActivePopup;
                    text = panel.Input.GetText();
                    // An empty reply is ignored and the dialog stays open.
                    if (text.Length == 0) {
                        return;
                    }
                    GameMessageHub.SendIdAndName(this.selectedItem.Rank, text);
                    panel.Dismiss();
                    return;
                case 105:
                    MessageScreen.hasUnread = false;
                    this.FlushReadEntries();
                    vn.me.core.BaseCanvas.GetScreen();
                    GameScreen.PopScreen(null);
                    return;
                case 106:
                    if (this.selectedItem == null) {
                        return;
                    }
                    this.selectedItem.UseAltBadge = !this.selectedItem.UseAltBadge;
                    return;
                case 107:
                    this.selectedItem = this.SelectedItem();
                    if (this.selectedItem != null) {
                        java.util.Vector options = new java.util.Vector();
                        MenuCommand.StaticInit();
                        options.addElement(new MenuCommand(51, GameMessageHub.GetText(27), this));
                        // The label offered reflects the entry's current mark.
                        if (this.selectedItem.UseAltBadge) {
                            MenuCommand.StaticInit();
                            options.addElement(new MenuCommand(106, GameMessageHub.GetText(281), this));
                        }
                        else {
                            MenuCommand.StaticInit();
                            options.addElement(new MenuCommand(106, GameMessageHub.GetText(282), this));
                        }
                        this.ShowOptions(options, 2);
                    }
                    return;
                case 108:
                    this.ShowMainMenu(this.returnToParent);
                    return;
                // If any entry is unmarked, marks all; if all are marked, unmarks all. An empty
                // list changes nothing. This needs an open category.
                case 109: {
                    entries = this.CurrentCategoryList();
                    bool markAll = false;
                    int i = entries.size();
                    while (true) {
                        i--;
                        if (i < 0) {
                            break;
                        }
                        if (!((ChatListItem)entries.elementAt(i)).UseAltBadge) {
                            markAll = true;
                            break;
                        }
                    }
                    i = entries.size();
                    while (true) {
                        i--;
                        if (i < 0) {
                            break;
                        }
                        ((ChatListItem)entries.elementAt(i)).UseAltBadge = markAll;
                    }
                    return;
                }
            }
        }
    }
}
