/*
 * Shows the shared chat history in a bottom panel with a text field, lets the user step through
 * messages with keys, and sends public or private messages. Messages arrive through the static
 * AddEntry, which keeps at most 50 entries and raises a flag that Animate consumes to select and
 * scroll to the newest one. Menu commands with codes 0 to 4 come back through Receive, which
 * closes the panel, opens the private-reply popup or sends text. After each send, isWaiting blocks
 * further sends and empties the field for 5 seconds while PaintContent counts down.
 */
using App.Client;
using App.Dialogs;
using App.Dispatch;
using App.Game.Farm.Messages;
using App.Me.Screens;
using App.Widgets.Animation;
using game.platform;
using java.lang;
using java.util;
using vn.me.Callbacks;
using vn.me.Ui;
using vn.me.core;

namespace App.Screens;

public sealed class ChatScreen : Container, IDataCallback
{
    /// <summary>
    /// Shared by every ChatScreen. It holds ChatEntry objects whose index equals their position, a
    /// rule AddEntry keeps.
    /// </summary>
    public static Vector entries;

    /// <summary>
    /// Set by AddEntry under SyncRoot and cleared by Animate.
    /// </summary>
    private static bool hasNewEntry;

    /// <summary>
    /// Position of the highlighted entry, compared with ChatEntry.index when painting and replying.
    /// </summary>
    private int selectedIndex;

    /// <summary>
    /// Vertical offset of the first entry. ScrollToSelection sets its Target, and painting reads
    /// its Position.
    /// </summary>
    private ShiftCounter scroll;

    private TextField input;

    /// <summary>
    /// The negative font height, so an entry whose top is partly above the panel is still drawn.
    /// </summary>
    private int minVisibleY;

    private static IImage selectionMarker;

    /// <summary>
    /// A 30x30 tile of one color sampled from StripImage.
    /// </summary>
    private IImage backgroundTile;

    private MenuCommand replyCommand;

    private MenuCommand privateSendCommand;

    private MenuCommand sendCommand;

    /// <summary>
    /// Entry chosen by the reply command; its sender decides the private recipient.
    /// </summary>
    private ChatEntry replyTarget;

    /// <summary>
    /// Lock shared by AddEntry and the close branch of Receive.
    /// </summary>
    private static readonly object SyncRoot;

    /// <summary>
    /// Set after each send and cleared by Animate 5000 ms after lastSendTime.
    /// </summary>
    private bool isWaiting;

    private long lastSendTime;

    public ChatScreen()
    {
        minVisibleY = -Assets.MetricsProvider.GetHeight();
        selectedIndex = 0;
        scroll = new ShiftCounter();
        // Screens 180 pixels high or less use the full height minus the title bar; others use
        // DialogMaxHeight. The panel sits just above the footer.
        int panelHeight = ((BaseCanvas.ScreenHeight <= 180) ? (BaseCanvas.ScreenHeight - Theme.TitleBarHeight) : BaseCanvas.DialogMaxHeight);
        SetBounds(1, BaseCanvas.ScreenHeight - panelHeight - Theme.FooterHeight, BaseCanvas.ScreenWidth - 2, panelHeight);
        input = new TextField(Theme.IconPadding << 2, Height - Theme.FooterHeight - Theme.IconPadding - 1, Width - (Theme.IconPadding << 3), Theme.FooterHeight);
        AddChild(input);
        selectionMarker = ImageLoader.a("/common.dat", 19);
        if (backgroundTile == null)
        {
            int[] tile = new int[900];
            int[] strip = new int[3 * Assets.Images.StripImage.getWidth()];
            int stripWidth = Assets.Images.StripImage.getWidth();
            // sampleIndex is the middle pixel of the third row. For a 20-pixel-wide strip it is
            // 2*20 + 10 = 50.
            int sampleIndex = (stripWidth << 1) + (stripWidth >> 1);
            // Reads the first three rows of the strip into a buffer of exactly 3 * width pixels,
            // with scan length equal to the width.
            Assets.Images.StripImage.getRGB(strip, 0, Assets.Images.StripImage.getWidth(), 0, 0, Assets.Images.StripImage.getWidth(), 3);
            int n = 0;
            while (n < tile.Length)
            {
                tile[n] = strip[sampleIndex];
                n++;
            }
            // 900 = 30 * 30 pixels, all in the sampled color, matching the 30-pixel grid that
            // PaintBackground tiles.
            backgroundTile = DriverManager.imageFactory.createRGBImage(tile, 30, 30, true);
        }
        // Codes 1 to 3 are handled in Receive. Code 0 on the left command closes the panel, and
        // the Select command starts as public send.
        replyCommand = new MenuCommand(1, GameMessageHub.GetText(10), this);
        privateSendCommand = new MenuCommand(2, GameMessageHub.GetText(67), this);
        sendCommand = new MenuCommand(3, GameMessageHub.GetText(76), this);
        LeftCommand = new MenuCommand(0, GameMessageHub.GetText(11), this);
        SelectCommand = sendCommand;
    }

