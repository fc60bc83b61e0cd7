namespace emulator.graphics2D
{
	// An image of the emulator (SWT or AWT flavour): the pixels behind a MIDP Image and the device screen.
	public interface IImage
	{
		IGraphics2D createGraphics();

		int getWidth();

		int getHeight();

		int[] getData();

		void getRGB(int[] rgb, int offset, int scanlength, int x, int y, int width, int height);

		void setRGB(int[] rgb, int offset, int scanlength, int x, int y, int width, int height, bool processAlpha);

		System.Drawing.Bitmap getBitmap();
	}
}
