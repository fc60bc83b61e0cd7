/*
 * A popup list of menu commands that sizes and places itself from a Vector of MenuCommand items,
 * paints them with the current entry highlighted, and turns pointer and key input into selection
 * moves and activation. SetItems has to run before painting or hit testing gives useful results,
 * because it sets the items, row height, size and placement. FindItemAt maps a screen point to a
 * row index, and the pointer handlers use it to choose and arm a row. Armed links a press to its
 * release and also picks the highlight colours. Activation always goes through ActivateSelected,
 * which closes the options screen or clears selectionChanged, then dispatches the chosen command.
 */
using System;
using App.Widgets.Animation;
using java.util;
using vn.me.Callbacks;
using vn.me.core;
using vn.me.Ui;

namespace App.Me.Screens
{
    public sealed class ListMenu : Container, IDataCallback
    {
        public static void EnsureStaticInit()
        {
        }

        public Widget Detail;

        private RichText labelRenderer;

        private RichText altRenderer;

        private int itemHeight;

        private Vector items;

        private int selectedIndex;

        public bool selectionChanged;

        public ListMenu()
        {
            labelRenderer = Fonts.TextRenderer;
            altRenderer = Fonts.TextRenderer;
            // Row height is the taller renderer's line height plus IconPadding above and below.
            // With a 14 px font and IconPadding 3, a row is 20 px.
            itemHeight = Math.Max(labelRenderer.GetHeight(), altRenderer.GetHeight()) + 2 * Theme.IconPadding;
            selectedIndex = 0;
            selectionChanged = false;
            Margin = 1;
            Padding = 3;
            MenuCommand.StaticInit();
            // Both soft commands take this menu as their callback. Receive handles code 0 by
            // closing the options screen and code 2 by activating the selected row.
            RightCommand = new MenuCommand(0, ImageItem.GetLocalizedText(0), this);
            MenuCommand.StaticInit();
            SelectCommand = new MenuCommand(2, ImageItem.GetLocalizedText(7), this);
            Navigating = true;
            VerticallyScrollable = true;
        }

        /// <summary>
        /// Resets the selection to the first row and disarms it. Loading a different list over a
        /// non-null one sets selectionChanged, so the next activation keeps the options screen open
        /// and only clears the flag. The argument i picks alignment: 0 is left, 1 is right,
        /// anything else centres. Every element must be a MenuCommand because of the casts below.
        /// </summary>
        public void SetItems(Vector v, int i)
        {
            selectedIndex = 0;
            Armed = false;
            if (items != null && items != v)
            {
                selectionChanged = true;
            }
            items = v;
            int num = v.size();
            itemHeight = Math.Max(labelRenderer.GetHeight(), altRenderer.GetHeight()) + 2 * Theme.IconPadding;
            Metrics.Y = num * itemHeight;
            // Outer height is the content height plus Padding + Margin on both sides, capped at
            // ListMaxHeight. For example, 5 rows of 20 px with Margin 1 and Padding 3 gives 100 +
            // 8 = 108. Content beyond the cap is reached by vertical scrolling.
            Height = ((((Padding + Margin) << 1) + Metrics.Y > BaseCanvas.ListMaxHeight) ? BaseCanvas.ListMaxHeight : (((Padding + Margin) << 1) + Metrics.Y));
            // Walks the items from last to first to find the widest label. Metrics.X starts from
            // its current value, so across calls the width can only grow.
            for (;;)
            {
                num--;
                if (num < 0)
                {
                    break;
                }
                int labelWidth = labelRenderer.MeasureWidth(((MenuCommand)v.elementAt(num)).Label);
                Metrics.X = (Metrics.X > labelWidth) ? Metrics.X : labelWidth;
            }
            // Content is never narrower than CenterX, even when every label is shorter.
            if (Metrics.X < BaseCanvas.CenterX)
            {
                Metrics.X = BaseCanvas.CenterX;
            }
            Width = Metrics.X + 2 * (Margin + Padding);
            // TargetY puts the list's bottom one pixel above the bottom row of height
            // Theme.RowHeight. Y2 starts at the top of that row, so the two differ by Height + 1.
            TargetY = BaseCanvas.ScreenHeight - Theme.RowHeight - Height - 1;
            Y2 = BaseCanvas.ScreenHeight - Theme.RowHeight;
            switch (i)
            {
                case 0:
                    X2 = 1;
                    TargetX = 1;
                    break;
                case 1:
                    X2 = BaseCanvas.ScreenWidth - Width;
                    TargetX = X2;
                    break;
                default:
                    // Centred placement: with CenterX 120 and Width 100, X2 and TargetX become 70.
                    X2 = BaseCanvas.CenterX - (Width >> 1);
                    TargetX = X2;
                    break;
            }
        }

