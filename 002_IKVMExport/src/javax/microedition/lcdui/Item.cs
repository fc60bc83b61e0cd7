/*
 * Base for the items placed on screens: it holds the label, bounds, layout flags, preferred-size
 * overrides, paging state and the item's own commands. The owning Screen calls focus and defocus
 * as keyboard or pointer focus moves. That toggles the focus border drawn by paint and pushes or
 * withdraws this item's commands on the owner. Subclasses override layout to size themselves after
 * calling this version, which resets the position and takes the owner's width. scrollUp and
 * scrollDown let a multi-page item consume navigation keys before the screen moves focus to a
 * neighbour.
 */
using emulator;
using java.lang;
using java.util;
using emulator.lcdui;

namespace javax.microedition.lcdui
{

    public abstract class Item : Object
    {

        public const int LAYOUT_DEFAULT = 0;

        public const int LAYOUT_LEFT = 1;

        public const int LAYOUT_RIGHT = 2;

        public const int LAYOUT_CENTER = 3;

        public const int LAYOUT_TOP = 16;

        public const int LAYOUT_BOTTOM = 32;

        public const int LAYOUT_VCENTER = 48;

        public const int LAYOUT_NEWLINE_BEFORE = 256;

        public const int LAYOUT_NEWLINE_AFTER = 512;

        public const int LAYOUT_SHRINK = 1024;

        public const int LAYOUT_EXPAND = 2048;

        public const int LAYOUT_VSHRINK = 4096;

        public const int LAYOUT_VEXPAND = 8192;

        public const int LAYOUT_2 = 16384;

        public const int PLAIN = 0;

        public const int HYPERLINK = 1;

        public const int BUTTON = 2;

        /// <summary>
        /// Set of layout bits that setLayout accepts; a value with any bit outside it is rejected.
        /// </summary>
        internal static int LayoutMask = 32563;
        internal static Font LabelFont = Font.getFont(0, 1, 8);
        /// <summary>
        /// Four ints indexed as x, y, width and height, the way layout, paint and the screen's hit
        /// test read them.
        /// </summary>
        internal int[] bounds;
        internal bool focused;

        /// <summary>
        /// Screens hit-test only locked items for pointer presses, and they skip recording focus
        /// indexes when a key moves focus onto a locked item.
        /// </summary>
        internal bool isLocked;

        internal Command defaultCommand = null;
        public ItemCommandListener itemCommandListener = null;

        public Vector itemCommands;

        internal string label;

        internal string[] wrappedLines;

        internal Screen owner;

        internal int layoutFlags = 0;

        /// <summary>
        /// -1 means no override; the preferred-size getters then fall back to the current bounds.
        /// </summary>
        internal int preferredWidthOverride = -1;

        internal int preferredHeightOverride = -1;

        /// <summary>
        /// Optional page table for paged items; pageIndex picks the current entry and is moved only
        /// within 0..pages.Length-1 by scrollUp and scrollDown.
        /// </summary>
        internal int[] pages;

        internal int pageIndex;

        protected internal virtual void defocus()
        {
            this.focused = false;
            if (this.owner != null)
            {
                this.owner.removeItemCommands(this);
            }
        }

        protected internal virtual void focus()
        {
            this.focused = true;
            if (this.owner != null)
            {
                this.owner.setItemCommands(this);
            }
        }

        protected internal virtual void itemApplyCommand()
        {
            // Fires only when both a listener and a default command are set; otherwise the select
            // key does nothing for this item.
            if (this.itemCommandListener != null && this.defaultCommand != null)
            {
                this.itemCommandListener.commandAction(this.defaultCommand, this);
            }
        }

        protected internal virtual void pointerPressed(int x, int y)
        {
        }

        protected internal virtual bool scrollDown()
        {
            int[] iArr = this.pages;
            // Returns true when there is no later page, which tells the screen to move focus to
            // the next item instead. For example, with 3 pages and pageIndex 2 it returns true and
            // pageIndex stays 2.
            if (iArr == null || iArr.Length <= 0 || this.pageIndex >= iArr.Length - 1)
            {
                return true;
            }
            this.pageIndex++;
            return false;
        }

        protected internal virtual bool scrollUp()
        {
            int[] iArr = this.pages;
            // Mirrors scrollDown: returns true when the item has no pages or is already on the
            // first page.
            if (iArr == null || iArr.Length <= 0 || this.pageIndex <= 0)
            {
                return true;
            }
            this.pageIndex--;
            return false;
        }

        protected internal virtual void layout()
        {
            this.bounds[0] = 0;
            this.bounds[1] = 0;
            // The default layout puts the item at the origin with the owner's full width and one
            // title bar of height, so owner must be set before this runs.
            this.bounds[2] = this.owner.bounds[2];
            this.bounds[3] = Screen.TitleBarHeight;
        }

