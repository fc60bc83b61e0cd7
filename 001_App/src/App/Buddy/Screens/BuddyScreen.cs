/*
 * Shows a paged list of records as selectable panels and turns menu commands into outgoing
 * messages. Load rebuilds the scrolling container from a vector of LazyImage records, caches each
 * record's id and key in the shared Registry, and adds a page navigation bar in Mode 1. Receive
 * dispatches on the command code: option menus, removal and status requests, marking entries for a
 * batch send, and page changes that request a new slice of records. Mode, pageIndex, Pending and
 * Registry are static and outlive any one screen, so ResetState and ClearAll reset them
 * explicitly.
 */
using System.Runtime.CompilerServices;
using App.Client;
using App.Dialogs;
using App.Dispatch;
using App.Game.Farm.Messages;
using App.Me.Messaging;
using App.Me.Screens;
using App.Screens;
using App.Widgets.Animation;
using Game.Services;
using IKVM.Attributes;
using java.lang;
using java.util;
using vn.me.Ui;
using vn.me.core;

namespace App.Buddy.Screens
{
    [SourceFile(null)]
    public sealed class BuddyScreen : GameScreen
    {
        /// <summary>
        /// Within this class Mode is only ever set to 1; UpdateStatus, the navigation bar,
        /// first-child focus and several menus are gated on it.
        /// </summary>
        public static byte Mode;

        /// <summary>
        /// Zero-based page number, static so it survives the screen being recreated; the next and
        /// previous commands send pageIndex * 20 as the request offset.
        /// </summary>
        private static int pageIndex;

        /// <summary>
        /// Records currently shown, in the same order as the first children of list, which
        /// GetSelectedEntry and RemoveRecord both rely on.
        /// </summary>
        private Vector entries;

        private Container list;

        /// <summary>
        /// Entry captured when a menu opens, so follow-up commands act on it even after focus moves
        /// to a popup.
        /// </summary>
        private LazyImage selected;

        /// <summary>
        /// Filled by the batch send in case 18; only ClearAll empties it.
        /// </summary>
        public static Vector Pending;

        /// <summary>
        /// Entries marked with command 17, created on first use; when non-empty, the back command
        /// asks for confirmation before leaving.
        /// </summary>
        private Vector markedEntries;

