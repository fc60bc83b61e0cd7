/*
 * Keeps a caret's position in unscaled coordinates and the current scale. Both setters multiply
 * through that scale before placing or sizing the Caret, and the static accessors expose the
 * fields.
 */
using org.eclipse.swt.widgets;

namespace emulator.ui.swt
{
	public sealed class ad : java.lang.Object
	{
		private Caret caret;

		private int x;

		private int y;

		private float scale;

		internal static Caret ivp(ad caret)
		{
			return caret.caret;
		}

		internal static float ivq(ad caret)
		{
			return caret.scale;
		}

		internal static int a(ad caret)
		{
			return caret.x;
		}

		internal static int b(ad caret)
		{
			return caret.y;
		}

		public void a(float scale)
		{
			this.scale = scale;
			// At scale 1.5 the caret is max(1, 3) = 3 wide and 24 high; below scale 0.5, (int)(2f
			// * scale) is 0, so max keeps the width at 1.
			this.caret.setSize(java.lang.Math.max(1, (int)(2f * scale)), (int)(16f * scale));
			this.caret.setLocation((int)((float)this.x * scale), (int)((float)this.y * scale));
		}

		public void a(int x, int y)
		{
			this.x = x;
			this.y = y;
			this.caret.setLocation((int)((float)x * this.scale), (int)((float)y * this.scale));
		}
	}
}
