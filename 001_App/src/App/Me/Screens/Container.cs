/*
 * Holds an ordered array of child widgets, lays them out as a single column or a grid, and routes
 * animation, painting, key and pointer input to them. The layout mode picks which layout Relayout
 * runs. SetBounds, SetLayoutMode and RemoveChild each run it, and the column layout also re-lays
 * out nested containers. Focus is marked on leaf widgets, so FindFocusedIndex looks down through
 * nested containers to find which child holds it. The stepping helper then moves focus by a fixed
 * step, wrapping at the ends when Wrapping is set. The focused child is painted after its siblings
 * so it draws on top.
 */
using System;
using System.Runtime.CompilerServices;

namespace App.Me.Screens
{
	public partial class Container : Widget
	{
		/// <summary>
		/// Selects what Relayout does: 1 runs the single-column layout, 2 the grid, and any other
		/// value leaves children where they are.
		/// </summary>
		private int layoutMode;

		/// <summary>
		/// Grid column count, and the step HandleKey uses for key codes -2 and -1. LayoutGrid
		/// computes it from the width when it is zero or less, and LayoutVertical forces it to 1.
		/// </summary>
		public int Columns;

		/// <summary>
		/// The constructor and ClearChildren set this to an empty array, not null. AddChild and
		/// RemoveChild replace it with a new array instead of changing it in place.
		/// </summary>
		public Widget[] Children;

		public bool Navigating;

		/// <summary>
		/// Pixels between rows in both layouts; in the grid it is also counted between and around
		/// columns in the content width.
		/// </summary>
		public int Spacing;

		/// <summary>
		/// First focusable child added, returned by GetDefaultFocus when focus steps into this
		/// container. Removing that child, or clearing all children, sets it to null without
		/// picking another.
		/// </summary>
		public Widget FirstFocusable;

		/// <summary>
		/// When set, the layouts resize this container to fit its children, and focus stepping past
		/// either end jumps to the other end instead of stopping.
		/// </summary>
		public bool Wrapping;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureInitialized2()
		{
		}

