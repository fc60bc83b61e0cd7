/*
 * Implements a one-line label widget with an optional sprite image that scrolls text too wide for
 * its box. UpdateTextLength measures the overflow and arms a one-second start delay. Animate then
 * starts scrolling and moves the text 2 pixels per frame, but only while the widget sits at its
 * target position. Once the text has fully passed, a reset is scheduled: it rewinds the offset, or
 * for BackgroundStyle 1 slides the label above the screen, where GameScreen.StatusLabel is
 * cleared. The delay fields use -1 to mean disarmed.
 */
using System.Runtime.CompilerServices;
using game.platform;
using IKVM.Attributes;
using App.Widgets.Animation;
using vn.me.Geometry;
using vn.me.Ui;
using vn.me.Input;
using vn.me.core;

namespace App.Me.Screens
{
	public class ScrollingLabel : Widget
	{
		public string Text;

		public SpriteStrip Image;

		public int ImageFrame;

		public byte ImageMode;

		public bool Animated;

		public int Anchor;

		public int LayoutMode;

		private int imageGap;

		/// <summary>
		/// Horizontal shift of the text, zero or negative while scrolling.
		/// </summary>
		private int scrollOffset;

		/// <summary>
		/// Pixels by which the text exceeds its space; scrolling ends once scrollOffset passes its
		/// negation.
		/// </summary>
		private int overflowWidth;

		private bool scrolling;

		private bool autoScroll;

		public RichText NormalFont;

		public RichText SelectedFont;

		private bool highlighted;

		public byte BackgroundStyle;

		private IGameScreen owner;

		private long scrollStartTime;

		private long scrollDelay;

		private long resetStartTime;

		private long resetDelay;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScrollingLabel(string str, RichText aa)
			: this(str, aa, aa)
		{
		}

