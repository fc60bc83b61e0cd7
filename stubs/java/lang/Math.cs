// Replaces java.lang.Math (Java class library as IKVM exposes it): abs keeps MIN_VALUE as Java does.
namespace java.lang
{
	public static class Math
	{
		public static int abs(int a)
		{
			return a < 0 ? -a : a;
		}

		public static long abs(long a)
		{
			return a < 0 ? -a : a;
		}

		public static float abs(float a)
		{
			return a <= 0f ? 0f - a : a;
		}

		public static int max(int a, int b)
		{
			return a >= b ? a : b;
		}

		public static int min(int a, int b)
		{
			return a <= b ? a : b;
		}
	}
}
