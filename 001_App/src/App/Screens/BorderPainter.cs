/*
 * Draws shared UI chrome on BaseCanvas graphics: cut-corner borders, inset and highlighted boxes,
 * progress bars, speech bubbles, a two-frame icon and the top status header. DrawFrameBorder is
 * the primitive that the box helpers and other screens build on, and it draws in whatever color
 * the caller set last. DrawPlayerInfo shows either a battle HP/MP header or a player's level,
 * money and GemFrames count. Its money figure can count toward the real value through
 * StartAnimation and AdvanceAnimation, which share the static animation fields. Icon animation
 * also lives in static fields, so every caller shares one frame counter.
 */
using App.Battle;
using App.Client;
using App.Dialogs;
using App.Dispatch;
using App.Game.Sprites;
using game.platform;
using java.lang;
using vn.me.core;

namespace App.Screens;

public sealed class BorderPainter : Object
{
	/// <summary>
	/// Money figure shown while animating. It starts at Position minus the amount and moves one
	/// animationStep per DrawPlayerInfo call.
	/// </summary>
	private static long animatedValue;

	/// <summary>
	/// Value the animation ends at, which is the current player's Position when StartAnimation
	/// runs.
	/// </summary>
	private static long animationTarget;

	/// <summary>
	/// Signed step per paint, equal to amount / 50 with integer division.
	/// </summary>
	private static long animationStep;

	/// <summary>
	/// While true, DrawPlayerInfo shows animatedValue instead of the player's Position.
	/// </summary>
	private static bool animating;

	/// <summary>
	/// Either 0 or 1. It selects which 14-pixel cell of IconFrames DrawAnimatedIcon draws.
	/// </summary>
	private static int iconFrame;

	private static long lastIconFrameTime;

	/// <summary>
	/// Outlines a width-by-height box at (x, y) in the current color with each corner cut off. The
	/// edges stop 2 pixels short of each corner, and a single diagonal pixel at each corner bridges
	/// them. The origin translation is undone at the end, so callers' coordinates stay unchanged.
	/// </summary>
	public static void DrawFrameBorder(int x, int y, int width, int height, IGraphics g)
	{
		g.translate(x, y);
		g.fillRect(1, 1, 1, 1);
		g.fillRect(2, 0, width - 4, 1);
		g.fillRect(width - 2, 1, 1, 1);
		g.fillRect(0, 2, 1, height - 4);
		g.fillRect(width - 1, 2, 1, height - 4);
		g.fillRect(1, height - 2, 1, 1);
		g.fillRect(width - 2, height - 2, 1, 1);
		g.fillRect(2, height - 1, width - 4, 1);
		g.translate(-x, -y);
	}

	/// <summary>
	/// Draws an inset box, then tiles StripImage along its top edge starting at x.
	/// </summary>
	public static void DrawRepeatedStrip(int x, int y, int width, int height, IGraphics g)
	{
		BaseCanvas.Graphics.setColor(14473688);
		DrawInsetBox(x, y, width - 4, height - 4, g);
		int tileWidth = Assets.Images.StripImage.getWidth();
		// The tile count is width / tileWidth + 1, so the last tile may overhang. For example,
		// width 100 with a 30-pixel tile gives 4 tiles covering 120 pixels.
		int count = ((tileWidth != -1) ? (width / tileWidth) : (-width)) + 1;
		int i = 0;
		while (i < count)
		{
			BaseCanvas.Graphics.drawImage(Assets.Images.StripImage, x + tileWidth * i, y, 0);
			i++;
		}
	}

	/// <summary>
	/// Draws a framed bar whose fill is value scaled from max to width with integer division. For
	/// example, value 30, max 100 and width 70 fill 21 pixels. The frame is width+3 wide, so the
	/// fill starting at x+2 leaves a margin on both sides.
	/// </summary>
	public static void DrawProgressBar(int color, int x, int y, int width, int height, int value, int max)
	{
		int product = value * width;
		int filled = ((max != -1) ? (product / max) : (-product));
		BaseCanvas.Graphics.setColor(16777215);
		BaseCanvas.Graphics.fillRect(x + 1, y + 1, width + 2, height - 1);
		BaseCanvas.Graphics.setColor(800330);
		BaseCanvas.Graphics.drawRect(x, y, width + 3, height);
		BaseCanvas.Graphics.setColor(color);
		BaseCanvas.Graphics.fillRect(x + 2, y + 2, filled, height - 2);
	}

	/// <summary>
	/// Fills the interior, then draws two nested cut-corner borders: an inner one 1 pixel in and an
	/// outer one in a second color.
	/// </summary>
	public static void DrawPanel(int x, int y, int width, int height, IGraphics g)
	{
		g.setColor(16777215);
		g.fillRect(x + 2, y + 2, width - 4, height - 4);
		g.setColor(16777215);
		DrawFrameBorder(x + 1, y + 1, width - 2, height - 2, g);
		g.setColor(4857353);
		DrawFrameBorder(x, y, width, height, g);
	}

