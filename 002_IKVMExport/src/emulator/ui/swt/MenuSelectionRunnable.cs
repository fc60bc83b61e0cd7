/*
 * Holds a screen and a widget so that the call screen.a(item) can be passed around as a Runnable
 * and made later.
 */
using org.eclipse.swt.widgets;

namespace emulator.ui.swt
{
	internal sealed class MenuSelectionRunnable : java.lang.Object, java.lang.Runnable
	{
		private EmulatorScreen screen;

		private Widget item;

		internal MenuSelectionRunnable(EmulatorScreen screen, Widget item)
		{
			this.screen = screen;
			this.item = item;
		}

		public void run()
		{
			this.screen.a(this.item);
		}
	}
}
