namespace emulator.lcdui
{
	public sealed class HitTester : java.lang.Object
	{
		// Whether (x, y) lies in the rectangle {x, y, width, height}.
		public static bool contains(int[] rect, int x, int y)
		{
			return x >= rect[0] && x < rect[0] + rect[2] && y >= rect[1] && y < rect[1] + rect[3];
		}
	}
}