	/// <summary>
	/// Paints the top header. With BattleController.EffectsEnabled it shows Actor.y's HP and MP
	/// bars, their numbers and Actor.y.o. Otherwise it shows the given player's name, level and
	/// percentage; the bar, money and GemFrames count appear only when that player is the current
	/// player.
	/// </summary>
	public static void DrawPlayerInfo(LazyImage player, bool showBar)
	{
		if (BattleController.EffectsEnabled)
		{
			int barWidth = 70;
			// Screens 180 pixels wide or less halve the bars so the numbers to their right still
			// fit.
			if (BaseCanvas.ScreenWidth <= 180)
			{
				barWidth = 35;
			}
			DrawProgressBar(16744192, 3, 3, barWidth, 6, Actor.y.Hp, Actor.y.MaxHp);
			DrawProgressBar(3398399, 3, 13, barWidth, 6, Actor.y.Mp, Actor.y.MaxMp);
			Assets.TextPainter.Draw(BaseCanvas.Graphics, new StringBuilder().append(Actor.y.Hp).append("/").append(Actor.y.MaxHp).toString(), barWidth + 3 + 5, -1, 0);
			Assets.TextPainter.Draw(BaseCanvas.Graphics, new StringBuilder().append(Actor.y.Mp).append("/").append(Actor.y.MaxMp).toString(), barWidth + 3 + 5, 11, 0);
			Assets.TextPainter.Draw(BaseCanvas.Graphics, Actor.y.o, 3, 21, 0);
			// The mark image goes 2 pixels past the measured width of the name text and is hidden
			// while a unit is being selected.
			if (Actor.y != null && Actor.y.E && !BattleController.IsSelectingUnit)
			{
				BaseCanvas.Graphics.drawImage(Actor.MarkImage, 3 + Assets.TextPainter.MeasureWidth(Actor.y.o) + 2, 21, 0);
			}
			long money;
			// While an animation runs, the shown amount is animatedValue read before this frame's
			// step, so the figure moves one step per paint.
			if (animating)
			{
				money = animatedValue;
				AdvanceAnimation();
			}
			else
			{
				money = GameState.CurrentPlayer.Position;
			}
			// A negative amount hides the money line. The text is right-aligned 3 pixels from the
			// screen edge, with the coin icon 10 pixels before it.
			if (money >= 0)
			{
				string text = Util.FormatGrouped(money);
				int textWidth = Assets.TextPainter.MeasureWidth(text);
				BaseCanvas.Graphics.drawImage(Assets.Images.CoinIcon, BaseCanvas.ScreenWidth - textWidth - 13, 4, 17);
				Assets.TextPainter.Draw(BaseCanvas.Graphics, text, BaseCanvas.ScreenWidth - textWidth - 3, 4);
			}
		}
		else
		{
			bool isOther = player.Id != GameState.CurrentPlayer.Id;
			// Version holds a percentage in hundredths. For example, 1250 gives fraction 50 and
			// the label " : 12.50%", 1200 gives " : 12%", and 0 or less gives no percentage.
			int fraction = player.Version % 100;
			string label = ((player.Version <= 0) ? "" : new StringBuilder(" : ").append(java.lang.String.valueOf(player.Version / 100)).append((fraction <= 0) ? "" : "." + fraction).append("%")
				.toString());
			label = new StringBuilder(" Lv.").append(player.Index).append(label)
				.toString();
			// On screens 180 pixels wide or less, the name is dropped only for the current player;
			// other players always show it.
			if (BaseCanvas.ScreenWidth > 180 || isOther)
			{
				label = new StringBuilder().append(player.Key).append(label).toString();
			}
			Assets.TextPainter.Draw(BaseCanvas.Graphics, label, 3, 1, 0);
			if (!isOther)
			{
				if (showBar)
				{
					// The bar shows player.Width against player.Scale at a fixed width of 70
					// pixels.
					DrawProgressBar(3398399, 3, 17, 70, 6, player.Width, player.Scale);
				}
				long money;
				if (animating)
				{
					money = animatedValue;
					AdvanceAnimation();
				}
				else
				{
					money = player.Position;
				}
				if (money >= 0)
				{
					string moneyText = Util.FormatGrouped(money);
					int textWidth = Assets.TextPainter.MeasureWidth(moneyText);
					BaseCanvas.Graphics.drawImage(Assets.Images.CoinIcon, BaseCanvas.ScreenWidth - textWidth - 13, 1, 17);
					Assets.TextPainter.Draw(BaseCanvas.Graphics, moneyText, BaseCanvas.ScreenWidth - textWidth - 3, 1);
				}
				if (player.Length >= 0)
				{
					string gemText = Util.FormatGrouped(player.Length);
					int textWidth = Assets.TextPainter.MeasureWidth(gemText);
					IGraphics graphics = BaseCanvas.Graphics;
					int iconX = BaseCanvas.ScreenWidth - textWidth - 13;
					IImage frames = Assets.Images.GemFrames;
					// GemFrames holds 14-pixel cells. (FrameCount % 10) >> 1 picks cells 0 to 4,
					// each shown for two frames, so FrameCount 7 draws the cell at x 42.
					graphics.drawRegion(frames, 14 * ((BaseCanvas.FrameCount % 10) >> 1), 0, 14, 14, 0, iconX, 18, 17);
					Assets.TextPainter.Draw(BaseCanvas.Graphics, gemText, BaseCanvas.ScreenWidth - textWidth - 3, 18);
				}
			}
		}
	}

