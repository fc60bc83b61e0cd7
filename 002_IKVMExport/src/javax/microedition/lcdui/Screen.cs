/*
 * Base for screens that draw a title bar, an item area, a scroll bar, a ticker and a soft menu. It
 * routes key and pointer input either to the open soft menu or to the focused item. invokePaint
 * fixes the drawing order and restores the caller's graphics state afterwards, while subclasses
 * supply paint for the item area. Key input is debounced, then either drives the menu or moves
 * focus through the items, giving multi-page items a chance to scroll first. Pointer presses pick
 * menu rows or move focus to the locked item under the point.
 */
using java.lang;
using java.util;
using emulator;
using emulator.lcdui;

namespace javax.microedition.lcdui
{
    public abstract class Screen : Displayable
    {
        internal static Font TitleFont = Font.getDefaultFont();
        internal static int FontHeight = TitleFont.getHeight();
        /// <summary>
        /// Static fields initialise in textual order, so TitleBarHeight is the default font height
        /// plus 4 by the time Item.layout and the drawing code read it.
        /// </summary>
        internal static int TitleBarHeight = Screen.FontHeight + 4;
        internal java.util.Vector items;

        /// <summary>
        /// An upward focus move sets this index and clears lastFocusIndex to -1, and a downward
        /// move does the reverse. As a result, only one of the two holds an index after a move onto
        /// an unlocked item.
        /// </summary>
        internal int focusedIndex;

        internal int lastFocusIndex;

        /// <summary>
        /// Time in milliseconds of the last accepted key press, used to drop quick repeats.
        /// </summary>
        private long t0;

        protected internal abstract void paint(Graphics graphics);

        internal Screen(string title)
        {
            // A null title is stored as empty text, so measuring the title width always has a
            // string.
            this.title = (title != null) ? title : "";
            this.items = new Vector();
            this.focusedIndex = 0;
            this.lastFocusIndex = -1;
        }

        internal Screen() : this("")
        {
            
        }

        protected internal virtual void drawScrollBar(Graphics graphics)
        {
            // The scroll bar sits just right of the screen's width bound, starting one pixel above
            // the bottom of the title bar. It is given the item count and the focused index, which
            // is -1 when nothing is focused.
            int num = this.bounds[2] + 1;
            int num2 = Screen.TitleBarHeight - 1;
            int num3 = this.bounds[3] - 2;
            int index = (this.focusedItem == null) ? -1 : this.items.indexOf(this.focusedItem);
            BorderDrawer.draw(graphics, num, num2, 2, num3, this.items.size(), index);
        }

        protected internal virtual void drawTitleBar(Graphics graphics)
        {
            // The right-hand text is the 1-based position of the focused item, or the item count
            // when nothing has focus.
            string text = String.valueOf((this.focusedItem == null) ? this.items.size() : (this.items.indexOf(this.focusedItem) + 1));
            int num = (Screen.TitleBarHeight >> 1) - 1;
            int num2 = Screen.TitleFont.stringWidth(this.title);
            int num3 = Screen.TitleFont.stringWidth(text);
            // The title is centered, and two 2-pixel lines at the middle of the title bar fill the
            // space on each side. Example: width 240, a title 60 wide and count text 12 wide put
            // the title at x 92 and the count at x 226. The left line then runs from x 2 for 88
            // pixels and the right one from x 154 for 70 pixels.
            int num4 = ((this.width - num2) >> 1) + 2;
            int num5 = this.width - num3 - 2;
            graphics.setColor(8617456);
            graphics.fillRect(2, num, ((this.width - num2) >> 1) - 2, 2);
            graphics.fillRect(num4 + num2 + 2, num, num5 - num4 - num2 - 4, 2);
            graphics.setColor(-16777216);
            graphics.setFont(Screen.TitleFont);
            graphics.drawString(this.title, num4, 1, 0);
            graphics.drawString(text, num5, 1, 0);
        }