    /// <summary>
    /// Adds this panel to the current screen, cast to GameScreen, and gives the text field focus.
    /// </summary>
    public void Detach()
    {
        ((GameScreen)BaseCanvas.CurrentScreen).AddWidget(this);
        input.Focus();
    }

    /// <summary>
    /// Appends a message to the shared history while holding SyncRoot. At 50 entries, each entry
    /// moves down one slot and is renumbered, entry 0 is dropped, and the new entry takes slot 49.
    /// </summary>
    public static void AddEntry(string sender, string text)
    {
        lock (SyncRoot)
        {
            int count;
            if ((count = entries.size()) >= 50)
            {
                int n = 0;
                while (n < count - 1)
                {
                    ChatEntry entry;
                    (entry = (ChatEntry)entries.elementAt(n + 1)).index = n;
                    entries.setElementAt(entry, n);
                    n++;
                }
                entries.setElementAt(new ChatEntry(count - 1, sender, text), count - 1);
            }
            else
            {
                entries.addElement(new ChatEntry(count, sender, text));
            }
            hasNewEntry = true;
        }
    }

    /// <summary>
    /// Returns the part before the first '&gt;' when it appears after position 0, otherwise the
    /// whole name; for example, "abc&gt;def" gives "abc". Private messages are sent under a
    /// "sender&gt;recipient" key, so replying to one targets its sender.
    /// </summary>
    private static string GetRecipient(string name)
    {
        int separator;
        if ((separator = name.IndexOf('>')) > 0)
        {
            name = name.Substring(0, separator);
        }
        return name;
    }

    /// <summary>
    /// bottom is the summed height of entries 0 through selectedIndex, so bottom + scroll.Target is
    /// where the selected entry's lower edge will end up.
    /// </summary>
    private void ScrollToSelection()
    {
        if (selectedIndex >= 0 && selectedIndex < entries.size())
        {
            int bottom = 0;
            int selectedHeight = ((ChatEntry)entries.elementAt(selectedIndex)).height;
            int n = 0;
            while (n <= selectedIndex)
            {
                bottom += ((ChatEntry)entries.elementAt(n)).height;
                n++;
            }
            // If the entry's lower edge ends 16 pixels or less from the top, its top edge is
            // placed at IconPadding.
            if (bottom + scroll.Target <= 16)
            {
                scroll.Target = -bottom + selectedHeight + Theme.IconPadding;
                return;
            }
            // If the lower edge falls into the area of the text field, it is moved to 10 pixels
            // above Height - TitleBarHeight.
            if (bottom + scroll.Target > Height - Theme.FooterHeight - 10)
            {
                scroll.Target = -bottom + (Height - Theme.TitleBarHeight - 10);
            }
        }
    }

    /// <summary>
    /// On action 0, codes -1 and -2 move the selection back or forward with wraparound and turn the
    /// Select command into reply; -3 and -4 are consumed. Any other key focuses the text field.
    /// Unless the key is a navigation code or -5, it also switches a reply command back to public
    /// send before the base class handles typing.
    /// </summary>
    public override sealed bool HandleKey(int action, int keyCode)
    {
        if (action == 0)
        {
            switch (keyCode)
            {
                case -4:
                case -3:
                    return true;
                case -2:
                    selectedIndex++;
                    if (selectedIndex >= entries.size())
                    {
                        selectedIndex = 0;
                    }
                    ScrollToSelection();
                    SelectCommand = replyCommand;
                    return true;
                case -1:
                    selectedIndex--;
                    if (selectedIndex < 0)
                    {
                        selectedIndex = entries.size() - 1;
                    }
                    ScrollToSelection();
                    SelectCommand = replyCommand;
                    return true;
            }
        }
        if (!input.Focused)
        {
            input.Focus();
        }
        if (SelectCommand.Code == replyCommand.Code && keyCode != -5 && keyCode != -3 && keyCode != -4 && keyCode != -1 && keyCode != -2)
        {
            SelectCommand = sendCommand;
        }
        return base.HandleKey(action, keyCode);
    }

