/*
 * An alert panel that word-wraps a message across nearly the full screen width, sits just above
 * the footer, and draws the lines centred vertically in a box at least 60 px tall. Mode picks the
 * style. Mode 1 sets showing and fills the box with the error colour. Mode 2 reserves a left
 * column for a frame sequence from Fonts.FontStyle, which Animate steps through and PaintContent
 * draws. A null command argument becomes Widget.EmptyCommand.
 */
using App.Widgets.Animation;
using vn.me.core;
using vn.me.Ui;

namespace App.Me.Screens
{
    public sealed class MessageBox : AlertBox
    {
        public static void EnsureAssetsLoaded()
        {
        }

        public int Mode;

        private string[] lines;

        private int textTop;

        private int iconWidth;

        private int iconHeight;

        private byte frame;

        public MessageBox(string str, MenuCommand aa, MenuCommand ab, MenuCommand ac, int i)
        {
            Mode = 0;
            frame = 0;
            Margin = Theme.IconPadding;
            LeftCommand = ((aa != null) ? aa : Widget.EmptyCommand);
            SelectCommand = ((ab != null) ? ab : Widget.EmptyCommand);
            RightCommand = ((ac != null) ? ac : Widget.EmptyCommand);
            Mode = i;
            if (i == 2)
            {
                // In mode 2 the icon column is a quarter of FrameWidth, and its height is the full
                // FrameHeight.
                iconWidth = Fonts.FontStyle.FrameWidth >> 2;
                iconHeight = Fonts.FontStyle.FrameHeight;
            }
            else if (i == 1)
            {
                showing = true;
            }
            Width = BaseCanvas.ScreenWidth - (Theme.IconPadding << 1);
            Metrics.X = Width - 2 * Margin;
            // Mode 2 wraps to the width minus the icon column and one Margin + Padding. Other
            // modes subtract Margin + Padding on both sides.
            lines = Fonts.TextRenderer.WrapText(str, Width - ((i != 2) ? (2 * (Margin + Padding)) : (iconWidth + Margin + Padding)));
            // For example, two 14 px lines with Margin + Padding of 4 give 36, which is raised to
            // the 60 px minimum.
            Height = Fonts.TextRenderer.GetHeight() * lines.Length + ((Margin + Padding) << 1);
            if (Height < 60)
            {
                Height = 60;
            }
            SetBounds(Theme.IconPadding, BaseCanvas.ScreenHeight - Theme.FooterHeight - Height - Margin, Width, Height);
            // textTop centres the text block inside the content area. With Height 60 and two 14 px
            // lines, textTop is 30 - 14 - Margin - Padding.
            textTop = (Height >> 1) - lines.Length * Fonts.TextRenderer.GetHeight() / 2 - Margin - Padding;
        }

        public override void PaintBackground()
        {
            if (Mode == 1)
            {
                BaseCanvas.Graphics.setColor(Theme.ErrorColor);
                BaseCanvas.Graphics.fillRect(2, 2, Width - 4, Height - 4);
            }
            else
            {
                base.PaintBackground();
            }
        }

        public override void PaintContent()
        {
            base.PaintContent();
            if (Mode == 2)
            {
                Fonts.FontStyle.Draw(BaseCanvas.Graphics, frame, Margin, (Height >> 1) - (iconHeight >> 1) - Margin, 0);
            }
            int num = 0;
            int y = textTop;
            while (num < lines.Length)
            {
                // In mode 2 the text x is shifted right by half the icon column plus Margin, so
                // the text keeps clear of the icon.
                Fonts.TextRenderer.Draw(BaseCanvas.Graphics, lines[num], ((Width + ((Mode != 2) ? 0 : (iconWidth + Margin))) >> 1) - (Margin << 1), y, 17);
                num++;
                y += Fonts.TextRenderer.GetHeight();
            }
        }

        public override void Animate()
        {
            base.Animate();
            if (Mode == 2)
            {
                int tick = BaseCanvas.FrameCount;
                // The frame advances on every even FrameCount tick and wraps to 0 when it reaches
                // the sheet's FrameCount.
                if (tick % 2 == 0)
                {
                    frame = (byte)(frame + 1);
                    if (frame == Fonts.FontStyle.FrameCount)
                    {
                        frame = 0;
                    }
                }
            }
        }

        static MessageBox()
        {
            AlertBox.ResetDefaults();
        }
    }
}