	/// <summary>
	/// Draws a white box centered over tipX whose bottom edge sits 10 pixels above the tip, plus an
	/// 8-pixel-wide triangular tail down to the tip. The box's left is clamped to 0..ScreenWidth-1
	/// and its top to at least 0, while the tail always uses the given tip.
	/// </summary>
	public static void DrawSpeechBubble(IGraphics g, int tipX, int tipY, int width, int height)
	{
		int left = tipX - (width >> 1);
		int top = tipY - 10 - height;
		if (left < 0)
		{
			left = 0;
		}
		if (left > BaseCanvas.ScreenWidth - 1)
		{
			left = BaseCanvas.ScreenWidth - 1;
		}
		if (top < 0)
		{
			top = 0;
		}
		g.setColor(16777215);
		g.fillRect(left, top, width, height);
		int tailLeft = tipX - 4;
		int tailRight = tipX + 4;
		int tailTop = tipY - 10;
		g.fillTriangle(tailLeft, tailTop, tailRight, tailTop, tipX, tipY);
		g.setColor(0);
		// The outline lies one pixel outside the filled box.
		g.drawRect(left - 1, top - 1, width + 1, height + 1);
		g.drawLine(tailLeft - 1, tailTop, tipX, tipY + 1);
		g.drawLine(tailRight + 1, tailTop, tipX, tipY + 1);
		// Redrawing the tail's base in white erases the outline segment where the box and tail
		// meet, so they read as one shape.
		g.setColor(16777215);
		g.drawLine(tailLeft, tailTop, tailRight, tailTop);
	}

	/// <summary>
	/// Fills the box one pixel in from each edge, then outlines it, both in the current color.
	/// </summary>
	public static void DrawInsetBox(int x, int y, int width, int height, IGraphics g)
	{
		g.fillRect(x + 1, y + 1, width - 2, height - 2);
		DrawFrameBorder(x, y, width, height, g);
	}

	/// <summary>
	/// Draws the current 14x14 cell of IconFrames, then flips between cells 0 and 1 once more than
	/// 200 ms have passed since the last flip. Time is only checked on each call, so the icon stays
	/// still while it is not painted.
	/// </summary>
	public static void DrawAnimatedIcon(IGraphics g, int x, int y)
	{
		g.drawRegion(Assets.Images.IconFrames, iconFrame * 14, 0, 14, 14, 0, x, y, 0);
		long now;
		if ((now = java.lang.System.currentTimeMillis()) - lastIconFrameTime > 200)
		{
			iconFrame = (iconFrame + 1) % 2;
			lastIconFrameTime = now;
		}
	}

	/// <summary>
	/// Draws an inset box in one color, then two borders in other colors that extend 1 and 2 pixels
	/// above and below it, giving a layered edge.
	/// </summary>
	public static void DrawHighlightBox(int x, int y, int width, int height)
	{
		BaseCanvas.Graphics.setColor(255);
		DrawInsetBox(x, y, width, height, BaseCanvas.Graphics);
		BaseCanvas.Graphics.setColor(12829635);
		DrawFrameBorder(x + 1, y - 1, width - 2, height + 2, BaseCanvas.Graphics);
		BaseCanvas.Graphics.setColor(16777215);
		DrawFrameBorder(x, y - 2, width, height + 4, BaseCanvas.Graphics);
	}

	/// <summary>
	/// Moves animatedValue one step toward the target and ends the animation once less than one
	/// step remains. For example, StartAnimation(1000) sets step 20; after 50 calls the gap is 0,
	/// which is below 20, so animating turns false. For negative steps the gap is compared in the
	/// opposite direction.
	/// </summary>
	private static void AdvanceAnimation()
	{
		animatedValue += animationStep;
		if (animationStep > 0)
		{
			if (animationTarget - animatedValue < animationStep)
			{
				animationTarget = animatedValue;
				animating = false;
			}
		}
		else if (animationTarget - animatedValue > animationStep)
		{
			animationTarget = animatedValue;
			animating = false;
		}
	}

	/// <summary>
	/// Animates the money display from Position - amount to the current Position over about 50
	/// paints. The start value assumes Position already includes the change.
	/// </summary>
	public static void StartAnimation(long amount)
	{
		animatedValue = GameState.CurrentPlayer.Position - amount;
		animationTarget = GameState.CurrentPlayer.Position;
		animationStep = amount / 50;
		animating = true;
	}

	internal BorderPainter()
	{
	}
}
