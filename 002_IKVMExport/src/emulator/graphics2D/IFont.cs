namespace emulator.graphics2D
{
	// A font of the emulator (SWT or AWT flavour) behind a MIDP Font.
	public interface IFont
	{
		int getHeight();

		int getAscent();

		int stringWidth(string str);

		System.Drawing.Font getNativeFont();
	}
}