        protected internal virtual void paint(Graphics graphics)
        {
            graphics.setColor(-16777216);
            if (this.focused)
            {
                BorderDrawer.draw(graphics, this.bounds[0], this.bounds[1], this.bounds[2], this.bounds[3]);
            }
        }

        public virtual int getPreferredWidth()
        {
            if (this.preferredWidthOverride != -1)
            {
                return this.preferredWidthOverride;
            }
            return this.bounds[2];
        }

        public virtual void addCommand(Command c)
        {
            if (this.owner is Alert)
            {
                throw new IllegalStateException();
            }
            if (c == null)
            {
                throw new NullPointerException();
            }
            // A command that is already present is ignored, so adding the same command twice keeps
            // one entry.
            if (this.itemCommands.contains(c))
            {
                return;
            }
            // Finds the insertion point that keeps entries ordered by command type from high to
            // low and, within one type, by priority from low to high. c goes before existing
            // commands of equal type and priority. Example: with existing types 4 and 2, a command
            // of type 3 stops at index 1.
            int insertIndex = 0;
            while (insertIndex < this.itemCommands.size())
            {
                Command command = (Command) this.itemCommands.get(insertIndex);
                if (c.getCommandType() > command.getCommandType())
                {
                    break;
                }
                if (c.getCommandType() == command.getCommandType() && c.getPriority() <= command.getPriority())
                {
                    break;
                }
                insertIndex++;
            }
            this.itemCommands.add(insertIndex, c);
            // The owner's commands are refreshed only when the owner is the displayable currently
            // shown.
            if (this.owner != null && Emulator.getCurrentDisplay().getCurrent() == this.owner)
            {
                this.owner.updateCommands();
            }
        }

        internal Item(string label)
        {
            this.label = label;
            this.owner = null;
            this.itemCommands = new Vector();
            this.bounds = new int[4];
        }

        public virtual void setLabel(string label)
        {
            this.label = label;
        }

        public virtual string getLabel()
        {
            return this.label;
        }

        public virtual int getLayout()
        {
            return this.layoutFlags;
        }

        public virtual void setLayout(int layout)
        {
            if ((layout & ~LayoutMask) != 0)
            {
                throw new IllegalArgumentException();
            }
            this.layoutFlags = layout;
        }

        public virtual void removeCommand(Command c)
        {
            if (this.itemCommands.contains(c))
            {
                // Removing the default command also clears it, so itemApplyCommand stops firing
                // it.
                if (c == this.defaultCommand)
                {
                    this.defaultCommand = null;
                }
                this.itemCommands.remove(c);
                if (this.owner != null && Emulator.getCurrentDisplay().getCurrent() == this.owner)
                {
                    this.owner.updateCommands();
                }
            }
        }

        public virtual void setItemCommandListener(ItemCommandListener icl)
        {
            if (this.owner is Alert)
            {
                throw new IllegalStateException();
            }
            itemCommandListener = icl;
        }

        public virtual int getPreferredHeight()
        {
            if (this.preferredHeightOverride != -1)
            {
                return this.preferredHeightOverride;
            }
            return this.bounds[3];
        }

        public virtual void setPreferredSize(int width, int height)
        {
            if (this.owner is Alert)
            {
                throw new IllegalStateException();
            }
            // Passing -1 for either dimension restores the bounds-based value for that dimension.
            this.preferredWidthOverride = width;
            this.preferredHeightOverride = height;
        }

        public virtual int getMinimumWidth()
        {
            return 0;
        }

        public virtual int getMinimumHeight()
        {
            return 0;
        }

        public virtual void setDefaultCommand(Command c)
        {
            if (this.owner is Alert)
            {
                throw new IllegalStateException();
            }
            this.defaultCommand = c;
            // A null command clears the default but leaves the command list untouched. A non-null
            // one is also added through addCommand, where a duplicate is ignored.
            if (c != null)
            {
                addCommand(c);
            }
        }

        public virtual void notifyStateChanged()
        {
            // Only items owned by a Form can report changes; the form's itemStateListener is then
            // called with this item.
            if (!(this.owner is Form))
            {
                throw new IllegalStateException();
            }
            ((Form) this.owner).itemStateListener.itemStateChanged(this);
        }

        protected internal virtual int getcurPage()
        {
            int[] iArr = this.pages;
            if (iArr != null && iArr.Length > 0)
            {
                // Returns the entry for the current page, or 0 when the item has no page table.
                return iArr[this.pageIndex];
            }
            return 0;
        }
    }
}
