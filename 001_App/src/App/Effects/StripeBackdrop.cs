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
			offset = BaseCanvas.wc;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Start()
		{
			int num = BaseCanvas.o.getClipX();
			int num2 = BaseCanvas.o.getClipY();
			int num3 = BaseCanvas.o.getClipWidth();
			int num4 = BaseCanvas.o.getClipHeight();
			BaseCanvas.o.setClip(0, 0, BaseCanvas.wc, BaseCanvas.e);
			BaseCanvas.o.setColor(0);
			for (int i = 0; i < BaseCanvas.e / 30 + 1; i++)
			{
				BaseCanvas.o.fillRect(offset + 30 * (i % 2), i * 30, BaseCanvas.wc * 3 / 2, 30);
			}
			BaseCanvas.o.setClip(num, num2, num3, num4);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Tick(long l)
		{
			offset -= BaseCanvas.wc >> 2;
			if (offset <= -(BaseCanvas.wc * 3 / 2))
			{
				Stopped = false;
			}
		}
	}
}
