/*
 * Shows the player's payment options as a scrolling list and, depending on the chosen entry's
 * kind, opens an SMS confirmation, a code or card entry dialog, or a phone call. Every menu
 * command and every SMS result arrives through Receive, which tells them apart by object identity
 * first and by command code second. The entry picked from the list is kept in selectedEntry, and
 * later dialog callbacks read it, so LoadItems and a list selection must come before any of them.
 * Server requests go out through GameClient.Outbox as MessageWriter packets, and SMS sending is
 * handed to SmsSendTask on its own thread.
 */
namespace App.Buddy.Screens
{
    using System.Runtime.CompilerServices;
    using App.Client;
    using App.Dialogs;
    using App.Dispatch;
    using App.Game.Farm.Messages;
    using App.Me.Messaging;
    using App.Me.Screens;
    using App.Screens;
    using App.Widgets.Animation;
    using game.platform;
    using IKVM.Attributes;
    using java.lang;
    using java.util;
    using javax.microedition.io;
    using vn.me.core;
    using vn.me.Ui;
    using Exception = System.Exception;

    [SourceFile(null)]
    public sealed class MessageListScreen : GameScreen
    {
        private Container listContainer;

        private MenuCommand closeCommand;

        private MenuCommand callCommand;

        private MenuCommand cardCommand;

        private MenuCommand codeCommand;

        /// <summary>
        /// Set when the list's select command fires, and read by the call, card, code and
        /// SMS-confirmation branches of Receive.
        /// </summary>
        private BuddyEntry selectedEntry;

        /// <summary>
        /// Assigned only when a kind 2 entry opens its choice dialog; the card branch returns early
        /// if it is still null.
        /// </summary>
        private SelectionPanel choicePanel;

