/*
 * Services of the running emulator, as returned by Emulator.getEmulator; EventQueue uses its
 * screen and log stream.
 */
using emulator.graphics2D;

namespace emulator
{
	public interface IEmulator
	{
		IScreen getScreen();

		ILogStream getLogStream();

		IProperty getProperty();

		emulator.graphics3D.IGraphics3D getGraphics3D();

		IImage newImage(int width, int height, bool transparent, int color);

		string getAppProperty(string key);
	}
}
