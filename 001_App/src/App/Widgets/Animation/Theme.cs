/*
 * Holds the skin's metrics and 0xRRGGBB colours as statics set once by the static constructor,
 * plus painters that draw on BaseCanvas.Graphics. The title bar and soft-key bar use screen
 * coordinates taken from BaseCanvas. The soft-key bar resolves each key's label through
 * SoftCommand, which picks the widget's command, then the container's, then the screen's. Every
 * rounded shape uses CornerRadius for both arc width and height.
 */
using System.Runtime.CompilerServices;
using App.Dispatch;
using App.Me.Screens;
using game.platform;
using IKVM.Attributes;
using vn.me.core;
using vn.me.Ui;

#pragma warning disable CS0109

namespace App.Widgets.Animation {
	// UI metrics and colours of the game's skin, and the painters of its frames, bars and buttons.
	// Painters of a widget draw in the widget's own coordinates (Widget.Paint translates to it).
	[SourceFile(null)]
	public sealed class Theme : java.lang.Object {
		public static int IconPadding;

		public static int Padding;

		public static int CornerRadius;

		public static int FooterHeight;

		public static int TitleBarHeight;

		public static int ItemHeight;

		public static int RowHeight;

		public static int StyleVariant;

		public static int PanelColor;

		public static int AltPanelColor;

		public static int SelectionColor;

		public static int AccentColor;

		public static int AccentDarkColor;

		public static int ErrorColor;

		public static int DisabledColor;

		public static int DarkColor;

		public static int DividerColor;

		// The focused text field's box (TextField.PaintBackground); the name is its callers'.
		public static int BlackColor;

		public static int WhiteColor;

		public static int MutedColor;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DrawTitleBar(string text) {
			// Anchor 17 is HCENTER|TOP. With a 14-pixel font, the text's top is (22 - 14) >> 1 =
			// 4, which centres it in the bar.
			IGraphics g = BaseCanvas.Graphics;
			g.setColor(AccentDarkColor);
			g.fillRect(0, 0, BaseCanvas.ScreenWidth, TitleBarHeight);
			g.setColor(DividerColor);
			g.drawLine(0, TitleBarHeight - 1, BaseCanvas.ScreenWidth, TitleBarHeight - 1);
			RichText font = Assets.OverlayTextPainter;
			font.Draw(g, text, BaseCanvas.CenterX, (TitleBarHeight - font.GetHeight()) >> 1, 17);
		}

		// The soft-key bar: the labels of the commands the keys would run (focused widget, then container, then screen).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DrawMenuBar(GameScreen screen) {
			IGraphics g = BaseCanvas.Graphics;
			// The bar takes the bottom FooterHeight rows: on a 320-pixel screen it starts at y =
			// 298.
			int y = BaseCanvas.ScreenHeight - FooterHeight;
			if (GameScreen.BarImage != null) {
				g.drawImage(GameScreen.BarImage, 0, y, 20);
			} else {
				g.setColor(DarkColor);
				g.fillRect(0, y, BaseCanvas.ScreenWidth, FooterHeight);
			}
			Container container = screen.GetActiveContainer();
			Widget focused = (container != null) ? container.GetFocusedWidget(true) : null;
			// The screen's own commands label the keys only when no popup and no options menu is
			// open. Otherwise a key with no widget or container command stays blank.
			bool topLevel = GameScreen.ActivePopup == null && screen.OptionsMenu == null;
			MenuCommand left = SoftCommand(focused, container, (focused != null) ? focused.GetLeftCommand() : null, (container != null) ? container.LeftCommand : null, topLevel ? screen.LeftCommand : null);
			MenuCommand middle = SoftCommand(focused, container, (focused != null) ? focused.GetSelectCommand() : null, (container != null) ? container.SelectCommand : null, topLevel ? screen.MiddleCommand : null);
			MenuCommand right = SoftCommand(focused, container, (focused != null) ? focused.GetRightCommand() : null, (container != null) ? container.RightCommand : null, topLevel ? screen.RightCommand : null);
			RichText font = Assets.OverlayTextPainter;
			// Labels are centred vertically in the footer. The left label starts IconPadding << 1
			// = 4 pixels from the left edge. The right label uses anchor 24 (RIGHT|TOP), so it
			// ends 4 pixels from the right edge.
			int textY = y + ((FooterHeight - font.GetHeight()) >> 1);
			if (left != null && left.Label != null) {
				font.Draw(g, left.Label, IconPadding << 1, textY, 20);
			}
			if (middle != null && middle.Label != null) {
				font.Draw(g, middle.Label, BaseCanvas.CenterX, textY, 17);
			}
			if (right != null && right.Label != null) {
				font.Draw(g, right.Label, BaseCanvas.ScreenWidth - (IconPadding << 1), textY, 24);
			}
		}