		/// <summary>
		/// Starts with one column, spacing 1, layout mode 0 (no layout) and no children; the base
		/// constructor stores position and size.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Container(int i1, int i2, int i3, int i4) : base(i1, i2, i3, i4)
		{
			this.Columns = 1;
			this.Navigating = false;
			this.Spacing = 1;
			this.Wrapping = false;
			this.layoutMode = 0;
			this.Children = new Widget[0];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Container() : this(0, 0, 1, 1)
		{
		}

		/// <summary>
		/// Returns null for any index outside the array instead of throwing.
		/// </summary>
		public Widget GetChild(int i)
		{
			Widget result;
			if (this.Children.Length != 0 && i >= 0 && i < this.Children.Length)
			{
				result = this.Children[i];
			}
			else
			{
				result = null;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Relayout()
		{
			int mode = this.layoutMode;
			if (mode == 1)
			{
				this.LayoutVertical();
			}
			else if (mode == 2)
			{
				this.LayoutGrid();
			}
		}

		/// <summary>
		/// Every cell takes the largest child width and height, and children fill the grid row by
		/// row, left to right.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LayoutGrid()
		{
			if (this.Children.Length != 0)
			{
				int gap = 0;
				int cellWidth = 0;
				int cellHeight = 0;
				int count = this.Children.Length;
				for (int index = count - 1; index >= 0; index--)
				{
					Widget child = this.GetChild(index);
					cellWidth = java.lang.Math.max(cellWidth, child.Width);
					cellHeight = java.lang.Math.max(cellHeight, child.Height);
				}
				if (this.Columns > 0)
				{
					// Wrapping with a known width fixes the cell width from the inner width: Width
					// 100, Margin 2, Padding 3 and 3 columns give (100 - 10) / 3 = 30.
					if (this.Wrapping && this.Width > 0)
					{
						cellWidth = (this.Width - (this.Margin + this.Padding << 1)) / this.Columns;
						this.Metrics.X = this.Columns * cellWidth + (this.Columns + 1) * this.Spacing;
						this.Width = this.Metrics.X + 2 * this.Margin;
					}
					// Content width counts a Spacing on both sides of every column: 3 columns of
					// 30 with Spacing 1 give 90 + 4 = 94.
					this.Metrics.X = this.Columns * cellWidth + (this.Columns + 1) * this.Spacing;
				}
				else
				{
					// With no column count set, as many cells as fit in the width minus both
					// margins are used, at least one. The leftover space is spread over the gaps:
					// 96 available with cells of 30 gives 3 columns and a gap of (96 - 90) / 4 =
					// 1.
					int available = this.Width - 2 * this.Margin;
					this.Columns = java.lang.Math.max(available / cellWidth, 1);
					gap = (available - cellWidth * this.Columns) / (this.Columns + 1);
				}
				// Ceiling division: 5 children in 2 columns need 3 rows, so the content height is
				// 3 cell heights plus 2 spacings.
				int rows = count / this.Columns;
				if (count % this.Columns != 0)
				{
					rows++;
				}
				this.Metrics.Y = rows * cellHeight + (rows - 1) * this.Spacing;
				for (int index = 0; index < count; index++)
				{
					int column = index % this.Columns;
					int row = index / this.Columns;
					// Here gap is nonzero only when the column count was computed above. Calling
					// SetBounds on a child container also runs that child's own layout.
					this.GetChild(index).SetBounds(column * cellWidth + (column + 1) * gap, row * cellHeight + row * this.Spacing, cellWidth, cellHeight);
				}
				if (this.Wrapping)
				{
					// Wrapping makes the container exactly as large as its content plus a margin
					// on each side.
					this.Width = this.Metrics.X + 2 * this.Margin;
					this.Height = this.Metrics.Y + 2 * this.Margin;
				}
			}
		}

		/// <summary>
		/// Stacks children top to bottom at a shared width and records the total content height in
		/// Metrics.Y.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LayoutVertical()
		{
			this.Metrics.Y = 0;
			if (this.Children.Length != 0)
			{
				this.Columns = 1;
				int count = this.Children.Length;
				int childWidth = 0;
				// Wrapping fits the container to its widest child plus margin and padding on both
				// sides. Otherwise a positive width is shared by all children. With neither,
				// children get width 0.
				if (this.Wrapping)
				{
					for (int i = 0; i < count; i++)
					{
						if (childWidth < this.Children[i].Width)
						{
							childWidth = this.Children[i].Width;
						}
					}
					this.Width = (this.Metrics.X = childWidth + (this.Margin + this.Padding << 1));
				}
				else if (this.Width > 0)
				{
					childWidth = this.Width - (this.Margin + this.Padding << 1);
				}
				int y = 0;
				for (int i = 0; i < count; i++)
				{
					Widget child = this.GetChild(i);
					// A child container lays itself out here, so its Height is final before the
					// next row position is taken from it.
					child.SetBounds(0, y, childWidth, child.Height);
					if (child is Container)
					{
						((Container)child).Relayout();
					}
					// Heights 20 and 30 with Spacing 2 put the children at y 0 and 22, and y ends
					// at 54.
					y = child.Y2 + child.Height + this.Spacing;
				}
				// The trailing spacing is dropped, so the example content height is 52.
				this.Metrics.Y = y - this.Spacing;
				if (this.Wrapping)
				{
					// When the parent also wraps, its Height is adjusted by this container's
					// change in height: an old height of 40 and a new one of 60 add 20 to the
					// parent, without re-running the parent's layout.
					if (this.Parent != null && this.Parent is Container && ((Container)this.Parent).Wrapping)
					{
						this.Parent.Height -= this.Height;
					}
					this.Height = this.Metrics.Y + (this.Margin + this.Padding << 1);
					if (this.Parent != null && this.Parent is Container && ((Container)this.Parent).Wrapping)
					{
						this.Parent.Height += this.Height;
					}
				}
				else if (this.Height == 0)
				{
					// Without Wrapping an existing height is kept; only a zero height is filled in
					// from the content.
					this.Height = this.Metrics.Y + (this.Margin + this.Padding << 1);
				}
			}
		}

		/// <summary>
		/// Counts Focusable children whether or not they are visible.
		/// </summary>
		private bool HasFocusableChild()
		{
			for (int i = 0; i < this.Children.Length; i++)
			{
				if (this.Children[i].Focusable)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Searches from the last child back, so if several children report focus, the highest
		/// index wins. Returns -1 when none does.
		/// </summary>
		public int FindFocusedIndex()
		{
			if (this.Children != null)
			{
				for (int i = this.Children.Length - 1; i >= 0; i--)
				{
					// A child container holding the focused widget counts as focused (SetFocus marks only the widget).
					if (this.Children[i].Focused || (this.Children[i] is Container && ((Container)this.Children[i]).FindFocusedIndex() >= 0))
					{
						return i;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns this container when no child holds focus. With deep set it follows nested
		/// containers down to the focused leaf; otherwise it stops at the direct child.
		/// </summary>
		public Widget GetFocusedWidget(bool deep)
		{
			int index = this.FindFocusedIndex();
			if (index < 0)
			{
				return this;
			}
			if (deep && this.Children[index] is Container)
			{
				return ((Container)this.Children[index]).GetFocusedWidget(true);
			}
			return this.Children[index];
		}

		public Widget GetDefaultFocus()
		{
			if (this.FirstFocusable != null)
			{
				return this.FirstFocusable;
			}
			return this;
		}

		/// <summary>
		/// Moves focus from index in steps of step and tries at most Children.Length positions. It
		/// returns true once a visible, focusable child takes focus. Leaving the array jumps to the
		/// first or last child when Wrapping is set, and fails otherwise. Five children, forward,
		/// step 2 from index 3 land on 5 and jump to 0. An index of -1, meaning nothing focused,
		/// steps forward to 0. A container child passes focus to its default focus widget.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool a(bool forward, int index, int step)
		{
			int i = index;
			for (int tries = 0; tries < this.Children.Length; tries++)
			{
				i = forward ? i + step : i - step;
				if (i < 0 || i >= this.Children.Length)
				{
					if (!this.Wrapping)
					{
						return false;
					}
					i = forward ? 0 : this.Children.Length - 1;
				}
				if (this.Children[i].Visible && this.Children[i].Focusable)
				{
					(this.Children[i] is Container ? ((Container)this.Children[i]).GetDefaultFocus() : this.Children[i]).Focus();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Copies into an array one longer and makes this container the child's parent. No layout
		/// runs, so the child is placed at the next SetBounds, SetLayoutMode or RemoveChild.
		/// </summary>
		public void AddChild(Widget child)
		{
			Widget[] children = new Widget[this.Children.Length + 1];
			Array.Copy(this.Children, 0, children, 0, this.Children.Length);
			children[children.Length - 1] = child;
			this.Children = children;
			child.Parent = this;
			if (this.FirstFocusable == null && child.Focusable)
			{
				this.FirstFocusable = child;
			}
		}

		/// <summary>
		/// Copies every element except the first match into an array one shorter. Removing B from
		/// [A, B, C] gives [A, C]. The last element is never reached by the loop, so it is accepted
		/// by the check below. If the child is absent the array is left as it was, but the layout
		/// still runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveChild(Widget child)
		{
			if (child != null && this.Children.Length != 0)
			{
				if (child == this.FirstFocusable)
				{
					this.FirstFocusable = null;
				}
				Widget[] children = new Widget[this.Children.Length - 1];
				bool found = false;
				for (int i = 0; i < children.Length; i++)
				{
					if (this.Children[i] == child)
					{
						found = true;
					}
					children[i] = this.Children[found ? i + 1 : i];
				}
				if (found || child == this.Children[this.Children.Length - 1])
				{
					this.Children = children;
				}
				this.Relayout();
			}
		}

		/// <summary>
		/// No layout runs, and the removed children keep their Parent reference.
		/// </summary>
		public void ClearChildren()
		{
			this.FirstFocusable = null;
			this.Children = new Widget[0];
		}

		/// <summary>
		/// When visible, a focused field with siblings passes focus one step forward. The step runs
		/// with Navigating set, and Navigating is restored afterwards if it was clear. Otherwise
		/// the field only loses its focus flag. Either way the field is hidden.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void HandleItemSelection(TextField field)
		{
			if (this.Visible)
			{
				if (field.Focused && this.Children.Length > 1)
				{
					int index = this.FindFocusedIndex();
					if (this.Navigating)
					{
						this.a(true, index, 1);
					}
					else
					{
						this.Navigating = true;
						this.a(true, index, 1);
						this.Navigating = false;
					}
				}
				else
				{
					field.Focused = false;
				}
				field.Visible = false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetLayoutMode(int i)
		{
			// Lays out immediately with the new mode.
			this.layoutMode = i;
			this.Relayout();
		}

		public int GetChildCount()
		{
			if (this.Children == null)
			{
				return 0;
			}
			return this.Children.Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Animate()
		{
			// The base call moves this container first; after that, visible children are animated
			// from last to first.
			base.Animate();
			if (this.Children != null)
			{
				for (int i = this.Children.Length - 1; i >= 0; i--)
				{
					if (this.Children[i].Visible)
					{
						this.Children[i].Animate();
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PaintContent()
		{
			// Shifting by the negative scroll offset draws the children scrolled; the translate at
			// the end undoes it.
			vn.me.core.BaseCanvas.Graphics.translate(-this.OffsetX, -this.OffsetY);
			if (this.Children != null)
			{
				// The direct focused child, or this container when none is focused, is skipped in
				// the loop and painted last so it overlaps its siblings. ListMenu children are not
				// painted here at all.
				Widget focused = this.GetFocusedWidget(false);
				for (int i = 0; i < this.Children.Length; i++)
				{
					if (this.Children[i].Visible && focused != this.Children[i] && !(this.Children[i] is ListMenu))
					{
						this.Children[i].Paint();
					}
				}
				if (focused != this && focused != null && !(focused is ListMenu))
				{
					focused.Paint();
				}
			}
			vn.me.core.BaseCanvas.Graphics.translate(this.OffsetX, this.OffsetY);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PaintBackground()
		{
			base.PaintBackground();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool HandleKey(int i1, int i2)
		{
			bool handled = false;
			// The focused direct child sees the key first; only keys it declines move focus here.
			// This override never falls back to the base command handling.
			Widget focused = this.GetFocusedWidget(false);
			if (focused != this && focused != null && focused.HandleKey(i1, i2))
			{
				return true;
			}
			// Codes -3 and -4 step focus back or forward by one, except in the column layout.
			// Codes -2 and -1 step forward or back by a whole row of Columns.
			if (i1 == 0 && i2 == -3 && this.layoutMode != 1)
			{
				handled = this.a(false, this.FindFocusedIndex(), 1);
			}
			else if (i1 == 0 && i2 == -4 && this.layoutMode != 1)
			{
				handled = this.a(true, this.FindFocusedIndex(), 1);
			}
			else if (i1 == 0 && i2 == -2)
			{
				handled = this.a(true, this.FindFocusedIndex(), this.Columns);
			}
			else if (i1 == 0 && i2 == -1)
			{
				handled = this.a(false, this.FindFocusedIndex(), this.Columns);
			}
			return handled;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool HandlePointerPressed(int i1, int i2)
		{
			// Hit-tests from the last child back, so later, topmost-painted children win. A hit
			// container is entered and searched the same way; a focusable leaf becomes the target,
			// and other leaves are passed over.
			Container container = this;
			Widget target = null;
			bool descend = true;
			while (descend && target == null)
			{
				descend = false;
				for (int index = container.Children.Length - 1; index >= 0 && !descend && target == null; index--)
				{
					Widget child = container.GetChild(index);
					if (child.Visible && child.ContainsPoint(i1, i2))
					{
						if (child is Container)
						{
							container = (Container)child;
							descend = true;
						}
						else if (child.Focusable)
						{
							target = child;
						}
					}
				}
			}
			// If no leaf was hit, the deepest container reached takes the press, provided it is
			// focusable and contains the point.
			if (target == null && container.Focusable && container.ContainsPoint(i1, i2))
			{
				target = container;
			}
			// Goes to the base handler for this container itself, to avoid re-entering this
			// override. A nested container target repeats the search from itself, finds nothing
			// below, and ends in its base handler.
			if (target == this)
			{
				return base.HandlePointerPressed(i1, i2);
			}
			return target != null && target.HandlePointerPressed(i1, i2);
		}

		public sealed override bool IsVerticallyScrollable()
		{
			return this.VerticallyScrollable;
		}

		public sealed override bool IsHorizontallyScrollable()
		{
			return this.HorizontallyScrollable;
		}

		/// <summary>
		/// Every resize or move re-lays out the children, which is how layouts cascade down nested
		/// containers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void SetBounds(int i1, int i2, int i3, int i4)
		{
			base.SetBounds(i1, i2, i3, i4);
			this.Relayout();
		}

		/// <summary>
		/// Checks only direct children, by reference.
		/// </summary>
		public bool ContainsChild(TextField field)
		{
			for (int i = this.Children.Length - 1; i >= 0; i--)
			{
				if (this.Children[i] == field)
				{
					return true;
				}
			}
			return false;
		}

		static Container()
		{
			// Calling a static member of Widget runs Widget's static constructor first.
			Widget.EnsureInitialized();
		}
	}
}
