/*
 * Builds a modal AlertBox in one of two forms. One is a single text prompt with a wrapped message
 * above one input field. The other is a form with a labelled text field for each entry in the
 * input-mode array. GetOptionText reads whichever form is in use, and PaintContent draws the
 * wrapped message or a divider line to match.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using App.Widgets.Animation;
using vn.me.Ui;
using vn.me.core;

namespace App.Me.Screens
{
	public sealed class SelectionPanel : AlertBox
	{
		private string[] messageLines;

		public TextField Input;

		public TextField[] Options;

		private ScrollingLabel[] optionLabels;

		private ScrollingLabel titleLabel;

		private int optionCount;

		private bool singleInput;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetOptionText(int i)
		{
			// In single-input mode the index is ignored.
			if (Input != null)
			{
				return Input.GetText();
			}
			return Options[i].GetText();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SelectionPanel(string str, MenuCommand aa, MenuCommand ab, int i)
			: base(8, BaseCanvas.ScreenHeight - Theme.FooterHeight - 69 - Theme.IconPadding, BaseCanvas.ScreenWidth - 16, 69)
		{
			Margin = Theme.IconPadding;
			singleInput = true;
			Input = new TextField();
			Input.SetBounds(0, Height - Theme.FooterHeight - 2 * (Margin + Padding), Width - 2 * (Margin + Padding), Theme.FooterHeight);
			AddChild(Input);
			SelectCommand = aa;
			LeftCommand = ab;
			Input.SetInputMode(i);
			Input.SetText("");
			messageLines = Fonts.TextRenderer.WrapText(str, Width - 2 * (Margin + Padding));
			// The box grows only if the content needs 70 or more, otherwise it stays 69. For
			// example, 3 lines of 12 plus an input of 20 plus 6 of margins gives 62, so the height
			// stays 69.
			Metrics.Y = messageLines.Length * Fonts.TextRenderer.GetHeight() + Input.Height + 2 * (Margin + Padding);
			if (Metrics.Y >= 70)
			{
				Height = Metrics.Y;
			}
			FirstFocusable = Input;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SelectionPanel(string str, string[] strarr, int[] iarr, MenuCommand aa, MenuCommand ab)
			: this(str, strarr, iarr, null, aa, ab)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SelectionPanel(string aa, string[] ab, int[] ac, int[] ad, MenuCommand ae, MenuCommand af)
			: base(BaseCanvas.ScreenWidth / 10, 100, 4 * BaseCanvas.ScreenWidth / 5, 2 * Theme.FooterHeight * ab.Length + Theme.IconPadding + Theme.TitleBarHeight)
		{
			Margin = Theme.IconPadding;
			optionCount = ac.Length;
			Options = new TextField[optionCount];
			optionLabels = new ScrollingLabel[optionCount];
			singleInput = false;
			Navigating = true;
			Spacing = 2;
			if (aa != null)
			{
				titleLabel = new ScrollingLabel(aa, Fonts.TextRenderer);
				titleLabel.Margin = 0;
				titleLabel.SetBounds(0, 0, Width, titleLabel.NormalFont.GetHeight() + 2);
				titleLabel.Anchor = 17;
				AddChild(titleLabel);
			}
			for (int i = 0; i < optionCount; i++)
			{
				Options[i] = new TextField(0, Theme.FooterHeight + Margin, Width - (Margin + Padding << 1), Theme.FooterHeight);
				Options[i].InputMode = ac[i];
				if (ad != null)
				{
					Options[i].MaxLength = ad[i];
				}
				optionLabels[i] = new ScrollingLabel(ab[i]);
				optionLabels[i].Margin = 0;
				optionLabels[i].SetBounds(0, Margin << 1, Width - (Margin << 1), optionLabels[i].NormalFont.GetHeight() + 2);
				AddChild(optionLabels[i]);
				AddChild(Options[i]);
			}
			SelectCommand = ae;
			LeftCommand = af;
			SetLayoutMode(1);
			FirstFocusable = Options[0];
			// Metrics is read after SetLayoutMode. If the content fits below the title bar and a
			// row, the box fits the content. Otherwise it is capped, the title becomes focusable,
			// and vertical scrolling is turned on when the content is taller.
			if (Metrics.Y < BaseCanvas.ScreenHeight - Theme.TitleBarHeight - Theme.RowHeight)
			{
				Height = Metrics.Y + (Padding + Margin << 1);
			}
			else
			{
				if (titleLabel != null)
				{
					titleLabel.Focusable = true;
				}
				Height = BaseCanvas.ScreenHeight - Theme.TitleBarHeight - Theme.RowHeight - 10;
			}
			// Centres the box vertically on the screen.
			TargetY = (BaseCanvas.ScreenHeight - Height) / 2;
			if (Metrics.Y > Height)
			{
				VerticallyScrollable = true;
			}
		}

		[HideFromJava]
		static SelectionPanel()
		{
			AlertBox.ResetDefaults();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void PaintContent()
		{
			base.PaintContent();
			if (!singleInput)
			{
				if (Theme.StyleVariant == 0)
				{
					// The two cached shapes meet at the centre, swapping colour and -1 between
					// halves, at a fixed offset against the scroll position.
					CachedDrawing.DrawCachedShape(BaseCanvas.Graphics, Theme.PanelColor, -1, Margin, -OffsetY + Theme.FooterHeight - 6, (Width >> 1) - Margin, 1, true);
					CachedDrawing.DrawCachedShape(BaseCanvas.Graphics, -1, Theme.PanelColor, (Width >> 1) - Margin, -OffsetY + Theme.FooterHeight - 6, (Width >> 1) - Margin, 1, true);
				}
				else
				{
					CachedDrawing.DrawCachedShape(BaseCanvas.Graphics, 4945818, -1, Margin, -OffsetY + Theme.FooterHeight - 6, (Width >> 1) - Margin, 1, true);
					CachedDrawing.DrawCachedShape(BaseCanvas.Graphics, -1, 4945818, (Width >> 1) - Margin, -OffsetY + Theme.FooterHeight - 6, (Width >> 1) - Margin, 1, true);
				}
			}
			else
			{
				// Starts half the message height above the midpoint of the space above the input,
				// so the block is centred there.
				int num = (Input.Y2 >> 1) - (messageLines.Length * Fonts.TextRenderer.GetHeight() >> 1);
				for (int i = 0; i < messageLines.Length; i++)
				{
					Fonts.TextRenderer.Draw(BaseCanvas.Graphics, messageLines[i], (Width >> 1) - Margin - Padding, num, 17);
					num += Fonts.TextRenderer.GetHeight();
				}
			}
		}
	}
}