		/// <summary>
		/// Picks TextRenderer unless Theme.StyleVariant is 0, then TextRenderer2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScrollingLabel(string str)
			: this(str, (Theme.StyleVariant != 0) ? Fonts.TextRenderer : Fonts.TextRenderer2)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetText(string str)
		{
			Text = str;
			UpdateSize();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateTextLength()
		{
			// With BackgroundStyle 0, overflow is text width minus content width, minus the image
			// and gap unless Anchor is 1. For example, text 120 wide in a Width of 100 with Margin
			// 4 and no image gives 120 - 92 = 28. Any other style uses the full text width, so the
			// text scrolls completely out.
			int num = SelectedFont.MeasureWidth(Text);
			if (BackgroundStyle == 0)
			{
				overflowWidth = num - (Width - (Margin << 1) - ((Image == null || Anchor == 1) ? 0 : imageGap + Image.FrameWidth));
			}
			else
			{
				overflowWidth = num;
			}
			// Scrolling is only armed when there is overflow and the widget has a width. Otherwise
			// the start delay stays as it was.
			if (overflowWidth > 0 && Width > 0)
			{
				scrollStartTime = java.lang.System.currentTimeMillis();
				scrollDelay = 1000L;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetImage(IImage ii)
		{
			if (ii != null)
			{
				SetImageAndSize(ii, new Point(ii.getWidth(), ii.getHeight()), false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ScrollingLabel(string aa, RichText ab, RichText ac)
		{
			ImageFrame = 0;
			ImageMode = 0;
			Animated = false;
			Anchor = 20;
			LayoutMode = 8;
			imageGap = 2;
			scrollOffset = 0;
			overflowWidth = 0;
			scrolling = false;
			autoScroll = true;
			NormalFont = Fonts.TextRenderer;
			SelectedFont = Fonts.TextRenderer;
			highlighted = false;
			BackgroundStyle = 0;
			scrollDelay = -1L;
			resetDelay = -1L;
			NormalFont = ab;
			// A null selected font falls back to the normal one, so both are always usable for
			// measuring.
			SelectedFont = ((ac == null) ? ab : ac);
			Margin = Theme.IconPadding;
			SetText(aa);
			Focusable = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ScheduleReset(int aa)
		{
			scrolling = false;
			resetStartTime = java.lang.System.currentTimeMillis();
			resetDelay = aa;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetImageAndSize(IImage ii, Point aa, bool b)
		{
			// Replaces Metrics with the image size given, without calling UpdateSize.
			int num = (b ? 1 : 0);
			if (ii != null)
			{
				Image = new SpriteStrip(ii, aa.X, aa.Y, num != 0);
				ImageFrame = 0;
				Metrics = new Point(aa.X, aa.Y);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateSize()
		{
			// Uses the larger of the two fonts so the size does not change when focus swaps fonts.
			// For example, text 40 wide, image 16 wide, gap 2 and Margin 3 with Padding 0 give
			// Metrics.X 58 and Width 64.
			Metrics.Y = java.lang.Math.max(NormalFont.GetHeight(), SelectedFont.GetHeight());
			if (Text != null)
			{
				Metrics.X = java.lang.Math.max(NormalFont.MeasureWidth(Text), SelectedFont.MeasureWidth(Text));
			}
			if (Image != null)
			{
				Metrics.X += Image.FrameWidth + imageGap;
				Metrics.Y = java.lang.Math.max(Image.FrameHeight, Metrics.Y);
			}
			Height = Metrics.Y + 2 * (Margin + Padding);
			Width = Metrics.X + 2 * (Margin + Padding);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScrollingLabel()
		{
			ImageFrame = 0;
			ImageMode = 0;
			Animated = false;
			Anchor = 20;
			LayoutMode = 8;
			imageGap = 2;
			scrollOffset = 0;
			overflowWidth = 0;
			scrolling = false;
			autoScroll = true;
			NormalFont = Fonts.TextRenderer;
			SelectedFont = Fonts.TextRenderer;
			highlighted = false;
			BackgroundStyle = 0;
			scrollDelay = -1L;
			resetDelay = -1L;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetFonts(RichText aa, RichText ab)
		{
			NormalFont = aa;
			SelectedFont = ((ab == null) ? aa : ab);
			UpdateSize();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetImageOnly(IImage ii, Point aa)
		{
			if (ii != null)
			{
				SetImageAndSize(ii, aa, false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PaintContent()
		{
			// While owner is set, nothing is painted.
			if (owner != null)
			{
				return;
			}
			if (Image == null)
			{
				// With neither image nor text, only an empty string is drawn.
				if (Text == null || java.lang.String.instancehelper_length(Text) == 0)
				{
					(Focused ? SelectedFont : NormalFont).Draw(BaseCanvas.Graphics, "", (Anchor == 17) ? ((Width >> 1) - Margin) : scrollOffset, 0, Anchor);
					return;
				}
			}
			// The clip is saved because the image layouts below narrow it; it is restored at the
			// end.
			int clipX = BaseCanvas.Graphics.getClipX();
			int clipY = BaseCanvas.Graphics.getClipY();
			int clipWidth = BaseCanvas.Graphics.getClipWidth();
			int clipHeight = BaseCanvas.Graphics.getClipHeight();
			if (Image != null)
			{
				// Animated images in modes 2 and 4 shift down 2 pixels on every twelfth frame.
				int bounce = (Animated && (ImageMode == 2 || ImageMode == 4) && BaseCanvas.FrameCount % 12 == 0) ? 2 : 0;
				if (Text == null || java.lang.String.instancehelper_equals("", Text))
				{
					int y = (Height >> 1) - Margin - Padding + bounce;
					Image.Draw(BaseCanvas.Graphics, ImageFrame, (Width >> 1) - Margin - Padding, y, 3);
					return;
				}
				// Layout 32 centres the image horizontally above the space kept for one text line.
				if (LayoutMode == 32)
				{
					int fontHeight = java.lang.Math.max(NormalFont.GetHeight(), SelectedFont.GetHeight());
					int y2 = (Height - (Margin + Padding << 1) - fontHeight >> 1) + bounce;
					Image.Draw(BaseCanvas.Graphics, ImageFrame, (Width >> 1) - Margin - Padding, y2, 3);
				}
				else
				{
					int x = (LayoutMode != 4) ? 1 : (Width - (Margin + Padding << 1));
					Image.Draw(BaseCanvas.Graphics, ImageFrame, x, bounce, (LayoutMode != 8) ? 24 : 20);
					if (LayoutMode == 8)
					{
						// The text clip excludes the image so scrolled text cannot draw over it:
						// the image is on the left for layout 8 and on the right for layout 4.
						BaseCanvas.Graphics.clipRect(Image.FrameWidth, 0, Width - Image.FrameWidth - (Margin << 1) - imageGap, Height);
					}
					else if (LayoutMode == 4)
					{
						BaseCanvas.Graphics.clipRect(0, 0, Width - Image.FrameWidth - (Margin << 1) - imageGap, Height);
					}
				}
			}
			if (Anchor == 24)
			{
				if (Image == null)
				{
					(Focused ? SelectedFont : NormalFont).Draw(BaseCanvas.Graphics, Text, Width - (Margin << 1), (Height >> 1) - (Focusable ? (SelectedFont.GetHeight() >> 1) : (NormalFont.GetHeight() >> 1)) - Theme.IconPadding, Anchor);
				}
				else
				{
					(Focused ? SelectedFont : NormalFont).Draw(BaseCanvas.Graphics, Text, (LayoutMode != 8) ? (Width - (Margin << 1) - Image.FrameWidth + imageGap) : (Width - (Margin << 1)), (Height >> 1) - (Focusable ? (SelectedFont.GetHeight() >> 1) : (NormalFont.GetHeight() >> 1)) - Theme.IconPadding, Anchor);
				}
			}
			else
			{
				// Anchor 17 centres x. Layout 8 starts at scrollOffset past the image. Any other
				// layout places the text by its measured width left of centre.
				int num14 = (Anchor == 17) ? ((Width >> 1) - Margin - Padding) : ((LayoutMode == 8) ? (scrollOffset + ((Image != null) ? (Image.FrameWidth + imageGap) : 0)) : ((Width >> 1) - (Focused ? SelectedFont : NormalFont).MeasureWidth(Text) - Theme.IconPadding));
				int num15 = java.lang.Math.max(NormalFont.GetHeight(), SelectedFont.GetHeight());
				int num16 = (LayoutMode == 32) ? (Height - (Padding + Margin << 1) - num15) : ((Height >> 1) - ((Focused ? SelectedFont : NormalFont).GetHeight() >> 1) - Theme.IconPadding);
				(Focused ? SelectedFont : NormalFont).Draw(BaseCanvas.Graphics, Text, num14, num16, Anchor);
			}
			BaseCanvas.Graphics.setClip(clipX, clipY, clipWidth, clipHeight);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PaintBackground()
		{
			if (owner != null)
			{
				return;
			}
			if (BackgroundStyle == 1)
			{
				if (Theme.StyleVariant == 0)
				{
					BaseCanvas.Graphics.setColor(Theme.ErrorColor);
				}
				else
				{
					BaseCanvas.Graphics.setColor(802440);
				}
				BaseCanvas.Graphics.fillRect(0, 0, Width, Height);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Animate()
		{
			base.Animate();
			long num = java.lang.System.currentTimeMillis();
			// Scrolling starts once the start delay has elapsed; the delay is then disarmed.
			if (scrollDelay != -1 && num - scrollStartTime >= scrollDelay)
			{
				scrollDelay = -1L;
				scrolling = true;
			}
			if (resetDelay != -1 && num - resetStartTime >= resetDelay)
			{
				resetDelay = -1L;
				// Style 1 slides the whole label above the screen instead of rewinding the text.
				if (BackgroundStyle == 1)
				{
					TargetY = -Height;
				}
				else
				{
					scrollOffset = 0;
				}
			}
			// Advances only while the widget is at rest at its target position.
			if (scrolling && Y2 == TargetY && X2 == TargetX)
			{
				scrollOffset -= 2;
				// One second after the text has fully passed, the reset runs; for an overflow of
				// 28 that happens at offset -30.
				if (scrollOffset < -overflowWidth)
				{
					ScheduleReset(1000);
				}
			}
			if (Y2 <= -Height)
			{
				GameScreen.StatusLabel = null;
			}
			// Frames advance every third frame and wrap to 0, except in image modes 1 and 4.
			if (BaseCanvas.FrameCount % 3 == 0 && Image != null && Animated && ImageMode != 1 && ImageMode != 4)
			{
				ImageFrame++;
				if (ImageFrame >= Image.FrameCount)
				{
					ImageFrame = 0;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void NotifyListener()
		{
			base.NotifyListener();
			// Re-measures the overflow whenever listeners are notified, so scrolling re-arms.
			if (autoScroll)
			{
				UpdateTextLength();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnEntered()
		{
			base.OnEntered();
			// Entering the widget resets at once when it is scrolling.
			if (autoScroll && scrolling)
			{
				ScheduleReset(0);
			}
		}

		[HideFromJava]
		static ScrollingLabel()
		{
			Widget.EnsureInitialized();
		}
	}
}
