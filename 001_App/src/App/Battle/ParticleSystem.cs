/*
 * Animates short-lived sparks from a fixed pool of 24 slots. Emit places up to eight particles at
 * one point, one per direction in a rotating cycle of eight, and Render draws, moves and ages
 * every live slot. Render must run once per frame for particles to move and expire. Positions are
 * stored in sixteenths of a pixel, and a slot is free when its age is zero.
 */
using game.platform;

namespace App.Battle
{
	internal sealed class ParticleSystem : global::java.lang.Object
	{
		internal ParticleSystem()
		{
			this.positions = new int[24][];
			this.velocities = new int[24][];
			for (int index = 0; index < 24; index += 1)
			{
				this.positions[index] = new int[2];
				this.velocities[index] = new int[2];
			}
			this.Ages = new int[24];
			this.nextDirection = 0;
			this.BurstCount = 0;
		}
		
		public void Emit(int x, int y)
		{
			int emitted = 0;
			for (int index = 0; index < 24; index += 1)
			{
				if (this.Ages[index] == 0)
				{
					this.positions[index][0] = x << 4;
					this.positions[index][1] = y << 4;
					// The sbyte cast turns stored bytes back into signed steps: byte 206 becomes
					// -50, which is about 3 pixels left per frame.
					this.velocities[index][0] = (sbyte)ParticleSystem.DirectionX[this.nextDirection];
					this.velocities[index][1] = (sbyte)ParticleSystem.DirectionY[this.nextDirection];
					this.Ages[index] = 1;
					this.nextDirection = (this.nextDirection + 1) % 8;
					emitted += 1;
					// BurstCount grows only when all eight particles were placed, so a partial
					// burst into fewer free slots is not counted.
					if (emitted == 8)
					{
						this.BurstCount += 1;
						return;
					}
				}
			}
		}
		
		public void Render()
		{
			for (int index = 0; index < 24; index += 1)
			{
				if (this.Ages[index] > 0)
				{
					vn.me.core.BaseCanvas.Graphics.drawImage(this.Sprite, this.positions[index][0] >> 4, this.positions[index][1] >> 4, 3);
					this.positions[index][0] += this.velocities[index][0];
					this.positions[index][1] += this.velocities[index][1];
					this.Ages[index] += 1;
					// Each particle is drawn at ages 1 through 10, and then its slot is freed for
					// reuse.
					if (this.Ages[index] > 10)
					{
						this.Ages[index] = 0;
					}
				}
			}
		}
		
		private static byte[] DirectionX = unchecked(new byte[]{(byte)0, (byte)50, (byte)0, (byte)(-50), (byte)35, (byte)(-35), (byte)(-35), (byte)35});
		private static byte[] DirectionY = unchecked(new byte[]{(byte)(-50), (byte)0, (byte)50, (byte)0, (byte)35, (byte)35, (byte)(-35), (byte)(-35)});
		private int[][] positions;
		private int[][] velocities;
		internal int[] Ages;
		internal IImage Sprite;
		private int nextDirection;
		internal int BurstCount;
	} // End Class
} // End Namespace
