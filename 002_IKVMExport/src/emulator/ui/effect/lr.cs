/*
 * a(width, height) must run first, because it sizes both wave buffers. Disturbances are added into
 * an array such as the public d. Each a(src, dst) call advances the wave by one step, swaps the
 * two buffers and writes the refracted, shaded image into dst.
 */
using System.Runtime.CompilerServices;

namespace emulator.ui.effect
{
	// Water ripples over an image: two height maps (the wave now and the wave one step before), a disturbance drops a
	// circular dent into the wave, each step spreads the wave, damps it and draws the source image refracted by it.
	public sealed class lr : java.lang.Object
	{
		private int width;

		private int height;

		/// <summary>
		/// This is the older wave. Each step overwrites it with the new wave and then swaps it into
		/// d.
		/// </summary>
		private int[] c;

		public int[] d;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public lr()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a(int width, int height)
		{
			this.width = width;
			this.height = height;
			c = new int[width * height];
			d = new int[width * height];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a(int x, int y, int radius, int depth, int[] wave)
		{
			for (int j = -radius; j <= radius; j++)
			{
				int row = y + j;
				// Edge rows and columns stay untouched, so the step's four-neighbour reads stay
				// inside the array.
				if (row < 1 || row >= height - 1)
				{
					continue;
				}
				for (int i = -radius; i <= radius; i++)
				{
					int column = x + i;
					// A point is inside the circle when i*i + j*j <= radius*radius. With radius 2,
					// offset (1,1) gives 2 and is included, while (2,1) gives 5 and is not.
					if (column >= 1 && column < width - 1 && i * i + j * j <= radius * radius)
					{
						wave[row * width + column] += depth;
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a(int[] src, int[] dst)
		{
			int[] next = c;
			for (int y = 1; y < height - 1; y++)
			{
				for (int x = 1; x < width - 1; x++)
				{
					int index = y * width + x;
					// Half the sum of the four neighbours minus the older value. For example,
					// neighbours of 40 each with an older value of 10 give 160 >> 1 = 80, then 80
					// - 10 = 70.
					int value = (d[index - 1] + d[index + 1] + d[index - width] + d[index + width] >> 1) - next[index];
					// Damps by about 1/32: 70 becomes 68. For negative values, >> rounds down, so
					// -70 becomes -67.
					next[index] = value - (value >> 5);
				}
			}
			c = d;
			d = next;
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					int index = y * width + x;
					int dx = (x > 0 && x < width - 1) ? d[index - 1] - d[index + 1] : 0;
					int dy = (y > 0 && y < height - 1) ? d[index - width] - d[index + width] : 0;
					// The source pixel is offset by an eighth of the slope and clamped to the
					// image. For example, dx 24 at x 0 reads column 3.
					int sx = System.Math.Min(System.Math.Max(x + (dx >> 3), 0), width - 1);
					int sy = System.Math.Min(System.Math.Max(y + (dy >> 3), 0), height - 1);
					dst[index] = Shade(src[sy * width + sx], dx >> 2);
				}
			}
		}

		private static int Shade(int argb, int light)
		{
			int r = System.Math.Min(System.Math.Max(((argb >> 16) & 0xFF) + light, 0), 255);
			int g = System.Math.Min(System.Math.Max(((argb >> 8) & 0xFF) + light, 0), 255);
			int b = System.Math.Min(System.Math.Max((argb & 0xFF) + light, 0), 255);
			return (argb & unchecked((int)0xFF000000)) | r << 16 | g << 8 | b;
		}
	}
}
