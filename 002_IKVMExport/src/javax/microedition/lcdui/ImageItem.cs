/*
 * Displays an optional label, word-wrapped to the item width, stacked above an optional image
 * inside a screen. layout must run before paint: layout fills wrappedLines and sets the item
 * height from the line count and the image height. paint then walks those same lines, moving down
 * by the same per-line step, and draws the image below them.
 */
using java.lang;
using emulator.lcdui;

namespace javax.microedition.lcdui
{

    public class ImageItem : Item
    {

        public const int LAYOUT_DEFAULT = 0;
        public const int LAYOUT_LEFT = 1;
        public const int LAYOUT_RIGHT = 2;
        public const int LAYOUT_CENTER = 3;
        public const int LAYOUT_NEWLINE_BEFORE = 256;
        public const int LAYOUT_NEWLINE_AFTER = 512;

        private Image image;
        private string altText;
        private int appearanceMode;

        public ImageItem(string label, Image img, 
            int layout, string altText) : this(label, img, 
            layout, altText, 0)
        {}

        public ImageItem(string label, Image img, int layout, 
            string altText, int appearanceMode) : base(label)
        {
            // Only appearance modes 0 through 2 are accepted; the four-argument constructor passes
            // 0.
            if (appearanceMode>2 || appearanceMode<0)
                throw new IllegalArgumentException();
            image = img;
            // The layout value is stored as given; only setLayout tests its bits against the mask.
            layoutFlags = layout;
            this.altText = altText;
            this.appearanceMode = appearanceMode;
        }

        public virtual Image getImage()
        {
            return image;
        }

        public virtual void setImage(Image img)
        {
            image = img;
        }

        public virtual string getAltText()
        {
            return altText;
        }

        public virtual void setAltText(string str)
        {
            altText = str;
        }

        public override int getLayout()
        {
            return base.getLayout();
        }

        public override void setLayout(int layout)
        {
            base.setLayout(layout);
        }

        public virtual int getAppearanceMode()
        {
            return appearanceMode;
        }

        protected internal override void paint(Graphics g)
        {
            base.paint(g);
            // Drawing starts 2 pixels inside the bounds, and y moves down one step per label line
            // so the image lands under the text.
            int x = this.bounds[0] + 2;
            int y = this.bounds[1] + 2;
            string[] strArr = this.wrappedLines;
            if (strArr != null && strArr.Length > 0)
            {
                g.setFont(Item.LabelFont);
                int i = 0;
                while (true)
                {
                    string[] strArr2 = this.wrappedLines;
                    if (i >= strArr2.Length)
                    {
                        break;
                    }
                    g.drawString(strArr2[i], this.bounds[0] + 4, y + 2, 0);
                    // The per-line step (label font height plus 4) is the same one layout uses, so
                    // the drawn text fits the computed height.
                    y += Item.LabelFont.getHeight() + 4;
                    i++;
                }
            }
            g.drawImage(this.image, x, y, 0);
        }

        protected internal override void layout()
        {
            base.layout();
            int i = 0;
            // Text wraps 8 pixels narrower than the preferred width. That width is the override if
            // one is set, or else the width base.layout just copied from the owner.
            int preferredWidth = getPreferredWidth() - 8;
            if (this.label != null)
            {
                this.wrappedLines = TextWrapper.wrap(this.label, Item.LabelFont, preferredWidth, preferredWidth);
                // Each wrapped line costs the font height plus 4; with a 12-pixel font and 2
                // lines, i is 32.
                i = 0 + ((Item.LabelFont.getHeight() + 4) * this.wrappedLines.Length);
            }
            else
            {
                this.wrappedLines = null;
            }
            if (this.image != null)
            {
                // The image adds its height plus 4, so a 30-pixel image after the two lines above
                // gives 66.
                i += this.image.getHeight() + 4;
            }
            // Height is capped at the owner's height. With neither label nor image it becomes 0,
            // replacing the title-bar height set by base.layout.
            this.bounds[3] = Math.min(i, this.owner.bounds[3]);
        }
    }
}
