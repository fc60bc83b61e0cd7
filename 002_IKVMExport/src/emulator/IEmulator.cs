using emulator.graphics2D;

namespace emulator
{
	public interface IEmulator
	{
		IScreen getScreen();

		ILogStream getLogStream();

		IProperty getProperty();

		IImage newImage(int width, int height, bool transparent);

		IImage newImage(int width, int height, bool transparent, int color);

		string getAppProperty(string key);
	}
}
