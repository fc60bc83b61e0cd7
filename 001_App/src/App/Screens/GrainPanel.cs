/*
 * Paints one list row whose layout depends on the State byte, and runs a timed sequence for state
 * 2. State 5 shows two option images, a page label and an amount. States 0 to 4 share an icon
 * column, a subtitle and a caption, then add a description, a horizontal progress bar, a filling
 * vertical bar, a three-second countdown or a boxed number. Animate steps the sprite strip and, in
 * state 2, raises the entry's Order on each call. At 100 it moves to state 3, and three seconds
 * later the row removes itself and queues a tooltip.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
using App.Me.Screens;
using game.platform;
using vn.me.Callbacks;
using vn.me.core;
using vn.me.Ui;
using App.Widgets.Animation;
using App.Game.Views;
using App.Game.Sprites;
using App.Dispatch;
using App.Effects;

namespace App.Screens
{
	[IKVM.Attributes.SourceFile(null)]
	public sealed class GrainPanel : MessageItem
	{
		private int frameCount;

		private int frame;

		private long lastFrameTime;

		private SpriteStrip animation;

		private IImage badge;

		/// <summary>
		/// Shared by every panel: the icon column width, which is also the left edge given to
		/// titles.
		/// </summary>
		private static int iconColumnWidth;

		/// <summary>
		/// Picks the layout in PaintContent (values 0 to 5) and the timed behaviour in Animate
		/// (states 2 and 3).
		/// </summary>
		public byte State;

		private ScrollingLabel titleLabel;

		private static IImage backdrop;

		/// <summary>
		/// Time in milliseconds when state 3 began; both the countdown text and the removal are
		/// measured from it.
		/// </summary>
		private long countdownStart;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GrainPanel(IListItem aa, int i1, int i2)
			: base(aa, i1, i2)
		{
			// Every construction resets the shared column width to 43; after that, PaintContent
			// only ever widens it.
			iconColumnWidth = 43;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawCaption(IListItem aa, IImage ab, int ac)
		{
			string text = aa.GetTitle();
			if (text != null)
			{
				int num = BaseCanvas.Graphics.getClipX();
				int num2 = BaseCanvas.Graphics.getClipY();
				int num3 = BaseCanvas.Graphics.getClipWidth();
				int num4 = BaseCanvas.Graphics.getClipHeight();
				BaseCanvas.Graphics.clipRect(Theme.IconPadding + ((ab == null) ? 0 : ac), this.Height - WideBodyRenderer.GetHeight() - Margin - 10, Width - 20 - Theme.IconPadding - ac, this.Height);
				// A focused row draws its caption with the wide renderer only when an arrow sheet
				// exists; an unfocused row always uses the normal renderer.
				if (this.Focused && this.ArrowSheet != null)
				{
					WideBodyRenderer.Draw(BaseCanvas.Graphics, text, Theme.IconPadding + ac, this.Height - WideBodyRenderer.GetHeight() - Margin - 10, 20);
				}
				else if (!this.Focused)
				{
					BodyRenderer.Draw(BaseCanvas.Graphics, text, Theme.IconPadding + ac, this.Height - WideBodyRenderer.GetHeight() - Margin - 10, 20);
				}
				if (this.ArrowSheet != null)
				{
					BaseCanvas.Graphics.drawRegion(this.ArrowSheet, 0, 0, 20, 20, 0, Theme.IconPadding + ac + BodyRenderer.MeasureWidth(text) - 56, this.Height - WideBodyRenderer.GetHeight() - Margin - 3, 6);
					BaseCanvas.Graphics.drawRegion(this.ArrowSheet, 20, 0, 20, 20, 0, Theme.IconPadding + ac + BodyRenderer.MeasureWidth(text) - 24, this.Height - WideBodyRenderer.GetHeight() - Margin - 3, 6);
				}
				BaseCanvas.Graphics.setClip(num, num2, num3, num4);
			}
		}

		public void SetAnimation(SpriteStrip aa, int i)
		{
			animation = aa;
			frameCount = i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PaintBackground()
		{
			if (this.Focused)
			{
				BaseCanvas.Graphics.setColor(-13538619);
				BaseCanvas.Graphics.fillRect(0, 0, Width, this.Height);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void PaintOverlay()
		{
			BaseCanvas.Graphics.setColor(13684415);
			BaseCanvas.Graphics.drawLine(0, 0, Width, 0);
			BaseCanvas.Graphics.setColor(14934224);
			BaseCanvas.Graphics.drawLine(0, 1, Width, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void NotifyListener()
		{
			base.NotifyListener();
			ClearChildren();
			string text = content.GetTitle();
			if (text != null)
			{
				ScrollingLabel.InitializeStatics();
				titleLabel = new ScrollingLabel(text, WideBodyRenderer);
				int num = iconColumnWidth;
				if (State == 5)
				{
					int num2 = WideBodyRenderer.MeasureWidth(text);
					// State 5 centres the title: on a 240-pixel screen, 100-pixel text starts at x
					// = 70, and text at least as wide as the screen starts at 0.
					num = ((BaseCanvas.ScreenWidth <= num2) ? 0 : ((BaseCanvas.ScreenWidth - num2) >> 1));
				}
				titleLabel.SetBounds(num, this.Height - WideBodyRenderer.GetHeight() - Margin - 8, Width - (Theme.IconPadding << 1) - iconColumnWidth, WideBodyRenderer.GetHeight() + (Theme.IconPadding << 1));
				AddChild(titleLabel);
				titleLabel.UpdateTextLength();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnEntered()
		{
			base.OnEntered();
			// Drops the label built in NotifyListener; PaintContent checks for null before using
			// it.
			RemoveChild(titleLabel);
			titleLabel = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PaintContent()
		{
			if (State == 5)
			{
				// State 5 treats the content as an OptionSelector whose Options array holds the
				// top-left option at index 0 and the bottom-right option at index 1.
				OptionSelector selector = (OptionSelector)(object)content;

				var leftImage = ((selector.Options == null || selector.Options[0] == null) ? null : selector.Options[0].GetImage(false));
				var rightImage = ((selector.Options == null || selector.Options[1] == null) ? null : selector.Options[1].GetImage(true));
				var str = $"{selector.GetSelectionText()} thóc";

				if (leftImage != null)
				{
					BaseCanvas.Graphics.drawImage(leftImage, Theme.IconPadding, Theme.IconPadding, 0);
					if (selector.IsOptionReady(true))
					{
						BaseCanvas.Graphics.drawImage(Actor.MarkIcons[0], Theme.IconPadding + leftImage.getWidth(), Theme.IconPadding, 0);
					}
				}
				if (rightImage != null)
				{
					BaseCanvas.Graphics.drawImage(rightImage, Width - Theme.IconPadding - rightImage.getWidth(), this.Height - Theme.IconPadding - rightImage.getHeight(), 0);
					if (selector.IsOptionReady(false))
					{
						BaseCanvas.Graphics.drawImage(Actor.MarkIcons[0], Width - Theme.IconPadding - rightImage.getWidth() - Actor.MarkIcons[0].getWidth(), this.Height - Theme.IconPadding - rightImage.getHeight(), 0);
					}
				}
				var font = Assets.MetricsProvider;
				if (this.Focused)
				{
					font = Assets.FocusedFont;
				}
				var overflow = 0;
				// The amount box is never narrower than 80 pixels.
				var textWidth = ((font.MeasureWidth(str) <= 80) ? 80 : font.MeasureWidth(str));

				if (leftImage != null)
				{
					// Overflow is set only when a left image exists and that image plus the amount
					// box would be wider than the screen minus both paddings; it then adds
					// highlight boxes behind the page label and the amount.
					overflow = (leftImage.getWidth() + textWidth > BaseCanvas.ScreenWidth - (Theme.IconPadding << 1) ? 1 : 0);
				}

				var num2 = (this.Height >> 1) - 2 - font.GetHeight() - (Theme.IconPadding << 1);
				// The page label is one-based, so Offset 0 shows P.1; the combined icon-plus-text
				// width is centred on the screen.
				var str2 = $"P.{selector.Offset + 1}";
				var pageX = font.MeasureWidth(str2) + Actor.PageIcon.getWidth();

				pageX = BaseCanvas.CenterX - (pageX >> 1);
				if (overflow != 0)
				{
					BorderPainter.DrawHighlightBox(pageX - 3, num2 - 2, pageX + Actor.PageIcon.getWidth() + 3,
						Actor.PageIcon.getHeight());
				}
				BaseCanvas.Graphics.drawImage(Actor.PageIcon, pageX - 2, num2 - 2, 0);
				font.Draw(BaseCanvas.Graphics, str2, pageX + Actor.PageIcon.getWidth(), num2, 0);
				num2 += font.GetHeight() + 4;
				if (overflow != 0)
				{
					BorderPainter.DrawHighlightBox(BaseCanvas.CenterX - (textWidth >> 1), num2, textWidth + 2,
						font.GetHeight() + 2);
				}
				font.Draw(BaseCanvas.Graphics, str, BaseCanvas.CenterX, num2, 17);
				string str3;
				if ((str3 = ((selector.Options != null && selector.Options[0] != null) ? selector.Options[0].Name : null)) != null)
				{
					font.Draw(BaseCanvas.Graphics, str3, Theme.IconPadding, this.Height - font.GetHeight() - Theme.IconPadding, 0);
				}
				if ((str3 = ((selector.Options != null && selector.Options[1] != null) ? selector.Options[1].Name : null)) != null)
				{
					font.Draw(BaseCanvas.Graphics, str3, BaseCanvas.ScreenWidth - Theme.IconPadding, Theme.IconPadding, 24);
				}
				return;
			}

			IListItem item = content;
			IImage image = item.GetImage();
			int num = Margin;
			// The column is the widest image any panel has painted, and at least 43. An image 50
			// wide raises it to 50 for this row and every later row; narrower or missing images
			// use the current width.
			int num3 = (image == null) ? 0 : image.getWidth();
			if (num3 > iconColumnWidth)
			{
				iconColumnWidth = num3;
			}
			else
			{
				num3 = iconColumnWidth;
			}
			if (titleLabel != null)
			{
				titleLabel.TargetX = iconColumnWidth;
			}
			// Base content is clipped to the area right of the icon column and below one
			// focused-font line, and the caller's clip is restored afterwards.
			if (this.Focused || Armed)
			{
				int clipX = BaseCanvas.Graphics.getClipX();
				int clipY = BaseCanvas.Graphics.getClipY();
				int clipW = BaseCanvas.Graphics.getClipWidth();
				int clipH = BaseCanvas.Graphics.getClipHeight();
				int extra = Assets.FocusedFont.GetHeight();
				BaseCanvas.Graphics.clipRect(num3, extra, Width - num3, this.Height - extra);
				base.PaintContent();
				BaseCanvas.Graphics.setClip(clipX, clipY, clipW, clipH);
			}
			// Sprite frames are drawn only after SetAnimation has given a positive frame count.
			if (frameCount > 0)
			{
				animation.Draw(frame, 0, 0, BaseCanvas.Graphics);
			}
			if (image != null)
			{
				BaseCanvas.Graphics.drawImage(image, num3 >> 1, this.Height >> 1, 3);
				if (badge != null)
				{
					BaseCanvas.Graphics.drawImage(badge, Theme.IconPadding >> 1, Theme.IconPadding >> 1, 0);
				}
			}
			if (this.Focused)
			{
				int clipX2 = BaseCanvas.Graphics.getClipX();
				int clipY2 = BaseCanvas.Graphics.getClipY();
				int clipWidth = BaseCanvas.Graphics.getClipWidth();
				int clipHeight = BaseCanvas.Graphics.getClipHeight();
				BaseCanvas.Graphics.clipRect(Theme.IconPadding + num3, 0, Width - num3, this.Height);
				WideTitleRenderer.Draw(BaseCanvas.Graphics, item.GetSubtitle(), Theme.IconPadding + num3, num, 20);
				BaseCanvas.Graphics.setClip(clipX2, clipY2, clipWidth, clipHeight);
				WideTitleRenderer.GetHeight();
			}
			else
			{
				TitleRenderer.Draw(BaseCanvas.Graphics, item.GetSubtitle(), Theme.IconPadding + num3, num, 20);
				TitleRenderer.GetHeight();
			}
			switch (State)
			{
			case 0:
				DrawCaption(item, image, num3);
				string b;
				if ((b = item.GetDescription()) != null)
				{
					FooterRenderer.Draw(BaseCanvas.Graphics, b, X2 + Width - Theme.IconPadding, 1, 24);
				}
				break;
			case 1:
				MenuItem menuItem;
				// Kind is the divisor of the fill, so the bar is drawn only when Kind is positive.
				if ((menuItem = (MenuItem)(object)content).Kind > 0)
				{
					int num5 = Theme.IconPadding + num3;
					int num6 = (this.Height >> 1) + Theme.IconPadding;
					BaseCanvas.Graphics.setColor(14803425);
					BorderPainter.DrawInsetBox(num5, num6, 64, 6, BaseCanvas.Graphics);
					if (menuItem.Value > 0)
					{
						BaseCanvas.Graphics.setColor(16744192);
						// The fill scales Value against Kind over the border width: with Width 240
						// and padding 4 that width is 184, so Value 3 of Kind 4 fills 138 pixels.
						int num10 = menuItem.Value * (Width - (Theme.IconPadding << 2) - 40) / menuItem.Kind;
						BorderPainter.DrawInsetBox(num5, num6, num10, 6, BaseCanvas.Graphics);
					}
					BaseCanvas.Graphics.setColor(12829635);
					BorderPainter.DrawFrameBorder(num5, num6, Width - 40 - (Theme.IconPadding << 2), 6, BaseCanvas.Graphics);
				}
				break;
			case 2:
			{
				DrawCaption(item, image, num3);
				// The backdrop is static. It is built at the first state-2 paint from that panel's
				// column width and height, then reused by every panel.
				if (backdrop == null)
				{
					int[] array = new int[(num3 - 1) * (this.Height - 1)];
					int[] array2 = new int[3 * Assets.Images.PanelTexture.getWidth()];
					int width = Assets.Images.PanelTexture.getWidth();
					// Index 2.5 times the texture width falls in the third row that getRGB reads,
					// at its middle column: a width of 20 gives index 50, which is row 2, column
					// 10. Every backdrop pixel copies that one colour.
					int num11 = (width << 1) + (width >> 1);
					Assets.Images.PanelTexture.getRGB(array2, 0, Assets.Images.PanelTexture.getWidth(), 0, 0, Assets.Images.PanelTexture.getWidth(), 3);
					int index = 0;
					while (index < array.Length)
					{
						array[index] = array2[num11];
						index++;
					}
					backdrop = DriverManager.imageFactory.createRGBImage(array, num3 - 1, this.Height - 1, true);
				}
				BaseCanvas.Graphics.drawImage(backdrop, 0, 2, 0);
				ListEntry entry = (ListEntry)(object)item;
				BaseCanvas.Graphics.setColor(14803425);
				int barX;
				BorderPainter.DrawInsetBox(barX = num3 - 4 - Theme.IconPadding, Theme.IconPadding, 4, this.Height - (Theme.IconPadding << 1), BaseCanvas.Graphics);
				if (entry.Order > 0)
				{
					int num13 = -1;
					// (FrameCount >> 1) % 8 is 5, 6 or 7 on three of every eight steps, which
					// makes the bar's top flicker by one pixel.
					if ((BaseCanvas.FrameCount >> 1) % 8 > 4)
					{
						num13 = -2;
					}
					BaseCanvas.Graphics.setColor(16744192);
					// The bar height is Order percent of the row height minus both paddings, plus
					// the flicker: height 48, padding 4 and Order 50 give 20 - 1 = 19. While the
					// bar is more than one padding short of full, the upper half of it is filled
					// solid as well.
					int num17 = entry.Order * (this.Height - (Theme.IconPadding << 1)) / 100 + num13;
					BorderPainter.DrawInsetBox(barX, this.Height - Theme.IconPadding - num17, 4, num17, BaseCanvas.Graphics);
					if (num17 < this.Height - (Theme.IconPadding << 1) - Theme.IconPadding)
					{
						BaseCanvas.Graphics.fillRect(barX, this.Height - Theme.IconPadding - num17, 4, num17 >> 1);
					}
				}
				BaseCanvas.Graphics.setColor(12829635);
				BorderPainter.DrawFrameBorder(barX, Theme.IconPadding, 4, this.Height - (Theme.IconPadding << 1), BaseCanvas.Graphics);
				break;
			}
			case 3:
				DrawCaption(item, image, num3);
				Fonts.FontStyle.Draw(BaseCanvas.Graphics, (BaseCanvas.FrameCount >> 1) % 6, num3 >> 1, this.Height >> 1, 3);
				// Shows 3 minus the whole seconds elapsed since countdownStart, so 1.5 s shows 2.
				// Subtraction binds before the shift, so the text is placed at half of the height
				// left over.
				Assets.TextPainter.Draw(BaseCanvas.Graphics, "" + (3L - (java.lang.System.currentTimeMillis() - countdownStart) / 1000L), num3 >> 1, this.Height - Assets.TextPainter.GetHeight() >> 1, 17);
				break;
			case 4:
			{
				DrawCaption(item, image, num3);
				ListEntry counted = (ListEntry)(object)content;
				string t = "" + counted.Value;
				// num is reused here as the box width: the value's text width plus two paddings,
				// set two paddings in from the right edge.
				num = Assets.TextPainter.MeasureWidth(t) + (Theme.IconPadding << 1);
				BaseCanvas.Graphics.setColor(-13538619);
				BorderPainter.DrawInsetBox(Width - num - (Theme.IconPadding << 1), Theme.IconPadding, num, Assets.TextPainter.GetHeight(), BaseCanvas.Graphics);
				BaseCanvas.Graphics.setColor(16777215);
				BorderPainter.DrawFrameBorder(Width - num - (Theme.IconPadding << 1) + 1, Theme.IconPadding + 1, num - 2, Assets.TextPainter.GetHeight() - 2, BaseCanvas.Graphics);
				BaseCanvas.Graphics.setColor(12829635);
				BorderPainter.DrawFrameBorder(Width - num - (Theme.IconPadding << 1), Theme.IconPadding, num, Assets.TextPainter.GetHeight(), BaseCanvas.Graphics);
				Assets.TextPainter.Draw(BaseCanvas.Graphics, t, Width - Theme.IconPadding - num, Theme.IconPadding, 0);
				break;
			}
			}
			IImage thumbnail;
			if ((thumbnail = item.GetThumbnail()) != null)
			{
				BaseCanvas.Graphics.drawImage(thumbnail, X2 + Width - Theme.IconPadding, this.Height - Theme.IconPadding, 40);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Animate()
		{
			base.Animate();
			long num = java.lang.System.currentTimeMillis();
			// Frames advance at most once per 100 ms and wrap to 0 when they reach frameCount.
			if (frameCount > 0 && num - lastFrameTime > 100L)
			{
				lastFrameTime = num;
				frame++;
				if (frame >= frameCount)
				{
					frame = 0;
				}
			}
			switch (State)
			{
			case 2:
			{
				ListEntry entry;
				// When Order reaches 100 the row switches to the countdown state and records its
				// start time; Order is still incremented on this call.
				if ((entry = (ListEntry)(object)content).Order >= 100)
				{
					State = 3;
					countdownStart = num;
					entry.Caption = null;
				}
				entry.Order++;
				break;
			}
			case 3:
				// After 3 seconds the row removes itself from its parent, sets the parent's layout
				// mode to 1, and adds a stopped tooltip at screen centre to the game screen's
				// animations.
				if (num - countdownStart > 3000L)
				{
					Container parent;
					(parent = (Container)(object)this.Parent).RemoveChild(this);
					parent.SetLayoutMode(1);
					Tooltip tooltip;
					(tooltip = new Tooltip(BaseCanvas.CenterX, BaseCanvas.CenterY, "+1 " + ((ListEntry)(object)content).Caption, null, null)).Stop();
					GameScreen.Animations.addElement(tooltip);
				}
				break;
			}
		}

		[IKVM.Attributes.HideFromJava]
		static GrainPanel()
		{
			MessageItem.EnsureLoaded();
		}
	}
}
