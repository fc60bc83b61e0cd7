namespace emulator
{
	public interface IProperty
	{
		bool updateController();

		string getDefaultFontName();

		int getFontSmallSize();

		int getFontMediumSize();

		int getFontLargeSize();

		string getRmsFolderPath();
	}
}
