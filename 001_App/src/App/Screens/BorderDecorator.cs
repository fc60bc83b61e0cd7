/*
 * Draws a thin, unfocusable strip as two shapes placed side by side. The constructor fixes a 30 by
 * 4 size through Metrics and copies it into Width and Height, and PaintContent splits that width,
 * less a 2-pixel inset on each side, between the two shapes.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using App.Me.Screens;
using App.Widgets.Animation;

namespace App.Screens
{
	[SourceFile((string)null)]
	public sealed class BorderDecorator : Widget
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BorderDecorator()
		{
			Metrics.Y = 4;
			Metrics.X = 30;
			Height = Metrics.Y;
			Width = Metrics.X;
			Focusable = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void PaintContent()
		{
			// Each half is (Width - 4) >> 1 pixels wide. With the width of 30 this is 13, so the
			// halves cover x 2 to 15 and 15 to 28, and the second call swaps the two colour
			// arguments.
			CachedDrawing.DrawCachedShape(vn.me.core.BaseCanvas.Graphics, 4945818, -1, 2, 0, Width - 4 >> 1, 1, true);
			CachedDrawing.DrawCachedShape(vn.me.core.BaseCanvas.Graphics, -1, 4945818, 2 + (Width - 4 >> 1), 0, Width - 4 >> 1, 1, true);
		}

		[IKVM.Attributes.HideFromJava]
		static BorderDecorator()
		{
			Widget.EnsureInitialized();
		}
	}
}