		/// <summary>
		/// Precedence per key: the focused widget's command, else the container's, else the
		/// screen's. A null result leaves that key's label undrawn.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static MenuCommand SoftCommand(Widget focused, Container container, MenuCommand ofWidget, MenuCommand ofContainer, MenuCommand ofScreen) {
			if (focused != null && ofWidget != null) {
				return ofWidget;
			}
			if (ofContainer != null) {
				return ofContainer;
			}
			return ofScreen;
		}

		/// <summary>
		/// The outer outline sits on the box's edge, since drawRoundRect covers width+1 pixels. The
		/// second outline is inset one pixel on every side.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DrawRoundedFrame(int x, int y, int width, int height) {
			IGraphics g = BaseCanvas.Graphics;
			g.setColor(AccentDarkColor);
			g.drawRoundRect(x, y, width - 1, height - 1, CornerRadius, CornerRadius);
			g.setColor(DividerColor);
			g.drawRoundRect(x + 1, y + 1, width - 3, height - 3, CornerRadius, CornerRadius);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DrawPanelBackground(AlertBox box) {
			IGraphics g = BaseCanvas.Graphics;
			g.setColor(PanelColor);
			g.fillRoundRect(0, 0, box.Width, box.Height, CornerRadius, CornerRadius);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void FillFrame(ListMenu menu) {
			IGraphics g = BaseCanvas.Graphics;
			g.setColor(AltPanelColor);
			g.fillRoundRect(0, 0, menu.Width, menu.Height, CornerRadius, CornerRadius);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DrawFrameBorder(ListMenu menu) {
			IGraphics g = BaseCanvas.Graphics;
			g.setColor(AccentColor);
			g.drawRoundRect(0, 0, menu.Width - 1, menu.Height - 1, CornerRadius, CornerRadius);
		}

		// A list row: highlighted while focused or pressed.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DrawScrollBar(App.Me.Screens.MessageItem item) {
			// Nothing is drawn for an idle row, so the panel behind it shows through.
			if (item.Focused || item.Armed) {
				IGraphics g = BaseCanvas.Graphics;
				g.setColor(SelectionColor);
				g.fillRoundRect(0, 0, item.Width, item.Height, CornerRadius, CornerRadius);
			}
		}

		// The divider under a list row.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DrawScrollTrack(App.Me.Screens.MessageItem item) {
			IGraphics g = BaseCanvas.Graphics;
			g.setColor(DividerColor);
			// The divider sits on the row's last pixel line, inset by the item's Padding at both
			// ends.
			g.drawLine(item.Padding, item.Height - 1, item.Width - item.Padding, item.Height - 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DrawScrollThumb(Widget widget) {
			// The thumb is drawn only when scrolling is possible and the thumb is shorter than the
			// widget. It is 2 pixels wide, covering x = Width-3 to Width-2.
			if (widget.VerticallyScrollable && widget.ThumbHeight > 0 && widget.ThumbHeight < widget.Height) {
				IGraphics g = BaseCanvas.Graphics;
				g.setColor(AccentDarkColor);
				g.fillRect(widget.Width - 3, widget.ThumbY, 2, widget.ThumbHeight);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		// TextField paints it over its text (PaintOverlay): the frame only; its PaintBackground fills the focused box with BlackColor.
		public static void DrawTabBackground(TextField field) {
			IGraphics g = BaseCanvas.Graphics;
			g.setColor(field.Focused ? AccentDarkColor : MutedColor);
			g.drawRoundRect(0, 0, field.Width - 1, field.Height - 1, CornerRadius, CornerRadius);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DrawButtonBackground(BoardCell cell) {
			// Kind 0 is a plain button, which gets a filled background. Kinds 1 and 2 get a box
			// from DrawButtonContent instead.
			if (cell.Kind == 0) {
				IGraphics g = BaseCanvas.Graphics;
				g.setColor((cell.Focused || cell.Armed) ? SelectionColor : AccentColor);
				g.fillRoundRect(0, 0, cell.Width, cell.Height, CornerRadius, CornerRadius);
			}
		}

		// Check box (kind 1) and radio button (kind 2): the box at the left, marked when toggled.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DrawButtonContent(BoardCell cell) {
			if (cell.Kind == 1 || cell.Kind == 2) {
				IGraphics g = BaseCanvas.Graphics;
				// + binds before <<, so the inset is (Margin + Padding) * 2. With height 22,
				// Margin 2 and Padding 3: size = 22 - 10 - 2 = 10 (at most 12), and y = (22 - 10 -
				// 10) >> 1 = 1.
				int size = cell.Height - (cell.Margin + cell.Padding << 1) - 2;
				if (size > 12) {
					size = 12;
				}
				int y = (cell.Height - (cell.Margin + cell.Padding << 1) - size) >> 1;
				g.setColor(WhiteColor);
				g.fillRect(0, y, size, size);
				g.setColor(cell.Focused ? SelectionColor : AccentDarkColor);
				g.drawRect(0, y, size, size);
				if (cell.toggled) {
					g.setColor(AccentDarkColor);
					// Check boxes and radio buttons get the same square mark, inset 3 pixels: a
					// size of 10 gives a 5x5 square at (3, y+3).
					g.fillRect(3, y + 3, size - 5, size - 5);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DrawButtonBorder(BoardCell cell) {
			// Only kind 0 gets the rounded border. It is dark while focused; being pressed does
			// not change it.
			if (cell.Kind == 0) {
				IGraphics g = BaseCanvas.Graphics;
				g.setColor(cell.Focused ? AccentDarkColor : DividerColor);
				g.drawRoundRect(0, 0, cell.Width - 1, cell.Height - 1, CornerRadius, CornerRadius);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Theme() {
			// Touching Fonts here runs its static constructor first, which loads the /basic.dat
			// images before any metric below is set.
			IconPadding = 2;
			Padding = 6;
			CornerRadius = 6;
			FooterHeight = 22;
			TitleBarHeight = 22;
			// A list row holds its name and, 10 pixels above its bottom, its second line (MessageItem): two lines of the widgets' fonts.
			ItemHeight = Fonts.TextRenderer.GetHeight() + Fonts.TextRenderer2.GetHeight() + 10;
			RowHeight = 22;
			StyleVariant = 0;
			PanelColor = 0xF4EBCB;
			AltPanelColor = 0xE9DBAE;
			SelectionColor = 0xFBC45A;
			AccentColor = 0x8CC63F;
			AccentDarkColor = 0x3F7A1C;
			ErrorColor = 0xD02020;
			DisabledColor = 0x6FA83A;
			DarkColor = 0x2E5E12;
			DividerColor = 0xA7D46F;
			// BlackColor holds the same value as SelectionColor.
			BlackColor = 0xFBC45A;
			WhiteColor = 0xFFFFFF;
			MutedColor = 0x8A8A8A;
		}
	}
}
