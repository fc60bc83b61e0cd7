/*
 * A list row that shows one IListItem. It lays out an optional image column on the left, the
 * subtitle, the tooltip wrapped into body lines, a title line near the bottom, and a description
 * and thumbnail on the right. The constructor grows the row's height to fit the wrapped body.
 * Focus switches to the Wide renderers and clips text to the column beside the image.
 * NotifyListener swaps in a ScrollingLabel child for the title when there is a title and no
 * ArrowSheet, and OnEntered removes it again. That child is painted by base.PaintContent only
 * while the row is Focused or Armed.
 */
using App.Widgets.Animation;
using game.platform;
using vn.me.Callbacks;
using vn.me.core;

namespace App.Me.Screens
{
    public class MessageItem : Container, IDataCallback
    {
        public static void EnsureLoaded()
        {
        }

        private int iconColumnWidth;

        public IListItem content;

        public RichText TitleRenderer;

        public RichText WideTitleRenderer;

        public RichText BodyRenderer;

        public RichText WideBodyRenderer;

        public RichText FooterRenderer;

        public IImage ArrowSheet;

        private string[] bodyLines;

        private byte phase;

        private bool loaded;

        public void ResetPhase()
        {
            phase = 0;
        }

        public MessageItem(IListItem aa, int i1, int i2)
            : base(0, 0, i1, i2)
        {
            // Width of the left image column. Text starts after it only when the item has an
            // image.
            iconColumnWidth = 43;
            TitleRenderer = Fonts.TextRenderer;
            WideTitleRenderer = Fonts.TextRenderer;
            BodyRenderer = Fonts.TextRenderer2;
            WideBodyRenderer = Fonts.TextRenderer2;
            FooterRenderer = Fonts.TextRenderer;
            phase = 0;
            loaded = false;
            content = aa;
            Padding = 1;
            string tooltip = content.GetTooltip();
            string text = tooltip;
            // The body is wrapped only for a non-empty tooltip. Otherwise bodyLines stays null and
            // the row keeps its given height.
            if (text != null && !(text.Equals("")))
            {
                // Each wrapped line adds one line height plus 2 px. Three lines of 12 px grow i2
                // by 42 before SetBounds.
                bodyLines = BodyRenderer.WrapText(text, i1 - iconColumnWidth - Margin);
                if (bodyLines != null)
                {
                    int num = 0;
                    while (num < bodyLines.Length)
                    {
                        i2 += BodyRenderer.GetHeight() + 2;
                        num++;
                    }
                }
            }
            SetBounds(0, 0, i1, i2);
        }

        public override void PaintBackground()
        {
            Theme.DrawScrollBar(this);
        }