    /// <summary>
    /// Tiles the background inside the frame, draws the double border, then draws the entries
    /// clipped to the text area, restoring the caller's clip each time.
    /// </summary>
    public override sealed void PaintBackground()
    {
        int clipX = BaseCanvas.Graphics.getClipX();
        int clipY = BaseCanvas.Graphics.getClipY();
        int clipWidth = BaseCanvas.Graphics.getClipWidth();
        int clipHeight = BaseCanvas.Graphics.getClipHeight();
        BaseCanvas.Graphics.clipRect(1, 1, Width - 2, Height - 2);
        // The loops include Width/30 and Height/30, so a partial tile covers the right and bottom
        // edges; for example, Width 100 draws columns 3 down to 0.
        int column = Width / 30;
        while (column >= 0)
        {
            int row = Height / 30;
            while (row >= 0)
            {
                BaseCanvas.Graphics.drawImage(backgroundTile, column * 30, row * 30, 0);
                row--;
            }
            column--;
        }
        BaseCanvas.Graphics.setClip(clipX, clipY, clipWidth, clipHeight);
        BaseCanvas.Graphics.setColor(11315353);
        BorderPainter.DrawFrameBorder(0, 0, Width, Height, BaseCanvas.Graphics);
        BaseCanvas.Graphics.setColor(16777215);
        BorderPainter.DrawFrameBorder(1, 1, Width - 2, Height - 2, BaseCanvas.Graphics);
        BaseCanvas.Graphics.clipRect(Theme.IconPadding << 1, Theme.IconPadding, BaseCanvas.ScreenWidth - (Theme.IconPadding << 2), Height - (Theme.IconPadding << 1));
        // Entries are stacked from scroll.Position. Entries outside minVisibleY..Height are
        // skipped but still add their height, so later entries stay in place.
        int entryY = scroll.Position;
        int count = entries.size();
        int index = 0;
        while (index < count)
        {
            ChatEntry entry = (ChatEntry)entries.elementAt(index);
            if (entryY >= minVisibleY && entryY < Height)
            {
                bool selected = selectedIndex == entry.index;
                int offsetX = Theme.IconPadding;
                int offsetY = entryY;
                BaseCanvas.Graphics.translate(offsetX, offsetY);
                Assets.TextPainter.Draw(BaseCanvas.Graphics, entry.sender, 20, Theme.IconPadding, 20);
                // The first wrapped line starts right after the sender's measured width; later
                // lines start at x 20 and step down by font height plus 1.
                int textX = Assets.TextPainter.MeasureWidth(entry.sender) + Theme.IconPadding;
                Fonts.TextRenderer2.Draw(BaseCanvas.Graphics, entry.wrappedLines[0], textX + 20, Theme.IconPadding, 20);
                int lineY = Fonts.TextRenderer2.GetHeight() + 1;
                int line = 1;
                while (line < entry.wrappedLines.Length)
                {
                    Fonts.TextRenderer2.Draw(BaseCanvas.Graphics, entry.wrappedLines[line], 20, lineY, 20);
                    lineY += Fonts.TextRenderer2.GetHeight() + 1;
                    line++;
                }
                if (selected)
                {
                    BaseCanvas.Graphics.drawImage(selectionMarker, Theme.IconPadding << 1, 5, 0);
                }
                BaseCanvas.Graphics.translate(-offsetX, -offsetY);
            }
            entryY += entry.height;
            index++;
        }
        BaseCanvas.Graphics.setClip(clipX, clipY, clipWidth, clipHeight);
    }

    /// <summary>
    /// While waiting, draws a countdown under the text field: 5 minus the whole elapsed seconds, so
    /// 1800 ms after sending it shows 4.
    /// </summary>
    public override sealed void PaintContent()
    {
        base.PaintContent();
        if (isWaiting)
        {
            long now = java.lang.System.currentTimeMillis();
            int secondsLeft = (int)(5 - (now - lastSendTime) / 1000L);
            Assets.OverlayTextPainter.Draw(BaseCanvas.Graphics, "Xin chờ..." + secondsLeft, BaseCanvas.CenterX,
                input.Y2 + Theme.IconPadding, 17);
        }
    }

