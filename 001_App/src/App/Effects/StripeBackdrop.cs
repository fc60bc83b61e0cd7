/*
 * Paints a band of black horizontal stripes, each 30 pixels tall with every odd row shifted 30
 * pixels right, starting at a horizontal offset, and Tick slides that offset left by a quarter of
 * the screen width. Stop puts the offset back at the right screen edge. Start only paints, under a
 * full-screen clip, and then restores the caller's clip.
 */
using System.Runtime.CompilerServices;
using java.lang;
using vn.me.core;
using game.platform;
using App.Me.Screens;
using App.Widgets.Animation;

namespace App.Effects
{
	[IKVM.Attributes.SourceFile(null)]
	public sealed class StripeBackdrop : AnimationTimer
	{
		private int offset;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StripeBackdrop()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Stop()
		{
			Stopped = true;
			offset = BaseCanvas.ScreenWidth;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Start()
		{
			int num = BaseCanvas.Graphics.getClipX();
			int num2 = BaseCanvas.Graphics.getClipY();
			int num3 = BaseCanvas.Graphics.getClipWidth();
			int num4 = BaseCanvas.Graphics.getClipHeight();
			BaseCanvas.Graphics.setClip(0, 0, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight);
			BaseCanvas.Graphics.setColor(0);
			for (int i = 0; i < BaseCanvas.ScreenHeight / 30 + 1; i++)
			{
				BaseCanvas.Graphics.fillRect(offset + 30 * (i % 2), i * 30, BaseCanvas.ScreenWidth * 3 / 2, 30);
			}
			BaseCanvas.Graphics.setClip(num, num2, num3, num4);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Tick(long l)
		{
			// With a 240-pixel screen, the offset goes 240, 180, 120 and so on, reaching -360
			// (minus one and a half widths) after ten ticks.
			offset -= BaseCanvas.ScreenWidth >> 2;
			if (offset <= -(BaseCanvas.ScreenWidth * 3 / 2))
			{
				Stopped = false;
			}
		}
	}
}
