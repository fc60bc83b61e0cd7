/*
 * Builds a menu bubble whose command switches between an open action and a send action for one
 * item id. Open asks for confirmation through AlertBox, and its OK command runs SendStatusHandler,
 * which reads the slot from the OpenDialogHandler that created it. Both sending handlers write
 * message 108 starting with byte 9 and then 24 or 25. They pass it to GameClient.Outbox.a and then
 * call d on it.
 */
namespace App.Callbacks
{
    using App.Client;
    using App.Dialogs;
    using App.Game.Farm.Messages;
    using App.Game.Sprites;
    using App.Me.Messaging;
    using App.Me.Screens;
    using game.platform;
    using java.lang;
    using vn.me.Callbacks;
    using vn.me.Ui;

    internal sealed class OpenDialogHandler : Object, IDataCallback
    {
        internal int Slot;

        private MenuItem owner;

        internal OpenDialogHandler(MenuItem item, int slot)
        {
            this.owner = item;
            this.Slot = slot;
        }

        public void Receive(object @object)
        {
            MenuCommand.StaticInit();

            // Only the OK label is reused: the new command carries SendStatusHandler, so
            // confirming sends the status message, while cancel uses the shared CancelInstance.
            MenuCommand command = new MenuCommand(MenuCommand.OkInstance.Label, new SendStatusHandler(this));
            AlertBox.ShowWithActions(GameMessageHub.GetText(578), command, MenuCommand.CancelInstance);
        }
    }

    internal sealed class SendLevelHandler : Object, IDataCallback
    {
        private int itemId;

        private MenuItem owner;

        internal SendLevelHandler(MenuItem item, int id)
        {
            this.owner = item;
            this.itemId = id;
        }

        public void Receive(object @object)
        {
            MapScreen.LastStateCode = itemId;
            AlertBox.ShowNotice();

            MessageWriter message = new MessageWriter(108);

            // Any exception while writing fields is caught and ignored. The message is still
            // queued with whatever was written.
            try
            {
                message.c().writeByte(9);
                message.c().writeByte(25);
                message.c().writeInt(GameState.SelectedId);
                message.c().writeInt(itemId);
            }
            catch (Exception)
            {
            }

            GameClient.Outbox.a(message);
            message.d();
        }
    }

    internal sealed class SendStatusHandler : Object, IDataCallback
    {
        private OpenDialogHandler parent;

        internal SendStatusHandler(OpenDialogHandler handler)
        {
            this.parent = handler;
        }

        public void Receive(object @object)
        {
            AlertBox.ShowNotice();

            MessageWriter message = new MessageWriter(108);

            try
            {
                message.c().writeByte(9);
                message.c().writeByte(24);
                // After the two bytes come three ints: selected id, current player id and the
                // slot, which MenuItem sets to its item id.
                message.c().writeInt(GameState.SelectedId);
                message.c().writeInt(GameState.CurrentPlayer.Id);
                message.c().writeInt(parent.Slot);
            }
            catch (Exception)
            {
            }

            GameClient.Outbox.a(message);
            message.d();
        }
    }

    public sealed class MenuItem : SpeechBubble2
    {
        private int itemId;

        public int Mode;

        private MenuCommand openCommand;

        private MenuCommand sendCommand;

        /// <summary>
        /// Mode 0 shows text 536 with the open command. Any other mode shows the given text with
        /// the send command, relabelled with text 542 when MapScreen.LastStateParam equals this
        /// item id. Nothing here restores the label, so it stays 542 on later calls.
        /// </summary>
        public void Configure(int i, string str)
        {
            this.Mode = i;
            if (i == 0)
            {
                this.SetText(GameMessageHub.GetText(536));
                this.Command = this.openCommand;
            }
            else
            {
                this.SetText(str);
                if (MapScreen.LastStateParam == this.itemId)
                {
                    this.sendCommand.Label = GameMessageHub.GetText(542);
                }

                this.Command = this.sendCommand;
            }
        }

        /// <summary>
        /// Both commands are created once per item and keep their handlers. The bubble starts with
        /// the given text and the open command.
        /// </summary>
        public MenuItem(int i, int i2, int i3, string str, IImage ii)
            : base(i, i2, -50, -36, 103, 51, ii)
        {
            this.itemId = i3;
            this.Passable = 1;

            MenuCommand.StaticInit();
            this.sendCommand = new MenuCommand(GameMessageHub.GetText(533), new SendLevelHandler(this, i3));

            MenuCommand.StaticInit();
            this.openCommand = new MenuCommand(GameMessageHub.GetText(537), new OpenDialogHandler(this, i3));
            this.SetText(str);
            this.Command = this.openCommand;
        }
    }
}
