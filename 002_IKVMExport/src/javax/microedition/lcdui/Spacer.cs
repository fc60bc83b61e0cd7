/*
 * Blank item that only reserves space. Its size is the minimum width and height plus 4 pixels,
 * capped by the owner's bounds. Commands and labels are refused with IllegalStateException.
 */
using java.lang;

namespace javax.microedition.lcdui
{

    public class Spacer : Item
    {
        private int _minimumWidth;
        private int _minimumHeight;

        public virtual void setMinimumSize(int minWidth, int minHeight)
        {
            this._minimumWidth = minWidth;
            this._minimumHeight = minHeight;
        }

        public Spacer(int minWidth, int minHeight) : base(null)
        {
            this.setMinimumSize(minWidth, minHeight);
        }

        public override void addCommand(Command c)
        {
            throw new IllegalStateException();
        }

        public override void setDefaultCommand(Command c)
        {
            throw new IllegalStateException();
        }

        public override void setLabel(string label)
        {
            throw new IllegalStateException();
        }

        protected internal override void paint(Graphics g)
        {
            base.paint(g);
        }

        protected internal override void layout()
        {
            base.layout();
            // Example: a minimum of 10 by 6 in a 240 by 300 owner gives bounds of 14 by 10.
            this.bounds[2] = Math.min(_minimumWidth + 4, this.owner.bounds[2]);
            this.bounds[3] = Math.min(_minimumHeight + 4, this.owner.bounds[3]);
        }
    }
}