        public override void invokeKeyPressed(int keyCode)
        {
            long currentTimeMillis = java.lang.System.currentTimeMillis();
            // Presses arriving less than 100 ms after the last accepted one are dropped, and the
            // timestamp is updated only for accepted presses.
            if (currentTimeMillis - this.t0 < 100L)
            {
                return;
            }
            this.t0 = currentTimeMillis;
            if (menuinit)
            {
                // Digit keys '1' to '9' pick commandslist entries 1 to 9 directly, so entry 0 is
                // never reached from the menu. A digit past the end of the list is ignored.
                if (keyCode >= 49 && keyCode <= 57)
                {
                    int num = keyCode - 49 + 1;
                    if (num < this.commandslist.size())
                    {
                        this.commandsListener.commandAction((javax.microedition.lcdui.Command) this.commandslist.get(num), this);
                        menuinit = false;
                    }
                }
                else if (keyCode == KeyCodeTable.getKeyCode(1))
                {
                    if (this.selectedCommandIndex > 0)
                    {
                        this.selectedCommandIndex--;
                    }
                }
                else if (keyCode == KeyCodeTable.getKeyCode(6))
                {
                    // selectedCommandIndex stays in 0..size-2 because the entry it selects is
                    // selectedCommandIndex + 1.
                    if (this.selectedCommandIndex < this.commandslist.size() - 2)
                    {
                        this.selectedCommandIndex++;
                    }
                }
                else if (keyCode == KeyCodeTable.getKeyCode(8))
                {
                    int num2 = this.selectedCommandIndex + 1;
                    if (num2 < this.commandslist.size())
                    {
                        this.commandsListener.commandAction((javax.microedition.lcdui.Command) this.commandslist.get(num2), this);
                        menuinit = false;
                    }
                }

                // The soft menu is redrawn after every accepted key while it is open, including
                // keys that change nothing.
                this.refreshSoftMenu();
            }
            else
            {
                // A focused CustomItem that handles the key through callTraverse consumes it
                // completely.
                if (this.focusedItem != null && this.focusedItem is CustomItem && ((CustomItem) this.focusedItem).callTraverse(keyCode))
                {
                    return;
                }
                if (this.focusedItem != null && keyCode == KeyCodeTable.getKeyCode(8))
                {
                    this.focusedItem.itemApplyCommand();
                }
                else
                {
                    if (keyCode == KeyCodeTable.getKeyCode(1))
                    {
                        if (this.items.size() > 0)
                        {
                            int num3 = this.items.indexOf(this.focusedItem);

                            // Focus moves only when nothing is focused or the focused item has no
                            // earlier page. Otherwise scrollUp has just turned the page and focus
                            // stays where it is.
                            if(this.focusedItem == null || this.focusedItem.scrollUp())
                            {
                                if(this.focusedItem != null)
                                {
                                    this.focusedItem.defocus();
                                }

                                // With no focus, upward movement starts at the last item; at index
                                // 0 the first item is refocused.
                                this.focusedItem = (Item) ((num3 == -1) ? this.items.get(this.items.size() - 1)
                                    : ((num3 > 0) ? this.items.get(num3 - 1) : this.items.get(0)));
                                this.focusedItem.focus();

                                // Indexes are recorded only for unlocked items. A locked target
                                // still takes focus but leaves both indexes as they were.
                                if (!this.focusedItem.isLocked)
                                {
                                    this.focusedIndex = this.items.indexOf(this.focusedItem);
                                    this.lastFocusIndex = -1;
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (keyCode == KeyCodeTable.getKeyCode(6) && this.items.size() > 0)
                        {
                            int num4 = this.items.indexOf(this.focusedItem);

                            if(this.focusedItem == null || this.focusedItem.scrollDown())
                            {
                                if (this.focusedItem != null)
                                {
                                    this.focusedItem.defocus();
                                }

                                // With no focus, downward movement starts at the first item; at
                                // the end of the list the last item stays focused.
                                this.focusedItem = (Item) ((num4 == -1) ? this.items.get(0)
                                    : ((num4 < this.items.size() - 1) ? this.items.get(num4 + 1) : this.items.get(this.items.size() - 1)));
                                this.focusedItem.focus();

                                if (!this.focusedItem.isLocked)
                                {
                                    this.focusedIndex = -1;
                                    this.lastFocusIndex = this.items.indexOf(this.focusedItem);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        public override void invokeKeyReleased(int keyCode)
        {
        }

        public override void invokePointerPressed(int x, int y)
        {
            if (menuinit)
            {
                // The open menu takes the right half of the screen, aligned to the bottom, with
                // one title-bar height per entry after the first. Example: height 320, a row
                // height of 16 and 4 commands give a 48-pixel block starting at y 271.
                int screenWidth = this.width >> 1;
                int num = Screen.TitleBarHeight;
                int num2 = (this.commandslist.size() - 1) * num;

                int x2 = screenWidth - 1;
                int y2 = this.height - num2 - 1;

                int[] rect = new int[] { x2, y2, screenWidth, num2 };

                if (HitTester.contains(rect, x, y))
                {
                    rect[0] = x2;
                    rect[1] = y2;
                    rect[2] = screenWidth;
                    rect[3] = num;

                    // Rows are tested top to bottom; row i fires commandslist entry i + 1 and
                    // closes the menu. A press outside the block leaves the menu open.
                    for (int i = 0; i < this.commandslist.size() - 1; i++)
                    {
                        if (HitTester.contains(rect, x, y))
                        {
                            this.commandsListener.commandAction((javax.microedition.lcdui.Command) this.commandslist.get(i + 1), this);
                            menuinit = false;
                            break;
                        }

                        rect[1] += num;
                    }
                }
            }
            else
            {
                // A focused ChoiceGroup that handles pointers receives every press, even one
                // outside its bounds, and focus does not move.
                if (this.focusedItem != null && this.focusedItem is ChoiceGroup
                    && ((ChoiceGroup) this.focusedItem).handlesPointer)
                {
                    this.focusedItem.pointerPressed(x, y);
                }
                else
                {
                    if (this.items.size() > 0)
                    {
                        for (int j = 0; j < this.items.size(); j++)
                        {
                            Item item = (Item) this.items.get(j);
                            Item item2 = item;
                            // Only locked items are hit-tested, and the first one containing the
                            // point wins. Pressing the focused item forwards the press to it;
                            // pressing another item moves focus without forwarding the press.
                            if (item.isLocked && HitTester.contains(item2.bounds, x, y))
                            {
                                if (item2 == this.focusedItem)
                                {
                                    this.focusedItem.pointerPressed(x, y);
                                    break;
                                }

                                if (this.focusedItem != null)
                                {
                                    this.focusedItem.defocus();
                                }

                                this.focusedItem = item2;
                                this.focusedItem.focus();
                                break;
                            }
                        }
                    }
                }
            }
        }

        public override void invokePointerReleased(int x, int y)
        {
        }

        public override void invokePointerDragged(int x, int y)
        {
        }

        public override void invokePaint(Graphics graphics)
        {
            Displayable.resetXRayGraphics();
            // The caller's color, stroke style and font are saved here and restored at the end,
            // since the drawing steps below change them.
            int color = graphics.getColor();
            int strokeStyle = graphics.getStrokeStyle();
            Font font = graphics.getFont();
            graphics.setFont(Screen.TitleFont);
            graphics.setStrokeStyle(0);

            // Drawing order puts the border, title bar and item area first, so the scroll bar,
            // ticker and soft menu are painted over them.
            BorderDrawer.draw(graphics, 0, 0, this.width, this.height, false);

            this.drawTitleBar(graphics);
            this.paint(graphics);
            this.drawScrollBar(graphics);
            this.paintTicker(graphics);
            this.paintSoftMenu(graphics);
            graphics.setColor(color);
            graphics.setFont(font);
            graphics.setStrokeStyle(strokeStyle);
        }
    }
}
