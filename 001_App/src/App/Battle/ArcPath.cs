/*
 * Stores the start, control and end points of a quadratic Bézier curve in integer coordinates, and
 * samples the curve at whole-number steps. One scale uses 80 steps and the other uses 40 steps.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace App.Battle
{
	[SourceFile(null)]
	public sealed class ArcPath : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ArcPath(int startX, int startY, int controlX, int controlY, int endX, int endY)
		{
			this.StartX = startX;
			this.StartY = startY;
			this.ControlX = controlX;
			this.ControlY = controlY;
			this.EndX = endX;
			this.EndY = endY;
		}

		/// <summary>
		/// Samples at t = step/80. Each coordinate is ((80−s)²·start + 2(80−s)s·control +
		/// s²·end)/6400, truncated toward zero. Step 0 returns the start point, step 80 the end
		/// point, and step 40 gives (start + 2·control + end)/4. Draw passes elapsed/10 here, which
		/// keeps the step from 0 to 79.
		/// </summary>
		public int[] GetScaledPoint(int step)
		{
			int i = 80 - step;
			int remaining = 80 - step;
			int rest = remaining;
			int x = i * remaining * this.StartX + rest * 160 * step * this.ControlX / 80 + step * step * this.EndX;
			step = rest * rest * this.StartY + rest * 160 * step * this.ControlY / 80 + step * step * this.EndY;
			x /= 6400;
			step /= 6400;
			return new int[]
			{
				x,
				step
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ArcPath()
		{
		}

		/// <summary>
		/// Works the same way as GetScaledPoint but at half resolution: 40 steps and divisor 1600,
		/// so step 20 lands at the midpoint parameter.
		/// </summary>
		public int[] GetPoint(int step)
		{
			int j = 40 - step;
			int remaining = 40 - step;
			int rest = remaining;
			int x = j * remaining * this.StartX + rest * 80 * step * this.ControlX / 40 + step * step * this.EndX;
			step = rest * rest * this.StartY + rest * 80 * step * this.ControlY / 40 + step * step * this.EndY;
			x /= 1600;
			step /= 1600;
			return new int[]
			{
				x,
				step
			};
		}

		public int StartX;

		public int StartY;

		public int ControlX;

		public int ControlY;

		public int EndX;

		public int EndY;
	}
}
