// Replaces java.util.Random (Java class library as IKVM exposes it) with Java's own 48-bit linear congruential generator.
using System.Threading;

namespace java.util
{
	public class Random : java.lang.Object
	{
		private const long Multiplier = 0x5DEECE66DL;
		private const long Addend = 0xBL;
		private const long Mask = (1L << 48) - 1;

		private static long seedUniquifier = 8682522807148012L;

		private long seed;

		public Random()
			: this(NextSeedUniquifier() ^ global::System.Diagnostics.Stopwatch.GetTimestamp())
		{
		}

		public Random(long seed)
		{
			setSeed(seed);
		}

		private static long NextSeedUniquifier()
		{
			while (true)
			{
				long current = Interlocked.Read(ref seedUniquifier);
				long next = current * 181783497276652981L;
				if (Interlocked.CompareExchange(ref seedUniquifier, next, current) == current)
				{
					return next;
				}
			}
		}

		public virtual void setSeed(long seed)
		{
			lock (this)
			{
				this.seed = (seed ^ Multiplier) & Mask;
			}
		}

		protected virtual int next(int bits)
		{
			lock (this)
			{
				seed = (seed * Multiplier + Addend) & Mask;
				return (int)((ulong)seed >> (48 - bits));
			}
		}

		public virtual int nextInt()
		{
			return next(32);
		}
	}
}