    /// <summary>
    /// A flag from AddEntry selects the newest entry, offers reply and scrolls to it. While
    /// waiting, the text field is emptied every frame, so anything typed during the 5-second pause
    /// is discarded.
    /// </summary>
    public override sealed void Animate()
    {
        base.Animate();
        scroll.Advance();
        if (hasNewEntry)
        {
            hasNewEntry = false;
            selectedIndex = entries.size() - 1;
            SelectCommand = replyCommand;
            ScrollToSelection();
        }
        if (isWaiting)
        {
            input.SetText("");
            if (java.lang.System.currentTimeMillis() - lastSendTime >= 5000)
            {
                isWaiting = false;
            }
        }
    }

    public void Receive(object obj)
    {
        // obj is an object array whose first element is the chosen MenuCommand; its Code selects
        // the branch.
        MenuCommand command = (MenuCommand)((object[])obj)[0];
        switch (command.Code)
        {
            case 0:
                // Close: removes the panel, clears the shared history and wakes any thread waiting
                // on SyncRoot, all under the lock.
                lock (SyncRoot)
                {
                    ((GameScreen)BaseCanvas.CurrentScreen).RemoveWidget(this);
                    entries.removeAllElements();
                    java.lang.Object.instancehelper_notifyAll(SyncRoot);
                }
                return;
            case 1:
            {
                if (isWaiting)
                {
                    return;
                }
                // Finds the entry whose index matches the selection, scanning from the newest.
                // Replying to no entry or to the player's own message does nothing.
                ChatEntry target = null;
                int n = entries.size() - 1;
                while (n >= 0)
                {
                    if (((ChatEntry)entries.elementAt(n)).index == selectedIndex)
                    {
                        target = (ChatEntry)entries.elementAt(n);
                        break;
                    }
                    n--;
                }
                replyTarget = target;
                if (replyTarget == null || GetRecipient(replyTarget.sender).Equals(GameState.CurrentPlayer.Key))
                {
                    return;
                }
                SelectCommand = privateSendCommand;
                string title = new StringBuilder("Gửi: ").append(GetRecipient(replyTarget.sender)).toString();
                // Opens a popup titled with the recipient. It carries a cancel command with code 4
                // and the private-send command.
                MenuHandler.Instance.OpenGridMenu(-1, title, null, new byte[] { 0 }, true,
                    new MenuCommand(4, MenuCommand.CancelInstance.Label, this), SelectCommand, null);
                return;
            }
            case 2:
                if (isWaiting)
                {
                    return;
                }
                // command.Data must be a TextField. Its text is sent under the key
                // own-key>recipient, and the 5-second wait starts only when the text is not empty.
                if (replyTarget != null && command.Data != null)
                {
                    string text;
                    if ((text = ((TextField)command.Data).GetText()).Length > 0)
                    {
                        ((GameScreen)BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
                        string recipient;
                        if (!(recipient = GetRecipient(replyTarget.sender)).Equals(GameState.CurrentPlayer.Key))
                        {
                            GameMessageHub.SendNamedPair(new StringBuilder().append(GameState.CurrentPlayer.Key).append(">").append(recipient)
                                .toString(), text);
                        }
                        isWaiting = true;
                        lastSendTime = java.lang.System.currentTimeMillis();
                    }
                }
                // The panel's own field is cleared and Select returns to reply whether or not
                // anything was sent.
                input.SetText("");
                SelectCommand = replyCommand;
                return;
            case 3:
            case 4:
                // Cancel (code 4) closes the popup and restores public send, then continues into
                // the public-send path with whatever is in the panel's field.
                if (command.Code == 4)
                {
                    ((GameScreen)BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
                    SelectCommand = sendCommand;
                }
                if (isWaiting)
                {
                    return;
                }
                // Sends the field text as a public message under the player's own key and starts
                // the wait.
                if (input.GetText().Length > 0)
                {
                    GameMessageHub.SendNamedPair(GameState.CurrentPlayer.Key, input.GetText());
                    input.SetText("");
                    isWaiting = true;
                    lastSendTime = java.lang.System.currentTimeMillis();
                }
                return;
        }
    }

    /// <summary>
    /// Creates the shared list and lock before any instance or AddEntry call can use them.
    /// </summary>
    static ChatScreen()
    {
        entries = new Vector();
        SyncRoot = new java.lang.Object();
    }
}
