/*
 * EventQueue paints into the image from getScreenImg, then calls repaint to show it.
 */
using emulator.graphics2D;

namespace emulator
{
	public interface IScreen
	{
		int getWidth();

		int getHeight();

		IImage getScreenImg();

		void repaint();

		void startVibra(long duration);

		void stopVibra();
	}
}
