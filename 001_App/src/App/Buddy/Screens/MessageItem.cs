namespace App.Buddy.Screens
{
    using System.Runtime.CompilerServices;
    using App.Dialogs;
    using App.Dispatch;
    using App.Game.Views;
    using App.Me.Screens;
    using App.Widgets.Animation;
    using IKVM.Attributes;
    using java.lang;
    using vn.me.core;

    [SourceFile(null)]
    internal sealed class MessageItem : BoardCell
    {
        private int badgeWidth;

        private int badgeHeight;

        private int markerWidth;

        private int unreadCount;

        private string unreadText;

        [Modifiers(Modifiers.Private | Modifiers.Synthetic)]
        private TradeScreen owner;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeStatics3()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MessageItem(TradeScreen owner, string label, RichText textRenderer)
            : base(label, textRenderer)
        {
            this.owner = owner;
            // Icon sizes are read once here so PaintContent can right-align the icons without
            // querying the images on every paint.
            badgeWidth = Assets.Images.ox.getWidth();
            badgeHeight = Assets.Images.ox.getHeight();
            markerWidth = Assets.Images.pb.getWidth();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUnreadCount(int count)
        {
            unreadCount = count;
            // A count of 0 or 1 clears the text, so a number appears only for two or more;
            // PaintContent checks the same threshold.
            if (count > 1)
            {
                unreadText = Integer.toString(count);
                return;
            }
            unreadText = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PaintContent()
        {
            base.PaintContent();
            // The icons and the count are drawn only while the owning screen is in mode 1; in any
            // other mode the cell paints like a plain board cell.
            if (owner.Mode != 1)
            {
                return;
            }

            ShopItem item;
            // The overlay icon takes precedence, so the restriction marker is never drawn together
            // with it.
            if ((item = (ShopItem)SelectCommand.Data).ShowOverlay)
            {
                BaseCanvas.Graphics.drawImage(Assets.Images.ox, Width - badgeWidth - (Theme.IconPadding << 1), Theme.IconPadding << 1, 0);
            }
            else if ((sbyte)item.Restriction != (sbyte)GameState.CurrentPlayer.Flags && (sbyte)item.Restriction != -1)
            {
                // The marker shows when the item has a restriction other than -1 that differs from
                // the current player's flags, inset twice the padding from the top and right
                // edges.
                BaseCanvas.Graphics.drawImage(Assets.Images.pb, Width - markerWidth - (Theme.IconPadding << 1), Theme.IconPadding << 1, 0);
            }
            if (unreadCount > 1)
            {
                Assets.oh.Draw(BaseCanvas.Graphics, unreadText, Width >> 1, Height - Assets.oh.GetHeight() - Theme.IconPadding, 17);
            }
        }

        [HideFromJava]
        static MessageItem()
        {
            BoardCell.ResetStatics();
        }
    }
}
