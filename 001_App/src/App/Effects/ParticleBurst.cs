/*
 * Animates a burst of ten icons that fly from a random origin toward random nearby targets over
 * ten ticks, then starts over from a new origin. Reset picks the points, Tick advances the shared
 * step counter, and Start draws each icon at its position for that step. After the sixth restart
 * it shows the stored message in an alert box.
 */
namespace App.Effects;

public sealed class ParticleBurst : global::App.Widgets.Animation.AnimationTimer
{
	private int step;

	private int[] targetX;

	private int[] targetY;

	private int originX;

	private int originY;

	private long lastTick;

	private int rounds;

	private string message;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public ParticleBurst(string message)
	{
		Reset();
		this.message = message;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Reset()
	{
		step = 0;
		targetX = new int[10];
		targetY = new int[10];
		java.util.Random random = new java.util.Random();
		// Java's nextInt can be negative, so the remainder spans both signs: with CenterX 120 the
		// offset is -99..99 and originX lands in 21..219.
		originX = random.nextInt() % (vn.me.core.BaseCanvas.CenterX - 20) + vn.me.core.BaseCanvas.CenterX;
		originY = random.nextInt() % (vn.me.core.BaseCanvas.CenterY - 20) + vn.me.core.BaseCanvas.CenterY;
		for (int i = 0; i < 10; i++)
		{
			// For the same sign reason, each target lies within 49 pixels of the origin in either
			// direction.
			targetX[i] = random.nextInt() % 50 + originX;
			targetY[i] = random.nextInt() % 50 + originY;
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public sealed override void Start()
	{
		for (int i = 0; i < 10; i++)
		{
			// Linear interpolation in tenths: with a target 40 px right of the origin and step 5,
			// the icon is drawn 20 px right of the origin.
			int num = originX + (targetX[i] - originX) * step / 10;
			int num2 = originY + (targetY[i] - originY) * step / 10;
			global::App.Screens.BorderPainter.DrawAnimatedIcon(vn.me.core.BaseCanvas.Graphics, num, num2);
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public sealed override void Tick(long time)
	{
		if (time - lastTick < 0L)
		{
			return;
		}
		lastTick = time;
		// Step reaches 11 only inside this call, because Reset puts it back to 0 before Start can
		// draw it.
		step++;
		if (step > 10)
		{
			Reset();
			rounds++;
			if (rounds > 5)
			{
				base.Stopped = false;
				global::App.Me.Screens.AlertBox.Show(message);
			}
		}
	}
}
