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

		private static int iconColumnWidth;

		public byte State;

		private ScrollingLabel titleLabel;

		private static IImage backdrop;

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
			iconColumnWidth = 43;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawCaption(IListItem aa, IImage ab, int ac)
		{
			string text = aa.GetTitle();
			if (text != null)
			{
				int num = BaseCanvas.o.getClipX();
				int num2 = BaseCanvas.o.getClipY();
				int num3 = BaseCanvas.o.getClipWidth();
				int num4 = BaseCanvas.o.getClipHeight();
				BaseCanvas.o.clipRect(Theme.IconPadding + ((ab == null) ? 0 : ac), this.Height - WideBodyRenderer.GetHeight() - Margin - 10, Width - 20 - Theme.IconPadding - ac, this.Height);
				if (this.Focused && this.ArrowSheet != null)
				{
					WideBodyRenderer.Draw(BaseCanvas.o, text, Theme.IconPadding + ac, this.Height - WideBodyRenderer.GetHeight() - Margin - 10, 20);
				}
				else if (!this.Focused)
				{
					BodyRenderer.Draw(BaseCanvas.o, text, Theme.IconPadding + ac, this.Height - WideBodyRenderer.GetHeight() - Margin - 10, 20);
				}
				if (this.ArrowSheet != null)
				{
					BaseCanvas.o.drawRegion(this.ArrowSheet, 0, 0, 20, 20, 0, Theme.IconPadding + ac + BodyRenderer.MeasureWidth(text) - 56, this.Height - WideBodyRenderer.GetHeight() - Margin - 3, 6);
					BaseCanvas.o.drawRegion(this.ArrowSheet, 20, 0, 20, 20, 0, Theme.IconPadding + ac + BodyRenderer.MeasureWidth(text) - 24, this.Height - WideBodyRenderer.GetHeight() - Margin - 3, 6);
				}
				BaseCanvas.o.setClip(num, num2, num3, num4);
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
				BaseCanvas.o.setColor(-13538619);
				BaseCanvas.o.fillRect(0, 0, Width, this.Height);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void PaintOverlay()
		{
			BaseCanvas.o.setColor(13684415);
			BaseCanvas.o.drawLine(0, 0, Width, 0);
			BaseCanvas.o.setColor(14934224);
			BaseCanvas.o.drawLine(0, 1, Width, 1);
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
					num = ((BaseCanvas.wc <= num2) ? 0 : ((BaseCanvas.wc - num2) >> 1));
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
			RemoveChild(titleLabel);
			titleLabel = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PaintContent()
		{
			if (State == 5)
			{
				OptionSelector selector = (OptionSelector)(object)content;

				var leftImage = ((selector.Options == null || selector.Options[0] == null) ? null : selector.Options[0].GetImage(false));
				var rightImage = ((selector.Options == null || selector.Options[1] == null) ? null : selector.Options[1].GetImage(true));
				var str = $"{selector.GetSelectionText()} thóc";

				if (leftImage != null)
				{
					BaseCanvas.o.drawImage(leftImage, Theme.IconPadding, Theme.IconPadding, 0);
					if (selector.IsOptionReady(true))
					{
						BaseCanvas.o.drawImage(Actor.MarkIcons[0], Theme.IconPadding + leftImage.getWidth(), Theme.IconPadding, 0);
					}
				}
				if (rightImage != null)
				{
					BaseCanvas.o.drawImage(rightImage, Width - Theme.IconPadding - rightImage.getWidth(), this.Height - Theme.IconPadding - rightImage.getHeight(), 0);
					if (selector.IsOptionReady(false))
					{
						BaseCanvas.o.drawImage(Actor.MarkIcons[0], Width - Theme.IconPadding - rightImage.getWidth() - Actor.MarkIcons[0].getWidth(), this.Height - Theme.IconPadding - rightImage.getHeight(), 0);
					}
				}
				var font = Assets.MetricsProvider;
				if (this.Focused)
				{
					font = Assets.FocusedFont;
				}
				var overflow = 0;
				var textWidth = ((font.MeasureWidth(str) <= 80) ? 80 : font.MeasureWidth(str));

				if (leftImage != null)
				{
					overflow = (leftImage.getWidth() + textWidth > BaseCanvas.wc - (Theme.IconPadding << 1) ? 1 : 0);
				}

				var num2 = (this.Height >> 1) - 2 - font.GetHeight() - (Theme.IconPadding << 1);
				var str2 = $"P.{selector.Offset + 1}";
				var pageX = font.MeasureWidth(str2) + Actor.PageIcon.getWidth();

				pageX = BaseCanvas.f - (pageX >> 1);
				if (overflow != 0)
				{
					BorderPainter.DrawHighlightBox(pageX - 3, num2 - 2, pageX + Actor.PageIcon.getWidth() + 3,
						Actor.PageIcon.getHeight());
				}
				BaseCanvas.o.drawImage(Actor.PageIcon, pageX - 2, num2 - 2, 0);
				font.Draw(BaseCanvas.o, str2, pageX + Actor.PageIcon.getWidth(), num2, 0);
				num2 += font.GetHeight() + 4;
				if (overflow != 0)
				{
					BorderPainter.DrawHighlightBox(BaseCanvas.f - (textWidth >> 1), num2, textWidth + 2,
						font.GetHeight() + 2);
				}
				font.Draw(BaseCanvas.o, str, BaseCanvas.f, num2, 17);
				string str3;
				if ((str3 = ((selector.Options != null && selector.Options[0] != null) ? selector.Options[0].Name : null)) != null)
				{
					font.Draw(BaseCanvas.o, str3, Theme.IconPadding, this.Height - font.GetHeight() - Theme.IconPadding, 0);
				}
				if ((str3 = ((selector.Options != null && selector.Options[1] != null) ? selector.Options[1].Name : null)) != null)
				{
					font.Draw(BaseCanvas.o, str3, BaseCanvas.wc - Theme.IconPadding, Theme.IconPadding, 24);
				}
				return;
			}

			IListItem item = content;
			IImage image = item.GetImage();
			int num = Margin;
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
			if (this.Focused || Armed)
			{
				int clipX = BaseCanvas.o.getClipX();
				int clipY = BaseCanvas.o.getClipY();
				int clipW = BaseCanvas.o.getClipWidth();
				int clipH = BaseCanvas.o.getClipHeight();
				int extra = Assets.FocusedFont.GetHeight();
				BaseCanvas.o.clipRect(num3, extra, Width - num3, this.Height - extra);
				base.PaintContent();
				BaseCanvas.o.setClip(clipX, clipY, clipW, clipH);
			}
			if (frameCount > 0)
			{
				animation.Draw(frame, 0, 0, BaseCanvas.o);
			}
			if (image != null)
			{
				BaseCanvas.o.drawImage(image, num3 >> 1, this.Height >> 1, 3);
				if (badge != null)
				{
					BaseCanvas.o.drawImage(badge, Theme.IconPadding >> 1, Theme.IconPadding >> 1, 0);
				}
			}
			if (this.Focused)
			{
				int clipX2 = BaseCanvas.o.getClipX();
				int clipY2 = BaseCanvas.o.getClipY();
				int clipWidth = BaseCanvas.o.getClipWidth();
				int clipHeight = BaseCanvas.o.getClipHeight();
				BaseCanvas.o.clipRect(Theme.IconPadding + num3, 0, Width - num3, this.Height);
				WideTitleRenderer.Draw(BaseCanvas.o, item.GetSubtitle(), Theme.IconPadding + num3, num, 20);
				BaseCanvas.o.setClip(clipX2, clipY2, clipWidth, clipHeight);
				WideTitleRenderer.GetHeight();
			}
			else
			{
				TitleRenderer.Draw(BaseCanvas.o, item.GetSubtitle(), Theme.IconPadding + num3, num, 20);
				TitleRenderer.GetHeight();
			}
			switch (State)
			{
			case 0:
				DrawCaption(item, image, num3);
				string b;
				if ((b = item.GetDescription()) != null)
				{
					FooterRenderer.Draw(BaseCanvas.o, b, X2 + Width - Theme.IconPadding, 1, 24);
				}
				break;
			case 1:
				MenuItem menuItem;
				if ((menuItem = (MenuItem)(object)content).Kind > 0)
				{
					int num5 = Theme.IconPadding + num3;
					int num6 = (this.Height >> 1) + Theme.IconPadding;
					BaseCanvas.o.setColor(14803425);
					BorderPainter.DrawInsetBox(num5, num6, 64, 6, BaseCanvas.o);
					if (menuItem.Value > 0)
					{
						BaseCanvas.o.setColor(16744192);
						int num10 = menuItem.Value * (Width - (Theme.IconPadding << 2) - 40) / menuItem.Kind;
						BorderPainter.DrawInsetBox(num5, num6, num10, 6, BaseCanvas.o);
					}
					BaseCanvas.o.setColor(12829635);
					BorderPainter.DrawFrameBorder(num5, num6, Width - 40 - (Theme.IconPadding << 2), 6, BaseCanvas.o);
				}
				break;
			case 2:
			{
				DrawCaption(item, image, num3);
				if (backdrop == null)
				{
					int[] array = new int[(num3 - 1) * (this.Height - 1)];
					int[] array2 = new int[3 * Assets.Images.PanelTexture.getWidth()];
					int width = Assets.Images.PanelTexture.getWidth();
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
				BaseCanvas.o.drawImage(backdrop, 0, 2, 0);
				ListEntry entry = (ListEntry)(object)item;
				BaseCanvas.o.setColor(14803425);
				int barX;
				BorderPainter.DrawInsetBox(barX = num3 - 4 - Theme.IconPadding, Theme.IconPadding, 4, this.Height - (Theme.IconPadding << 1), BaseCanvas.o);
				if (entry.Order > 0)
				{
					int num13 = -1;
					if ((BaseCanvas.wb >> 1) % 8 > 4)
					{
						num13 = -2;
					}
					BaseCanvas.o.setColor(16744192);
					int num17 = entry.Order * (this.Height - (Theme.IconPadding << 1)) / 100 + num13;
					BorderPainter.DrawInsetBox(barX, this.Height - Theme.IconPadding - num17, 4, num17, BaseCanvas.o);
					if (num17 < this.Height - (Theme.IconPadding << 1) - Theme.IconPadding)
					{
						BaseCanvas.o.fillRect(barX, this.Height - Theme.IconPadding - num17, 4, num17 >> 1);
					}
				}
				BaseCanvas.o.setColor(12829635);
				BorderPainter.DrawFrameBorder(barX, Theme.IconPadding, 4, this.Height - (Theme.IconPadding << 1), BaseCanvas.o);
				break;
			}
			case 3:
				DrawCaption(item, image, num3);
				Fonts.FontStyle.Draw(BaseCanvas.o, (BaseCanvas.wb >> 1) % 6, num3 >> 1, this.Height >> 1, 3);
				Assets.TextPainter.Draw(BaseCanvas.o, "" + (3L - (java.lang.System.currentTimeMillis() - countdownStart) / 1000L), num3 >> 1, this.Height - Assets.TextPainter.GetHeight() >> 1, 17);
				break;
			case 4:
			{
				DrawCaption(item, image, num3);
				ListEntry counted = (ListEntry)(object)content;
				string t = "" + counted.Value;
				num = Assets.TextPainter.MeasureWidth(t) + (Theme.IconPadding << 1);
				BaseCanvas.o.setColor(-13538619);
				BorderPainter.DrawInsetBox(Width - num - (Theme.IconPadding << 1), Theme.IconPadding, num, Assets.TextPainter.GetHeight(), BaseCanvas.o);
				BaseCanvas.o.setColor(16777215);
				BorderPainter.DrawFrameBorder(Width - num - (Theme.IconPadding << 1) + 1, Theme.IconPadding + 1, num - 2, Assets.TextPainter.GetHeight() - 2, BaseCanvas.o);
				BaseCanvas.o.setColor(12829635);
				BorderPainter.DrawFrameBorder(Width - num - (Theme.IconPadding << 1), Theme.IconPadding, num, Assets.TextPainter.GetHeight(), BaseCanvas.o);
				Assets.TextPainter.Draw(BaseCanvas.o, t, Width - Theme.IconPadding - num, Theme.IconPadding, 0);
				break;
			}
			}
			IImage thumbnail;
			if ((thumbnail = item.GetThumbnail()) != null)
			{
				BaseCanvas.o.drawImage(thumbnail, X2 + Width - Theme.IconPadding, this.Height - Theme.IconPadding, 40);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Animate()
		{
			base.Animate();
			long num = java.lang.System.currentTimeMillis();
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
				if (num - countdownStart > 3000L)
				{
					Container parent;
					(parent = (Container)(object)this.Parent).RemoveChild(this);
					parent.SetLayoutMode(1);
					Tooltip tooltip;
					(tooltip = new Tooltip(BaseCanvas.f, BaseCanvas.g, "+1 " + ((ListEntry)(object)content).Caption, null, null)).Stop();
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