        public override void PaintContent()
        {
            IListItem item;
            IImage icon = (item = content).GetImage();
            int y = Margin;
            if (icon != null)
            {
                // The image is centred in the column, at IconPadding + 21 across and half the row
                // height down.
                BaseCanvas.Graphics.drawImage(icon, Theme.IconPadding + (iconColumnWidth >> 1), Height >> 1, 3);
            }
            if (Focused)
            {
                // The current clip is saved so the narrower text-column clip can be undone after
                // drawing the subtitle.
                int clipX = BaseCanvas.Graphics.getClipX();
                int clipY = BaseCanvas.Graphics.getClipY();
                int clipWidth = BaseCanvas.Graphics.getClipWidth();
                int clipHeight = BaseCanvas.Graphics.getClipHeight();
                BaseCanvas.Graphics.clipRect(Theme.IconPadding + ((icon == null) ? 0 : iconColumnWidth), 0, Width - iconColumnWidth, Height);
                WideTitleRenderer.Draw(BaseCanvas.Graphics, item.GetSubtitle(), Theme.IconPadding + ((icon == null) ? 0 : iconColumnWidth), y, 20);
                BaseCanvas.Graphics.setClip(clipX, clipY, clipWidth, clipHeight);
                y += WideTitleRenderer.GetHeight();
            }
            else
            {
                TitleRenderer.Draw(BaseCanvas.Graphics, item.GetSubtitle(), Theme.IconPadding + ((icon == null) ? 0 : iconColumnWidth), y, 20);
                y += TitleRenderer.GetHeight();
            }
            if (bodyLines != null)
            {
                if (Focused)
                {
                    int line = 0;
                    while (line < bodyLines.Length)
                    {
                        WideBodyRenderer.Draw(BaseCanvas.Graphics, bodyLines[line], Theme.IconPadding + ((icon == null) ? 0 : iconColumnWidth), y, 20);
                        y += WideBodyRenderer.GetHeight() + 2;
                        line++;
                    }
                }
                else
                {
                    int line = 0;
                    while (line < bodyLines.Length)
                    {
                        BodyRenderer.Draw(BaseCanvas.Graphics, bodyLines[line], Theme.IconPadding + ((icon == null) ? 0 : iconColumnWidth), y, 20);
                        y += BodyRenderer.GetHeight() + 2;
                        line++;
                    }
                }
            }
            string caption;
            if ((caption = item.GetTitle()) != null)
            {
                int clipX2 = BaseCanvas.Graphics.getClipX();
                int clipY2 = BaseCanvas.Graphics.getClipY();
                int clipWidth2 = BaseCanvas.Graphics.getClipWidth();
                int clipHeight2 = BaseCanvas.Graphics.getClipHeight();
                // The clip band starts 10 px plus Margin above the bottom text line. It leaves out
                // the image column and 20 px on the right.
                BaseCanvas.Graphics.clipRect(Theme.IconPadding + ((icon == null) ? 0 : iconColumnWidth), Height - WideBodyRenderer.GetHeight() - Margin - 10, Width - 20 - Theme.IconPadding - iconColumnWidth, Height);
                // When focused without an ArrowSheet, nothing is drawn here because the
                // ScrollingLabel child shows the title instead.
                if (Focused && ArrowSheet != null)
                {
                    WideBodyRenderer.Draw(BaseCanvas.Graphics, caption, Theme.IconPadding + ((icon == null) ? 0 : iconColumnWidth), Height - WideBodyRenderer.GetHeight() - Margin - 10, 20);
                }
                else if (!Focused)
                {
                    BodyRenderer.Draw(BaseCanvas.Graphics, caption, Theme.IconPadding + ((icon == null) ? 0 : iconColumnWidth), Height - WideBodyRenderer.GetHeight() - Margin - 10, 20);
                }
                if (ArrowSheet != null)
                {
                    // Two 20x20 cells from ArrowSheet are drawn at x offsets -56 and -24 from the
                    // end of the caption's measured width.
                    BaseCanvas.Graphics.drawRegion(ArrowSheet, 0, 0, 20, 20, 0, Theme.IconPadding + iconColumnWidth + BodyRenderer.MeasureWidth(caption) - 56, Height - WideBodyRenderer.GetHeight() - Margin - 3, 6);
                    BaseCanvas.Graphics.drawRegion(ArrowSheet, 20, 0, 20, 20, 0, Theme.IconPadding + iconColumnWidth + BodyRenderer.MeasureWidth(caption) - 24, Height - WideBodyRenderer.GetHeight() - Margin - 3, 6);
                }
                BaseCanvas.Graphics.setClip(clipX2, clipY2, clipWidth2, clipHeight2);
            }
            if ((caption = item.GetDescription()) != null)
            {
                // The description and thumbnail are drawn relative to X2 + Width rather than 0, so
                // they are offset by the row's own x position.
                FooterRenderer.Draw(BaseCanvas.Graphics, caption, X2 + Width - Theme.IconPadding, 1, 24);
            }
            if ((icon = item.GetThumbnail()) != null)
            {
                BaseCanvas.Graphics.drawImage(icon, X2 + Width - Theme.IconPadding, Height - Theme.IconPadding, 40);
            }
            // Children, such as the scrolling title label, are painted only while Focused or
            // Armed.
            if (Focused || Armed)
            {
                base.PaintContent();
            }
        }

        protected internal override void PaintOverlay()
        {
            // Padding is 1 from the constructor, so the track is drawn unless Padding is later set
            // to 0.
            if (Padding > 0)
            {
                Theme.DrawScrollTrack(this);
            }
        }

        public override void NotifyListener()
        {
            base.NotifyListener();
            // Builds the scrolling title only when a title exists and no ArrowSheet is set. Both
            // branches below give the same bounds. The label starts after a 40 px column when
            // there is an image, and its width also leaves out the thumbnail. StyleVariant 1 makes
            // it taller by 2 * IconPadding.
            if (content.GetTitle() != null && ArrowSheet == null)
            {
                ScrollingLabel.InitializeStatics();
                ScrollingLabel label = new ScrollingLabel(content.GetTitle(), WideBodyRenderer);
                label.Margin = 0;
                IImage image = content.GetThumbnail();
                int extra = 0;
                if (Theme.StyleVariant == 1)
                {
                    extra = Theme.IconPadding << 1;
                }
                if (bodyLines == null)
                {
                    label.SetBounds(Theme.IconPadding + ((content.GetImage() == null) ? 0 : 40), Height - WideBodyRenderer.GetHeight() - Margin - 10, Width - (Theme.IconPadding << 1) - 40 - ((image != null) ? image.getWidth() : 0), WideBodyRenderer.GetHeight() + extra);
                }
                else
                {
                    label.SetBounds(Theme.IconPadding + ((content.GetImage() == null) ? 0 : 40), Height - WideBodyRenderer.GetHeight() - Margin - 10, Width - (Theme.IconPadding << 1) - 40 - ((image != null) ? image.getWidth() : 0), WideBodyRenderer.GetHeight() + extra);
                }
                label.Focusable = false;
                // Clearing the children first keeps at most one label. UpdateTextLength runs after
                // the label has been added with its bounds set.
                ClearChildren();
                base.AddChild(label);
                label.UpdateTextLength();
            }
        }

        public override void OnEntered()
        {
            base.OnEntered();
            // Leaving focus handling to the base class, entering drops the scrolling label so the
            // static title painting takes over.
            ClearChildren();
        }

        public void Receive(object obj)
        {
        }

        static MessageItem()
        {
            Container.EnsureInitialized2();
        }
    }
}
