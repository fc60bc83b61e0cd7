/*
 * Draws a floating label made of text, an icon, or text plus a frame-cycling sprite strip, chosen
 * once by the constructors as mode 0 to 3. Stop stamps the start and blink clocks. Start draws the
 * label in its mode, optionally blinking. Tick lifts the label, advances strip frames and follows
 * the target tile horizontally, and once 3000 ms have passed since the stamped start it sets
 * Stopped to false. The tile-bound constructor chains into the text constructor and then replaces
 * its y.
 */
namespace App.Effects;

public sealed class Tooltip : global::App.Widgets.Animation.AnimationTimer
{
	private long startTime;

	private int x;

	private int y;

	private int width;

	private string text;

	private game.platform.IImage icon;

	private vn.me.Ui.SpriteStrip strip;

	private long lastFrameTime;

	private int frame;

	private byte mode;

	public bool IsAnimated;

	private long lastBlinkTime;

	public bool IsThrottled;

	private global::App.Game.Sprites.IsoTile target;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public Tooltip(global::App.Game.Sprites.IsoTile target, string text, game.platform.IImage icon, vn.me.Ui.SpriteStrip strip)
		: this(target.X, target.Y, text, icon, strip)
	{
		this.target = target;
		if (this.target != null)
		{
			// Places the label above the tile's top in screen space, replacing the stacked offset
			// that the chained constructor computed.
			y = this.target.Y + global::App.Dispatch.FarmScene.CameraY - this.target.Height;
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public Tooltip(int x, int y, game.platform.IImage icon)
	{
		IsAnimated = true;
		IsThrottled = false;
		this.x = x;
		this.y = y;
		this.icon = icon;
		// Mode 2 draws only the icon, so text and width stay unset.
		mode = 2;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public Tooltip(int x, int y, string text, game.platform.IImage icon, vn.me.Ui.SpriteStrip strip)
	{
		IsAnimated = true;
		IsThrottled = false;
		this.icon = icon;
		this.strip = strip;
		// Null text becomes empty so measuring and drawing never see null.
		this.text = ((text != null) ? text : "");
		int num = 0;
		if (this.icon == null && this.strip == null)
		{
			mode = 0;
		}
		else if (this.icon != null)
		{
			num = this.icon.getWidth();
			mode = 1;
		}
		else if (this.strip != null)
		{
			num = this.strip.FrameWidth;
			mode = 3;
		}
		width = global::App.Dispatch.Assets.TextPainter.MeasureWidth(this.text) + num;
		// x is the left edge of a box centred on the given x: a 60 px box at x 100 starts at 70.
		this.x = x - (width >> 1);
		// Each animation already running pushes the label 8 px higher: with two running it starts
		// 24 px above y.
		this.y = y - ((global::App.Me.Screens.GameScreen.Animations.size() + 1) << 3);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public sealed override void Stop()
	{
		base.Stop();
		long num = java.lang.System.currentTimeMillis();
		startTime = num;
		lastBlinkTime = num;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public sealed override void Start()
	{
		if (IsThrottled)
		{
			// Blink cycle: after more than 300 ms the clock restarts and the label draws; between
			// 200 and 300 ms nothing is drawn, so it is hidden for roughly 100 ms of every 300.
			long num = java.lang.System.currentTimeMillis() - lastBlinkTime;
			if (num > 300)
			{
				lastBlinkTime = java.lang.System.currentTimeMillis();
			}
			else if (num > 200)
			{
				return;
			}
		}
		switch (mode)
		{
		case 0:
			global::App.Dispatch.Assets.TextPainter.Draw(vn.me.core.BaseCanvas.Graphics, text, x + (width >> 1), y, 17);
			break;
		case 1:
			global::App.Dispatch.Assets.TextPainter.Draw(vn.me.core.BaseCanvas.Graphics, text, x, y, 20);
			// The icon sits right of the text and is lifted by half the height difference: a 20 px
			// icon beside 12 px text goes 4 px up, centring it on the line.
			vn.me.core.BaseCanvas.Graphics.drawImage(icon, x + width, y - (icon.getHeight() - global::App.Dispatch.Assets.TextPainter.GetHeight() >> 1), 24);
			break;
		case 2:
			vn.me.core.BaseCanvas.Graphics.drawImage(icon, x, y, 0);
			break;
		case 3:
			global::App.Dispatch.Assets.TextPainter.Draw(vn.me.core.BaseCanvas.Graphics, text, x, y, 20);
			strip.Draw(vn.me.core.BaseCanvas.Graphics, frame, x + width, y - (strip.FrameHeight - global::App.Dispatch.Assets.TextPainter.GetHeight() >> 1), 24);
			break;
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public sealed override void Tick(long time)
	{
		long num = java.lang.System.currentTimeMillis();
		if (num - startTime > 3000)
		{
			base.Stopped = false;
			return;
		}
		if (IsAnimated)
		{
			y -= 2;
		}
		// Frames advance at most once per 200 ms and wrap to 0 after the last.
		if (mode == 3 && num - lastFrameTime > 200)
		{
			lastFrameTime = num;
			frame++;
			if (frame >= strip.FrameCount)
			{
				frame = 0;
			}
		}
		if (target != null)
		{
			// Keeps the label centred on the target as the camera scrolls, while y is left to the
			// rise.
			x = target.X + global::App.Dispatch.FarmScene.CameraX - (width >> 1);
		}
	}
}
