/*
 * Base screen element: a rectangle with position, size, margin, padding and a scrollable content
 * area, plus three optional menu commands. Paint sets up translation and clipping, then calls the
 * overridable PaintBackground, PaintContent and PaintOverlay hooks in that order. Animate eases
 * the position toward TargetX and TargetY, and the scroll offsets toward their targets, using
 * fixed-point steps. Pointer drags scroll the content directly; on release the vertical drag
 * becomes a fling target clamped to the content range, while key and tap input dispatch the
 * commands.
 */
using System;
using System.Runtime.CompilerServices;
using App.Widgets.Animation;
using vn.me.Callbacks;
using vn.me.Geometry;
using vn.me.Ui;
using vn.me.core;

namespace App.Me.Screens
{
	public class Widget : java.lang.Object
	{
		public static MenuCommand EmptyCommand;

		/// <summary>
		/// Position within the parent's content area; Animate moves it toward TargetX and TargetY.
		/// </summary>
		public int X2;

		public int Y2;

		public int Width;

		public int Height;

		public bool Focused;

		public bool Pressed;

		public bool Visible;

		public MenuCommand LeftCommand;

		public MenuCommand SelectCommand;

		public MenuCommand RightCommand;

		public int TargetX;

		public int TargetY;

		public int Padding;

		public int Margin;

		public bool Focusable;

		public Widget Parent;

		private int lastPointerY;

		private int lastPointerX;

		/// <summary>
		/// Current scroll offset: subtracted when painting content and when computing absolute
		/// positions.
		/// </summary>
		public int OffsetX;

		public int OffsetY;

		private int scrollTargetX;

		public int ScrollTargetY;

		/// <summary>
		/// Step and remainder pairs hold fixed-point values with 4 fractional bits, so slow
		/// movements still add up across frames.
		/// </summary>
		private int scrollStepY;

		private int scrollRemainderY;

		private int scrollStepX;

		private int scrollRemainderX;

		public bool HorizontallyScrollable;

		public bool VerticallyScrollable;

		/// <summary>
		/// Content size: it bounds scrolling, sizes the scroll thumb, and is written by the
		/// container layouts.
		/// </summary>
		public Point Metrics;

		/// <summary>
		/// Set by a press or by a -5 key code whose first argument is not 1. A later release or a
		/// matching key while still armed dispatches SelectCommand.
		/// </summary>
		public bool Armed;

		private IDataCallback listener;

		/// <summary>
		/// Left shift for position easing: with 3, each frame covers half the remaining distance,
		/// so 100 pixels away moves 50.
		/// </summary>
		public int ScrollShift;

		public int ThumbHeight;

		public int ThumbY;

		private int moveRemainderY;

		private int moveStepY;

		private int moveRemainderX;

		private int moveStepX;

		private long flingInterval;

		/// <summary>
		/// Start of the current fling measurement window; a drag that continues more than 500 ms
		/// restarts it.
		/// </summary>
		private long dragStartTime;

		private long dragStartY;

		private long dragStartX;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureInitialized()
		{
		}