        public static void RefreshCanvas()
        {
            ((GameScreen)BaseCanvas.GetScreen()).CloseOptions();
        }

        /// <summary>
        /// Converts the point into content coordinates by removing the list origin and margin and
        /// adding the scroll offset, then tests each row's band. The bounds are strict, so a point
        /// exactly on a row edge or at x 0 matches nothing. With 20 px rows, localY 45 gives row 2
        /// and localY 40 gives -1. A null or empty list also returns -1.
        /// </summary>
        private int FindItemAt(int aa, int ab)
        {
            if (items != null && !items.isEmpty())
            {
                int count = items.size();
                int i = 0;
                while (i < count)
                {
                    int localX = aa - X2 - Margin + OffsetX;
                    int localY = ab - Y2 - Margin + OffsetY;
                    if (localX > 0 && localX < Width && localY > i * itemHeight && localY < i * itemHeight + itemHeight)
                    {
                        return i;
                    }
                    i++;
                }
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// The range check keeps the Vector lookup in bounds when the selection is stale. The
        /// command is dispatched with a one-element array that holds the command itself.
        /// </summary>
        private void ActivateSelected()
        {
            if (items != null && selectedIndex >= 0 && selectedIndex < items.size())
            {
                if (!selectionChanged)
                {
                    ((GameScreen)BaseCanvas.GetScreen()).CloseOptions();
                }
                else
                {
                    selectionChanged = false;
                }
                ((MenuCommand)items.elementAt(selectedIndex)).Dispatch(new MenuCommand[]
                {
                    (MenuCommand)items.elementAt(selectedIndex)
                });
            }
        }

        public override void PaintContent()
        {
            // Shifts drawing by the scroll offset so rows can be drawn at unscrolled content
            // coordinates. The shift is undone on the last line.
            BaseCanvas.Graphics.translate(-OffsetX, -OffsetY);
            if (items != null && !items.isEmpty())
            {
                int num = items.size();
                for (int i = 0; i < num; i++)
                {
                    if (selectedIndex == i)
                    {
                        // The selected row gets a filled shape in accent colours while Armed and
                        // panel colours otherwise. It spans the inner width, for example Width 128
                        // minus 8 minus 1 gives 119.
                        CachedDrawing.DrawCachedShape(BaseCanvas.Graphics, (!Armed) ? Theme.AltPanelColor : Theme.AccentDarkColor, (!Armed) ? Theme.PanelColor : Theme.AccentColor, 0, i * itemHeight, Width - ((Margin + Padding) << 1) - 1, itemHeight - 1, false);
                    }
                    labelRenderer.Draw(BaseCanvas.Graphics, ((MenuCommand)items.elementAt(i)).Label, Theme.IconPadding, i * itemHeight + Theme.IconPadding, 20);
                    if (selectedIndex == i)
                    {
                        // The selection outline is drawn after the label so the text cannot cover
                        // it.
                        BaseCanvas.Graphics.setColor(Theme.SelectionColor);
                        BaseCanvas.Graphics.drawRect(0, i * itemHeight, Width - ((Margin + Padding) << 1) - 1, itemHeight - 1);
                    }
                    if (((MenuCommand)items.elementAt(i)).Icon != null)
                    {
                        int iconX = Width - ((Margin + Padding) << 1) - 1;
                        BaseCanvas.Graphics.drawImage(((MenuCommand)items.elementAt(i)).Icon, iconX, i * itemHeight + Theme.IconPadding, 24);
                    }
                }
            }
            BaseCanvas.Graphics.translate(OffsetX, OffsetY);
        }

        public override bool HandlePointerPressed(int i1, int i2)
        {
            int index;
            // A press that hits no row keeps the old selection, and Armed is set only when the
            // press landed on a row.
            selectedIndex = ((index = FindItemAt(i1, i2)) < 0) ? selectedIndex : index;
            Armed = index >= 0;
            return base.HandlePointerPressed(i1, i2);
        }

        public override bool HandlePointerDragged(int i1, int i2)
        {
            // Once the base class takes the drag, the row is disarmed so the later release won't
            // activate it.
            if (base.HandlePointerDragged(i1, i2))
            {
                Armed = false;
                return true;
            }
            return false;
        }

        public override bool HandlePointerReleased(int i1, int i2)
        {
            int index = FindItemAt(i1, i2);
            // Activation needs the release to land on the same row as the press, with the row
            // still armed and Pressed false. Otherwise the release is disarmed or goes to the base
            // class.
            if (selectedIndex == index)
            {
                selectedIndex = index;
                if (Armed && !Pressed)
                {
                    ActivateSelected();
                    return true;
                }
                Armed = false;
            }
            return base.HandlePointerReleased(i1, i2);
        }

        public override bool HandleKey(int i1, int i2)
        {
            // Codes -3 and -4 are consumed and do nothing. Code -5 with i1 1 activates the row and
            // disarms it, while any other i1 only arms it.
            if (i2 != -3 && i2 != -4)
            {
                if (i2 != -5)
                {
                    bool moved = false;
                    // Down (-2) and up (-1) act only when i1 is 0, and they wrap around the ends
                    // of the list. Other keys return false, so they stay unconsumed.
                    if (i2 == -2 && i1 == 0)
                    {
                        if (items != null && !items.isEmpty())
                        {
                            if (selectedIndex < items.size() - 1)
                            {
                                selectedIndex++;
                            }
                            else
                            {
                                selectedIndex = 0;
                            }
                            moved = true;
                        }
                    }
                    else if (i2 == -1 && i1 == 0 && items != null && !items.isEmpty())
                    {
                        if (selectedIndex > 0)
                        {
                            selectedIndex--;
                        }
                        else
                        {
                            selectedIndex = items.size() - 1;
                        }
                        moved = true;
                    }
                    if (moved)
                    {
                        // Scrolls just enough to show the newly selected row across the inner
                        // width.
                        ScrollIntoView(0, selectedIndex * itemHeight, Width - ((Padding + Margin) << 1), itemHeight);
                    }
                    return moved;
                }
                if (i1 == 1)
                {
                    ActivateSelected();
                    Armed = false;
                }
                else
                {
                    Armed = true;
                }
            }
            return true;
        }

        protected internal override void PaintOverlay()
        {
            base.PaintOverlay();
            Theme.DrawFrameBorder(this);
        }

        public override void PaintBackground()
        {
            Theme.FillFrame(this);
        }

        public void Receive(object obj)
        {
            // obj must be an object[] whose first element is a MenuCommand. Codes other than 0 and
            // 2 are ignored.
            switch (((MenuCommand)((object[])obj)[0]).Code)
            {
                default:
                    return;
                case 0:
                    ((GameScreen)BaseCanvas.GetScreen()).CloseOptions();
                    return;
                case 2:
                    ActivateSelected();
                    return;
            }
        }

        static ListMenu()
        {
            Container.EnsureInitialized2();
        }
    }
}