        /// <summary>
        /// Static image loaded by the constructor and set back to null when the screen closes
        /// through command code 0.
        /// </summary>
        public static IImage background;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeStatics()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendHeartbeat()
        {
            MessageWriter writer;
            // The heartbeat carries no payload; the writer is queued first and d() is called on it
            // afterwards.
            GameClient.Outbox.a(writer = new MessageWriter(44));
            writer.d();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SendTopUp(BuddyEntry entry, string textSms, string optionalRefCode)
        {
            MessageWriter writer;
            (writer = new MessageWriter(71, (byte)0)).a((int)entry.Kind);
            writer.a((int)entry.Slot);
            writer.a(textSms);
            if (optionalRefCode != null)
            {
                writer.a(optionalRefCode);
            }
            writer.a(BaseCanvas.Application.m.getAppProperty("RefCode"));
            GameClient.Outbox.a(writer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SendConversion(int mode, int amount)
        {
            MessageWriter writer;
            (writer = new MessageWriter(79)).b(mode);
            writer.b(amount);
            GameClient.Outbox.a(writer);
            writer.d();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MessageListScreen()
            : base(true)
        {
            // Command code 1 (closeCommand) only removes the active popup, while code 0
            // (RightCommand) leaves the screen; Receive branches on these codes.
            FarmScene.ConfigureDisplay(this);
            StatusText = GameMessageHub.GetText(25);
            MenuCommand.StaticInit();
            closeCommand = new MenuCommand(1, GameMessageHub.GetText(46), this);
            MenuCommand.StaticInit();
            RightCommand = new MenuCommand(0, GameMessageHub.GetText(11), this);
            Title = "MONEY";
            background = ImageLoader.a("/common.dat", 6);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadItems(Vector list)
        {
            // Removing the old container first lets repeated calls replace the list instead of
            // stacking containers.
            RemoveWidget(listContainer);
            Container.EnsureInitialized2();
            // Height leaves room for a bar at the top and bottom: the shift doubles the title bar
            // height, so a 320 pixel screen with a 30 pixel bar gives 260.
            listContainer = new Container(0, Theme.TitleBarHeight, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - (Theme.TitleBarHeight << 1));
            // With no current player, no select command is set, so choosing an item reaches none
            // of the selection branches in Receive.
            if (GameState.CurrentPlayer != null)
            {
                MenuCommand.StaticInit();
                listContainer.SelectCommand = new MenuCommand(GameMessageHub.GetText(10), this);
            }
            int size = list.size();
            for (int i = 0; i < size; i++)
            {
                BuddyEntry entry = (BuddyEntry)list.elementAt(i);
                GrainPanel.InitializeStatics();
                GrainPanel panel;
                (panel = new GrainPanel(entry, BaseCanvas.ScreenWidth, Theme.ItemHeight)).TitleRenderer = Assets.oj;
                panel.BodyRenderer = Assets.oo;
                panel.WideTitleRenderer = Assets.oh;
                panel.WideBodyRenderer = Assets.om;
                listContainer.AddChild(panel);
            }
            MainContainer = listContainer;
            listContainer.Navigating = true;
            listContainer.VerticallyScrollable = true;
            listContainer.Spacing = 0;
            listContainer.SetLayoutMode(1);
            // Focus goes to the first item only when there is one, since GetChild(0) would have
            // nothing to return on an empty list.
            if (size > 0)
            {
                listContainer.GetChild(0).Focus();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Receive(object args)
        {
            string result;
            MenuCommand command;
            MessageWriter writer;
            // args is an object array with a command at index 0; a null command means an SMS
            // result from SmsSendTask, with "smsOK" or "smsFail" at index 1. Handling null first
            // also keeps the later command.Code reads from running on null.
            if ((command = (MenuCommand)((object[])args)[0]) == null)
            {
                ((GameScreen)BaseCanvas.GetScreen()).RemovePopup(ActivePopup);
                result = (string)((object[])args)[1];
                if ("smsOK".Equals(result))
                {
                    // After a successful SMS, the server is told the same text that was sent
                    // (provider followed by the player key) along with the region.
                    string text = new StringBuilder().append(selectedEntry.Provider).append(GameState.CurrentPlayer.Key).toString();
                    string region = selectedEntry.Region;
                    (writer = new MessageWriter(57)).a(text);
                    writer.a(region);
                    GameClient.Outbox.a(writer);
                    AlertBox.ShowChoice(GameMessageHub.GetText(210), true);
                }
                else if ("smsFail".Equals(result))
                {
                    AlertBox.ShowChoice(GameMessageHub.GetText(211), true);
                }
            }
            else if (command == listContainer.SelectCommand)
            {
                try
                {
                    selectedEntry = (BuddyEntry)((App.Me.Screens.MessageItem)listContainer.FirstFocusable).content;
                    // The kind is compared as a signed byte, so -1 and 3 both fall to the no-op
                    // case; any exception while reading the focused item is caught and ignored.
                    switch ((sbyte)selectedEntry.Kind)
                    {
                    case -1:
                    case 3:
                        break;
                    case 0:
                        MenuCommand confirmCommand = new MenuCommand(-100, "Đồng ý", this);
                        confirmCommand.Data = new string[2]
                        {
                            new StringBuilder().append(selectedEntry.Provider).append(GameState.CurrentPlayer.Key).toString(),
                            new StringBuilder().append("sms://").append(selectedEntry.Region).toString()
                        };
                        AlertBox.ShowWithActions(selectedEntry.Summary, confirmCommand, MenuCommand.CancelInstance);
                        break;
                    case 1:
                        MenuCommand.StaticInit();
                        codeCommand = new MenuCommand(GameMessageHub.GetText(59), this);
                        AlertBox.OpenDialog(selectedEntry.Provider, codeCommand, closeCommand, 1);
                        break;
                    case 2:
                        string[] labels = new string[2]
                        {
                            selectedEntry.Provider,
                            selectedEntry.Region
                        };
                        int[] modes = new int[2] { 0, 0 };
                        MenuCommand.StaticInit();
                        cardCommand = new MenuCommand(GameMessageHub.GetText(59), this);
                        choicePanel = AlertBox.OpenChoiceDialog(selectedEntry.Title, labels, modes, cardCommand, closeCommand);
                        break;
                    case 4:
                        MenuCommand.StaticInit();
                        callCommand = new MenuCommand(GameMessageHub.GetText(59), this);
                        AlertBox.ShowWithThreeActions(selectedEntry.Provider, callCommand, null, closeCommand);
                        break;
                    default:
                        AlertBox.ShowChoice(GameMessageHub.GetText(208), true);
                        break;
                    }
                }
                catch (Exception)
                {
                }
            }
            else if (command == callCommand)
            {
                try
                {
                    BaseCanvas.Application.m.platformRequest(new StringBuilder().append("tel:").append(selectedEntry.Region).toString());
                }
                catch (ConnectionNotFoundException)
                {
                }
            }
            else if (command == cardCommand)
            {
                ((GameScreen)BaseCanvas.GetScreen()).RemovePopup(ActivePopup);
                // The popup is removed before the null check, so a missing choice panel still
                // closes the dialog but sends nothing.
                if (choicePanel == null)
                {
                    return;
                }
                AlertBox.ShowSimple(GameMessageHub.GetText(164));
                SendTopUp(selectedEntry, choicePanel.GetOptionText(0), choicePanel.GetOptionText(1));
            }
            else if (command == codeCommand)
            {
                SelectionPanel panel;
                // The fixed second argument is non-null, so SendTopUp always writes the reference
                // field for code entries.
                SendTopUp(selectedEntry, (panel = (SelectionPanel)ActivePopup).Input.GetText(), "data not use");
                panel.Dismiss();
                AlertBox.ShowSimple(GameMessageHub.GetText(164));
            }
            else if (command.Code == 0)
            {
                // Closing drops the static background image and asks for garbage collection after
                // popping the screen.
                background = null;
                Renderer.v();
                BaseCanvas.GetScreen();
                PopScreen(null);
                System.gc();
            }
            else if (command.Code == 111)
            {
                SelectionPanel panel = (SelectionPanel)ActivePopup;
                try
                {
                    // The amount is read from the popup's third child; a non-numeric entry throws
                    // and is swallowed, so no notice is shown and nothing is sent. Code 111 sends
                    // mode 1, and code 121 below sends mode 2.
                    int amount = Integer.parseInt(((TextField)panel.GetChild(2)).GetText());
                    AlertBox.ShowDefaultNotice();
                    SendConversion(1, amount);
                }
                catch (Exception)
                {
                }
            }
            else if (command.Code == 121)
            {
                SelectionPanel panel = (SelectionPanel)ActivePopup;
                try
                {
                    int amount = Integer.parseInt(((TextField)panel.GetChild(2)).GetText());
                    AlertBox.ShowDefaultNotice();
                    SendConversion(2, amount);
                }
                catch (Exception)
                {
                }
            }
            else if (command.Code == 1)
            {
                ((GameScreen)BaseCanvas.GetScreen()).RemovePopup(ActivePopup);
            }
            else if (command.Code == -100 && command.Data != null)
            {
                // The SMS is sent on a new thread so the UI keeps running. This screen is passed
                // as both listeners, so the result comes back into Receive with a null command.
                string[] smsData = (string[])command.Data;
                AlertBox.ShowSimple(GameMessageHub.GetText(207));
                string text = smsData[0];
                string address = smsData[1];
                new Thread(new SmsSendTask(address, text, this, this)).start();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PaintBackground()
        {
            // Fills the whole screen with a single color before widgets are drawn.
            BaseCanvas.Graphics.setColor(16777215);
            BaseCanvas.Graphics.fillRect(0, 0, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight);
        }

        [HideFromJava]
        static MessageListScreen()
        {
            // Runs the base screen's static setup before this class is used.
            GameScreen.InitStatics();
        }
    }
}