		public virtual void PaintBackground()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void PaintOverlay()
		{
			// Draws the scroll thumb after the content, in unclipped widget coordinates.
			Theme.DrawScrollThumb(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool HandlePointerDragged(int i1, int i2)
		{
			bool result;
			if (this.IsScrollable())
			{
				long num;
				// Long drags keep only their latest stretch for the fling speed.
				if ((num = java.lang.System.currentTimeMillis()) - this.dragStartTime > 500L)
				{
					this.dragStartTime = num;
					this.dragStartY = (long)i2;
					this.dragStartX = (long)i1;
				}
				// The first drag event only records the point and registers this widget as the
				// screen's CapturedWidget.
				if (!this.Pressed)
				{
					this.lastPointerY = i2;
					this.lastPointerX = i1;
					this.Pressed = true;
					((GameScreen)vn.me.core.BaseCanvas.GetScreen()).CapturedWidget = this;
					result = true;
				}
				else
				{
					if (this.IsVerticallyScrollable())
					{
						// Dragging up scrolls content down: last y 200 and new y 180 add 20 to
						// OffsetY. The target is set equal so Animate does not pull the offset
						// back.
						int num2 = this.OffsetY + (this.lastPointerY - i2);
						this.OffsetY = (this.ScrollTargetY = num2);
						this.UpdateScrollThumb();
					}
					if (this.IsHorizontallyScrollable())
					{
						int num2 = this.OffsetX + (this.lastPointerX - i1);
						this.OffsetX = (this.scrollTargetX = num2);
					}
					this.lastPointerY = i2;
					this.lastPointerX = i1;
					result = true;
				}
			}
			else if (this.Parent != null)
			{
				// A widget that cannot scroll disarms, so no tap fires, and hands the drag to its
				// parent.
				this.Armed = false;
				this.Parent.HandlePointerDragged(i1, i2);
				result = false;
			}
			else
			{
				result = false;
			}
			return result;
		}

		public virtual void PaintContent()
		{
		}

		private void UpdateScrollThumb()
		{
			// Skipped when content height is zero, which would divide by zero. Height 100, no
			// padding, content 400 and OffsetY 100 give a thumb at 25 with length 25.
			if (this.Metrics.Y != 0)
			{
				int trackHeight = this.Height - (this.Padding << 1);
				this.ThumbY = this.OffsetY * trackHeight / this.Metrics.Y + this.Padding;
				this.ThumbHeight = trackHeight * trackHeight / this.Metrics.Y;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetAbsoluteX()
		{
			// Adds the parent's value recursively, so every ancestor's position, insets and scroll
			// offset shift the result. A parent at 10 with margin 2 puts a child at 5 at screen x
			// 17.
			int num = this.X2 - this.OffsetX + this.Padding + this.Margin;
			if (this.Parent != null)
			{
				num += this.Parent.GetAbsoluteX();
			}
			return num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetAbsoluteY()
		{
			int num = this.Y2 - this.OffsetY + this.Padding + this.Margin;
			if (this.Parent != null)
			{
				num += this.Parent.GetAbsoluteY();
			}
			return num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsScrollable()
		{
			return this.IsHorizontallyScrollable() || this.IsVerticallyScrollable();
		}

		public virtual bool IsHorizontallyScrollable()
		{
			return this.HorizontallyScrollable;
		}

		public virtual bool IsVerticallyScrollable()
		{
			return this.VerticallyScrollable;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Focus()
		{
			((GameScreen)vn.me.core.BaseCanvas.GetScreen()).SetFocus(this);
		}

		public void SetFocused(bool focused)
		{
			this.Focused = focused;
		}

		// The soft keys' and fire's commands of a focused widget: its own, else those of the nearest container holding it that has one.
		public MenuCommand GetLeftCommand()
		{
			// Left, select and right all follow the same parent chain.
			return this.LeftCommand != null || this.Parent == null ? this.LeftCommand : this.Parent.GetLeftCommand();
		}

		public MenuCommand GetSelectCommand()
		{
			return this.SelectCommand != null || this.Parent == null ? this.SelectCommand : this.Parent.GetSelectCommand();
		}

		public MenuCommand GetRightCommand()
		{
			return this.RightCommand != null || this.Parent == null ? this.RightCommand : this.Parent.GetRightCommand();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Widget()
		{
			this.Focused = false;
			this.Pressed = false;
			this.Visible = true;
			this.Padding = 0;
			this.Margin = 0;
			this.Focusable = true;
			// The 4-argument constructor below sets the same defaults.
			this.ScrollShift = 3;
			this.flingInterval = 500L;
			this.dragStartTime = 0L;
			this.dragStartY = 0L;
			this.dragStartX = 0L;
			this.Metrics = new Point();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Widget(int i1, int i2, int i3, int i4)
		{
			this.Focused = false;
			this.Pressed = false;
			this.Visible = true;
			this.Padding = 0;
			this.Margin = 0;
			this.Focusable = true;
			this.ScrollShift = 3;
			this.flingInterval = 500L;
			this.dragStartTime = 0L;
			this.dragStartY = 0L;
			this.dragStartX = 0L;
			this.X2 = i1;
			this.Y2 = i2;
			this.Width = i3;
			this.Height = i4;
			// Targets start equal to the position so Animate does not move a new widget.
			this.TargetX = i1;
			this.TargetY = i2;
			this.Metrics = new Point(i3, i4);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Paint()
		{
			int clipWidth = vn.me.core.BaseCanvas.Graphics.getClipWidth();
			int clipHeight = vn.me.core.BaseCanvas.Graphics.getClipHeight();
			int clipX = vn.me.core.BaseCanvas.Graphics.getClipX();
			int clipY = vn.me.core.BaseCanvas.Graphics.getClipY();
			// Nothing is drawn when the bounds miss the clip; touching edges count as overlap. A
			// widget with no positive size is always drawn and is not clipped to its bounds.
			if (this.Width <= 0 || this.Height <= 0 || (clipX + clipWidth >= this.X2 && clipX <= this.X2 + this.Width && clipY + clipHeight >= this.Y2 && clipY <= this.Y2 + this.Height))
			{
				vn.me.core.BaseCanvas.Graphics.translate(this.X2, this.Y2);
				if (this.Width > 0 && this.Height > 0)
				{
					vn.me.core.BaseCanvas.Graphics.clipRect(0, 0, this.Width, this.Height);
				}
				this.PaintBackground();
				// The clip after background painting is saved so the overlay can draw over the
				// insets after content painting narrows it.
				int clipWidth2 = vn.me.core.BaseCanvas.Graphics.getClipWidth();
				int clipHeight2 = vn.me.core.BaseCanvas.Graphics.getClipHeight();
				int clipX2 = vn.me.core.BaseCanvas.Graphics.getClipX();
				int clipY2 = vn.me.core.BaseCanvas.Graphics.getClipY();
				int num = this.Margin + this.Padding;
				// Content is drawn in a box inset by margin plus padding on each side, with its
				// origin at that inset.
				vn.me.core.BaseCanvas.Graphics.clipRect(num, num, this.Width - (num << 1), this.Height - (num << 1));
				vn.me.core.BaseCanvas.Graphics.translate(num, num);
				this.PaintContent();
				vn.me.core.BaseCanvas.Graphics.translate(-num, -num);
				vn.me.core.BaseCanvas.Graphics.setClip(clipX2, clipY2, clipWidth2, clipHeight2);
				this.PaintOverlay();
				vn.me.core.BaseCanvas.Graphics.translate(-this.X2, -this.Y2);
				vn.me.core.BaseCanvas.Graphics.setClip(clipX, clipY, clipWidth, clipHeight);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Animate()
		{
			if (this.TargetY != this.Y2)
			{
				// Each frame adds the shifted difference to the remainder, moves by its whole part
				// (>> 4), and keeps the fraction (& 15).
				this.moveStepY = this.TargetY - this.Y2 << this.ScrollShift;
				this.moveRemainderY += this.moveStepY;
				this.Y2 += this.moveRemainderY >> 4;
				this.moveRemainderY &= 15;
			}
			if (this.TargetX != this.X2)
			{
				this.moveStepX = this.TargetX - this.X2 << this.ScrollShift;
				this.moveRemainderX += this.moveStepX;
				this.X2 += this.moveRemainderX >> 4;
				this.moveRemainderX &= 15;
			}
			if (this.IsScrollable())
			{
				if (this.OffsetY != this.ScrollTargetY)
				{
					// Scrolling eases by a quarter of the gap each frame: 100 pixels away moves
					// 25. At 3 pixels away, the first frame moves 0 and keeps 12 as remainder, and
					// the next frame moves 1.
					this.scrollStepY = this.ScrollTargetY - this.OffsetY << 2;
					this.scrollRemainderY += this.scrollStepY;
					this.OffsetY += this.scrollRemainderY >> 4;
					this.scrollRemainderY &= 15;
					this.UpdateScrollThumb();
				}
				if (this.OffsetX != this.scrollTargetX)
				{
					this.scrollStepX = this.scrollTargetX - this.OffsetX << 2;
					this.scrollRemainderX += this.scrollStepX;
					this.OffsetX += this.scrollRemainderX >> 4;
					this.scrollRemainderX &= 15;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool HandleKey(int i1, int i2)
		{
			bool result;
			// Codes -5, -6 and -7 with a first argument of 1 dispatch the select, left and right
			// commands, passing the command and this widget. They return false when that command
			// is missing.
			if (i2 == -5)
			{
				if (i1 == 1)
				{
					this.Armed = false;
					if (this.SelectCommand != null)
					{
						this.SelectCommand.Dispatch(new object[] { this.SelectCommand, this });
						result = true;
					}
					else
					{
						result = false;
					}
				}
				else
				{
					this.Armed = true;
					result = false;
				}
			}
			else if (i1 == 1 && i2 == -6)
			{
				if (this.LeftCommand != null)
				{
					this.LeftCommand.Dispatch(new object[] { this.LeftCommand, this });
					result = true;
				}
				else
				{
					result = false;
				}
			}
			else if (i1 == 1 && i2 == -7)
			{
				if (this.RightCommand != null)
				{
					this.RightCommand.Dispatch(new object[] { this.RightCommand, this });
					result = true;
				}
				else
				{
					result = false;
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool HandlePointerPressed(int i1, int i2)
		{
			// Opens a new fling window at the press point.
			this.dragStartTime = java.lang.System.currentTimeMillis();
			this.dragStartY = (long)i2;
			this.dragStartX = (long)i1;
			Widget widget = this;
			for (; ; )
			{
				// Clears Pressed on this widget and every ancestor, so the next drag event on any
				// of them starts fresh.
				widget.Pressed = false;
				if (widget.Parent == null)
				{
					break;
				}
				widget = widget.Parent;
			}
			this.Armed = true;
			if (this.Focusable)
			{
				this.Focus();
				return true;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool HandlePointerReleased(int i1, int i2)
		{
			bool result;
			if (this.Pressed)
			{
				this.Armed = false;
				this.Pressed = false;
				// Horizontal handling applies only when the widget can scroll sideways and either
				// cannot scroll vertically or the x distance from Application.q exceeds the y
				// distance from Application.r.
				bool horizontal = this.IsHorizontallyScrollable() && (!this.IsVerticallyScrollable() || java.lang.Math.abs(vn.me.core.BaseCanvas.Application.q - i1) > java.lang.Math.abs(vn.me.core.BaseCanvas.Application.r - i2));
				if (!horizontal)
				{
					// Turns the drag since dragStartY and its duration into a fling distance with
					// fixed-point arithmetic. A drag that took no milliseconds uses a fixed
					// magnitude of 250.
					int distance = (int)(i2 - this.dragStartY);
					long elapsed;
					if ((elapsed = java.lang.System.currentTimeMillis() - this.dragStartTime + 1L) != 1L)
					{
						int deceleration = (int)((long)(distance << 11) / (elapsed * elapsed));
						long duration = (int)(deceleration * elapsed) / ((deceleration << 1) + 1);
						distance = (int)(distance * duration - (deceleration * duration * duration >> 1) >> 8);
					}
					else
					{
						distance = (int)((i2 - this.dragStartY + 1L) * 250L / java.lang.Math.abs(i2 - this.dragStartY + 1L));
					}
					// A pull above the top snaps back to 0 with no fling.
					if (this.OffsetY < 0)
					{
						this.ScrollTargetY = 0;
						return true;
					}
					// The result is clamped to the range 0 to content height minus the inner view
					// height.
					int viewHeight = this.Height - (this.Margin + this.Padding << 1);
					if (this.OffsetY > this.Metrics.Y - viewHeight)
					{
						this.ScrollTargetY = this.Metrics.Y - viewHeight;
					}
					else
					{
						this.ScrollTargetY -= distance;
					}
					if (this.ScrollTargetY > this.Metrics.Y - viewHeight)
					{
						this.ScrollTargetY = this.Metrics.Y - viewHeight;
					}
					else if (this.ScrollTargetY < 0)
					{
						this.ScrollTargetY = 0;
					}
					result = true;
				}
				else if (this.OffsetX < 0)
				{
					this.scrollTargetX = 0;
					result = true;
				}
				else
				{
					int viewWidth = this.Width - 2 * this.Margin;
					if (this.OffsetX > this.Metrics.X - viewWidth)
					{
						this.scrollTargetX = this.Metrics.X - viewWidth;
						if (this.scrollTargetX < 0)
						{
							this.scrollTargetX = 0;
						}
						result = true;
					}
					else
					{
						result = false;
					}
				}
			}
			else
			{
				// A release without a drag counts as a tap and fires SelectCommand if the widget
				// is still armed.
				if (this.Armed)
				{
					this.Armed = false;
					if (this.SelectCommand != null)
					{
						this.SelectCommand.Dispatch(new object[] { this.SelectCommand, this });
						return true;
					}
				}
				this.Armed = false;
				result = false;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void NotifyListener()
		{
			// Sends an array holding null and this widget.
			if (this.listener != null)
			{
				this.listener.Receive(new object[]
				{
					null,
					this
				});
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ContainsPoint(int i1, int i2)
		{
			// Adding this widget's own offset back cancels its own scroll, leaving only the
			// ancestors' scroll and the insets.
			int num = this.GetAbsoluteX() + this.OffsetX;
			int num2 = this.GetAbsoluteY() + this.OffsetY;
			bool result;
			if (i1 >= num && i1 < num + this.Width && i2 >= num2 && i2 < num2 + this.Height)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		public virtual void OnEntered()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ScrollIntoView(int i1, int i2, int i3, int i4)
		{
			// Moves the scroll targets as little as possible to show the rectangle at i1, i2 of
			// size i3 by i4. With a 100-pixel view and target 0, a rectangle at y 150 and height
			// 30 sets the target to 80. The end is clamped to the content, and then to 0.
			if (this.IsVerticallyScrollable())
			{
				int num = this.Height - (this.Margin + this.Padding << 1);
				if (i2 < this.ScrollTargetY)
				{
					this.ScrollTargetY = i2;
				}
				else if (i2 + i4 > this.ScrollTargetY + num)
				{
					this.ScrollTargetY = i2 + i4 - num;
					if (this.ScrollTargetY >= this.Metrics.Y - num)
					{
						this.ScrollTargetY = this.Metrics.Y - num;
					}
				}
				if (this.ScrollTargetY < 0)
				{
					this.ScrollTargetY = 0;
				}
			}
			if (this.IsHorizontallyScrollable())
			{
				int num = this.Width - (this.Margin + this.Padding << 1);
				if (i1 < this.scrollTargetX)
				{
					this.scrollTargetX = i1;
				}
				else if (i1 + i3 > this.scrollTargetX + num)
				{
					this.scrollTargetX = i1 + i3 - num;
					if (this.scrollTargetX > this.Metrics.X - num)
					{
						this.scrollTargetX = this.Metrics.X - num;
					}
				}
				if (this.scrollTargetX < 0)
				{
					this.scrollTargetX = 0;
				}
			}
		}

		public virtual void SetBounds(int i1, int i2, int i3, int i4)
		{
			// Targets follow the new position, so moves made through SetBounds take effect at once
			// instead of animating.
			this.Width = i3;
			this.Height = i4;
			this.X2 = i1;
			this.Y2 = i2;
			this.TargetX = i1;
			this.TargetY = i2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetScrollMetrics(int i1, int i2)
		{
			this.Metrics = new Point(i1, i2);
		}

		static Widget()
		{
			// MenuCommand is initialised before the shared EmptyCommand is built.
			MenuCommand.StaticInit();
			Widget.EmptyCommand = new MenuCommand(-1, "", null);
		}
	}
}