        /// <summary>
        /// Filled through MenuHandler.CacheById for each record Load shows; HasRecord looks ids up
        /// in it as boxed Integers.
        /// </summary>
        public static Hashtable Registry;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static BuddyScreen()
        {
            GameScreen.InitStatics();
            Mode = 1;
            Pending = new Vector();
            Registry = new Hashtable();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitializeStatics()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BuddyScreen()
            : base(true)
        {
            // Empty placeholders let UpdateStatus and ResetState run before any data arrives; Load
            // removes this placeholder list before adding its own.
            entries = new Vector();
            list = new Container();
            Title = "BUDDY_SCREEN";
            FarmScene.ConfigureDisplay(this);
            MenuCommand.StaticInit();
            RightCommand = new MenuCommand(1, GameMessageHub.GetText(11), this);
            MenuCommand.StaticInit();
            LeftCommand = new MenuCommand(0, GameMessageHub.GetText(37), this);
            // ResetState puts Mode and pageIndex back to first-page values, so each new screen
            // starts at page 0 even though those fields are static.
            UpdateStatus();
            ResetState();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Load(Vector vector)
        {
            UpdateStatus();
            int count = vector.size();
            // originalCount keeps the received size after the overflow element is removed below,
            // so the next-page test still sees 21.
            int originalCount = count;
            int shownCount = count;
            RemoveWidget(list);
            Container.EnsureInitialized2();
            // The container is placed at y = ScreenHeight with TargetY at the title bar, and its
            // height leaves room for both the title bar and the footer.
            list = new Container(0, BaseCanvas.ScreenHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.TitleBarHeight - Theme.FooterHeight);
            list.TargetY = Theme.TitleBarHeight;
            // entries is the caller's vector itself, so the removal below also shrinks the
            // caller's vector.
            entries = vector;
            // A page holds 20 records; receiving 21 means another page exists, so the extra record
            // is dropped and only decides whether the next button appears. Example: 21 records
            // arrive, index 20 is removed, and 20 panels are built.
            if (originalCount == 21)
            {
                shownCount = 20;
                vector.removeElementAt(20);
            }
            int i = 0;
            while (i < shownCount)
            {
                LazyImage entry = (LazyImage)vector.elementAt(i);
                MenuHandler.CacheById(Registry, entry.Id, entry.Key);
                GrainPanel.InitializeStatics();
                // Panel width is the list width minus margin and padding on both sides; the shift
                // by one doubles their sum, so margin 2 plus padding 3 removes 10 pixels.
                GrainPanel item = new GrainPanel(entry, list.Width - (list.Margin + list.Padding << 1), Theme.ItemHeight + Theme.IconPadding);
                ((global::App.Me.Screens.MessageItem)item).TitleRenderer = Assets.MetricsProvider;
                item.WideTitleRenderer = Fonts.TextRenderer;
                item.BodyRenderer = Assets.oo;
                item.WideBodyRenderer = Assets.om;
                MenuCommand.StaticInit();
                // Selecting a panel issues code 23, which opens the per-entry options in Receive.
                item.SelectCommand = new MenuCommand(23, GameMessageHub.GetText(10), this);
                list.AddChild(item);
                i++;
            }
            // In Mode 1 the previous-page count is pageIndex and the label shows pageIndex + 1.
            if (Mode == 1)
            {
                BoardCell nextButton = new BoardCell(">>>");
                nextButton.Anchor = 17;
                nextButton.SetBounds(BaseCanvas.ScreenWidth - 70 - Theme.IconPadding, 0, 70, 25);
                nextButton.SelectCommand = new MenuCommand(20, "", this);
                nextButton.focusColor = -13538619;
                BoardCell prevButton = new BoardCell("<<<");
                prevButton.Anchor = 17;
                prevButton.SetBounds(Theme.IconPadding, 0, 70, 25);
                prevButton.SelectCommand = new MenuCommand(21, "", this);
                prevButton.focusColor = -13538619;
                ScrollingLabel.InitializeStatics();
                ScrollingLabel pageLabel = new ScrollingLabel(new StringBuilder().append(GameMessageHub.GetText(271)).append("-").append((Mode != 1) ? 1 : (pageIndex + 1)).toString());
                pageLabel.SetBounds(0, 0, BaseCanvas.ScreenWidth, 25);
                pageLabel.Anchor = 17;
                pageLabel.NormalFont = Assets.MetricsProvider;
                Container navBar = new Container(0, 0, 70, 25);
                int previousPages = (Mode != 1) ? 1 : pageIndex;
                int flag = 0;
                // Example: pageIndex 0 with 21 received shows only the next button; pageIndex 2
                // with 15 received shows only the previous button; with neither, the bar and label
                // are left out entirely.
                if (previousPages > 0)
                {
                    flag = 1;
                    navBar.AddChild(prevButton);
                }
                if (Mode != 1)
                {
                    if (originalCount == 21)
                    {
                        navBar.AddChild(nextButton);
                        flag = 1;
                    }
                }
                else if (originalCount == 21)
                {
                    navBar.AddChild(nextButton);
                    flag = 1;
                }
                if (flag != 0)
                {
                    navBar.AddChild(pageLabel);
                    list.AddChild(navBar);
                }
            }
            // Spacing and padding are zeroed after the children are added; RemoveRecord reapplies
            // layout mode 1 after each removal.
            list.Spacing = (list.Padding = 0);
            list.VerticallyScrollable = true;
            list.Navigating = true;
            list.SetLayoutMode(1);
            // Only when at least one record arrived does child 0, the first panel, receive focus.
            if (Mode == 1 && originalCount > 0)
            {
                list.Focused = true;
                list.GetChild(0).Focus();
            }
            AddWidget(list);
            list.Focus();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveRecord(int i)
        {
            // Removes the matching record and the panel at the same index, then sends the id in a
            // one-element array through SendPlotIds even when no local record matched.
            int id = i;
            if (entries != null)
            {
                int size = entries.size();
                int index = 0;
                while (index < size)
                {
                    // Only the first match is removed; the loop breaks because indices shift after
                    // removal.
                    if (((LazyImage)entries.elementAt(index)).Id == id)
                    {
                        entries.removeElementAt(index);
                        list.RemoveChild(list.GetChild(index));
                        list.SetLayoutMode(1);
                        break;
                    }
                    index++;
                }
            }
            LazyImage record = new LazyImage();
            record.Id = i;
            GameMessageHub.SendPlotIds(new LazyImage[]
            {
                record
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasRecord(int i)
        {
            return Registry.@get(Integer.valueOf(i)) != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ResetSession()
        {
            // Called before each next or previous page request to install a fresh
            // BuddyListCallback as the dispatcher's shared listener.
            MessageDispatcher.SharedListener = new BuddyListCallback();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClearAll()
        {
            // Clears both static collections, which otherwise persist across screen instances;
            // ResetState does not touch them.
            Pending.removeAllElements();
            Registry.clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateStatus()
        {
            // Outside Mode 1 the status text keeps its previous value.
            if (Mode != 1)
            {
                return;
            }
            StatusText = GameMessageHub.GetText(23);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private LazyImage GetSelectedEntry()
        {
            if (entries.isEmpty())
            {
                return null;
            }
            // Maps the focused child index onto entries; a negative index or one at or past the
            // record count, such as the navigation bar at index 20 after 20 panels, yields null.
            int focused = list.FindFocusedIndex();
            int index = focused;
            return (focused >= 0 && index < entries.size()) ? ((LazyImage)entries.elementAt(index)) : null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetState()
        {
            // The vectors are cleared in place rather than replaced; since entries is the vector
            // passed to Load, that vector is emptied too.
            Mode = 1;
            pageIndex = 0;
            if (markedEntries != null)
            {
                markedEntries.removeAllElements();
            }
            if (entries != null)
            {
                entries.removeAllElements();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void Receive(object obj)
        {
            // obj is an object array whose first element is the triggering MenuCommand; its Code
            // picks the action.
            switch (((MenuCommand)((object[])obj)[0]).Code)
            {
                case 0:
                    {
                        // The left command captures the focused entry before opening the options,
                        // so the chosen option acts on it; outside Mode 1 the option list is
                        // empty.
                        selected = GetSelectedEntry();
                        Vector vector = new Vector();
                        if (Mode == 1)
                        {
                            MenuCommand.StaticInit();
                            vector.addElement(new MenuCommand(19, GameMessageHub.GetText(63), this));
                            MenuCommand.StaticInit();
                            vector.addElement(new MenuCommand(22, GameMessageHub.GetText(70), this));
                            MenuCommand.StaticInit();
                            vector.addElement(new MenuCommand(15, GameMessageHub.GetText(54), MenuHandler.Instance));
                            MenuCommand.StaticInit();
                            vector.addElement(new MenuCommand(13, GameMessageHub.GetText(169), this));
                        }
                        ShowOptions(vector, 0);
                        return;
                    }
                case 1:
                    // With marked entries, back asks for confirmation: code 18 sends the batch,
                    // code 25 pops the screen without sending.
                    if (markedEntries != null && markedEntries.size() > 0)
                    {
                        string question = GameMessageHub.GetText(257);
                        MenuCommand.StaticInit();
                        MenuCommand confirmCommand = new MenuCommand(18, GameMessageHub.GetText(59), this);
                        MenuCommand.StaticInit();
                        AlertBox.ShowWithActions(question, confirmCommand, new MenuCommand(25, GameMessageHub.GetText(46), this));
                        return;
                    }
                    if (Mode == 1)
                    {
                        // In Mode 1, back resets the static paging state and leaves the screen.
                        ResetState();
                        GameScreen.PopScreen(null);
                        return;
                    }
                    // Otherwise back switches to Mode 1 and requests the current page with offset
                    // pageIndex * 21.
                    Mode = 1;
                    GameMessageHub.SendQuantityRequest(GameState.CurrentPlayer.Id, pageIndex * 21);
                    AlertBox.ShowNotice();
                    return;
                case 2:
                    {
                        // Hands the captured entry, which may be null, to MenuHandler.
                        MenuHandler.ProcessEvent(selected);
                        return;
                    }
                case 3:
                    if (selected == null)
                    {
                        return;
                    }
                    {
                        int id = selected.Id;
                        string name = selected.Key;
                        MenuCommand.StaticInit();
                        // The label shows the entry's key in parentheses; the confirm command goes
                        // to MenuHandler.Instance rather than back to this screen.
                        AlertBox.OpenDialog(GameMessageHub.GetText(65) + " (" + name + ")", new MenuCommand(3, GameMessageHub.GetText(66), MenuHandler.Instance), MenuCommand.CancelInstance, 0);
                        // Must follow OpenDialog, which makes the dialog the active popup; the id
                        // travels as the confirm command's Data.
                        GameScreen.ActivePopup.SelectCommand.Data = Integer.valueOf(id);
                        return;
                    }
                case 4:
                    if (selected == null)
                    {
                        return;
                    }
                    AlertBox.ShowNotice();
                    GameMessageHub.SendPageRequest(selected.Id);
                    return;
                case 5:
                    if (selected != null)
                    {
                        AlertBox.ShowNotice();
                        GameMessageHub.SendStatusRequest(selected.Id);
                    }
                    break;
                case 10:
                    {
                        AlertBox.Show(GameMessageHub.GetText(355));
                        return;
                    }
                case 13:
                    if (selected == null)
                    {
                        return;
                    }
                    {
                        LazyImage entry = selected;
                        string question = GameMessageHub.GetText(267) + " " + entry.Key + "?";
                        MenuCommand.StaticInit();
                        AlertBox.ShowWithActions(question, new MenuCommand(14, GameMessageHub.GetText(59), this), MenuCommand.CancelInstance);
                        return;
                    }
                case 14:
                    {
                        // The confirmation popup is closed before the null check, so it disappears
                        // even when no entry is selected.
                        base.RemovePopup(GameScreen.ActivePopup);
                        if (selected == null)
                        {
                            return;
                        }
                        int targetId = selected.Id;
                        // Message 108 gets 6 and 7 through a and the target id through b; the
                        // writer is queued on GameClient.Outbox before d is called, the same order
                        // as case 18.
                        MessageWriter writer = new MessageWriter(108);
                        writer.a(6);
                        writer.a(7);
                        writer.b(targetId);
                        GameClient.Outbox.a(writer);
                        writer.d();
                        return;
                    }
                case 17:
                    {
                        if (selected == null)
                        {
                            return;
                        }
                        if (markedEntries == null)
                        {
                            markedEntries = new Vector();
                        }
                        // Duplicates are not checked, so marking the same entry twice sends it
                        // twice in case 18.
                        markedEntries.addElement(selected);
                        return;
                    }
                case 18:
                    {
                        // Each marked entry is added to Pending and copied into an array that
                        // supplies the message body.
                        int size = markedEntries.size();
                        LazyImage[] marked = new LazyImage[size];
                        int index = 0;
                        while (index < size)
                        {
                            LazyImage entry = (LazyImage)markedEntries.elementAt(index);
                            Pending.addElement(entry);
                            marked[index] = entry;
                            index++;
                        }
                        LazyImage[] toSend = marked;
                        MessageWriter writer = new MessageWriter(108);
                        writer.a(6);
                        writer.a(15);
                        index = 0;
                        // After the header values 6 and 15, each entry writes its id, key and Url
                        // in turn; two marked entries give two such triples.
                        while (index < toSend.Length)
                        {
                            writer.b(toSend[index].Id);
                            writer.a(toSend[index].Key);
                            writer.a(toSend[index].Url);
                            index++;
                        }
                        GameClient.Outbox.a(writer);
                        writer.d();
                        // ResetState empties markedEntries after sending, so the marks do not
                        // carry into a later screen.
                        ResetState();
                        GameScreen.PopScreen(null);
                        return;
                    }
                case 19:
                    if (selected == null)
                    {
                        return;
                    }
                    GameMessageHub.SendTargetId(selected.Id);
                    AlertBox.ShowNotice();
                    return;
                case 20:
                    AlertBox.ShowNotice();
                    if (Mode == 1)
                    {
                        ResetSession();
                        // pageIndex is incremented before the offset is computed, so from page 0
                        // the request asks for offset 20.
                        GameMessageHub.SendQuantityRequest(GameState.CurrentPlayer.Id, (pageIndex = pageIndex + 1) * 20);
                        AlertBox.ShowNotice();
                        return;
                    }
                    return;
                case 21:
                    AlertBox.ShowNotice();
                    if (Mode == 1)
                    {
                        // pageIndex is decremented before the test, so from page 2 the request
                        // uses offset 20; the previous button only appears when pageIndex > 0.
                        if ((pageIndex = pageIndex - 1) >= 0)
                        {
                            ResetSession();
                            GameMessageHub.SendQuantityRequest(GameState.CurrentPlayer.Id, pageIndex * 20);
                            AlertBox.ShowNotice();
                            return;
                        }
                        return;
                    }
                    return;
                case 22:
                    {
                        AlertBox.Show(GameMessageHub.GetText(355));
                        return;
                    }
                case 23:
                    // Re-reads focus so the options act on the panel just selected; they offer
                    // codes 2 and 3, plus 17 in Mode 1.
                    selected = GetSelectedEntry();
                    if (selected == null)
                    {
                        return;
                    }
                    {
                        Vector options = new Vector();
                        MenuCommand.StaticInit();
                        options.addElement(new MenuCommand(2, GameMessageHub.GetText(53), this));
                        MenuCommand.StaticInit();
                        options.addElement(new MenuCommand(3, GameMessageHub.GetText(65), this));
                        if (Mode == 1)
                        {
                            MenuCommand.StaticInit();
                            options.addElement(new MenuCommand(17, GameMessageHub.GetText(249), this));
                        }
                        ShowOptions(options, 2);
                        return;
                    }
                case 25:
                    // Leaves without sending the marked entries.
                    GameScreen.PopScreen(null);
                    return;
                default:
                    return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void PaintBackground()
        {
            // Fills the whole screen with a single colour before widgets draw.
            BaseCanvas.Graphics.setColor(16777215);
            BaseCanvas.Graphics.fillRect(0, 0, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight);
        }
    }
}
