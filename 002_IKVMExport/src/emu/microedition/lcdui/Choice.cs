namespace javax.microedition.lcdui
{
	public interface Choice
	{
		// The interface's constants, as IKVM exposes them.
		public static class __Fields
		{
			public const int EXCLUSIVE = 1;
			public const int MULTIPLE = 2;
			public const int IMPLICIT = 3;
			public const int POPUP = 4;
			public const int TEXT_WRAP_DEFAULT = 0;
			public const int TEXT_WRAP_ON = 1;
			public const int TEXT_WRAP_OFF = 2;
		}

		int append(string stringPart, Image imagePart);

		void delete(int elementNum);

		void deleteAll();

		int getFitPolicy();

		Font getFont(int elementNum);

		Image getImage(int elementNum);

		int getSelectedFlags(bool[] selectedArray_return);

		int getSelectedIndex();

		string getString(int elementNum);

		void insert(int elementNum, string stringPart, Image imagePart);

		bool isSelected(int elementNum);

		void set(int elementNum, string stringPart, Image imagePart);

		void setFitPolicy(int fitPolicy);

		void setFont(int elementNum, Font font);

		void setSelectedFlags(bool[] selectedArray);

		void setSelectedIndex(int elementNum, bool selected);

		int size();
	}
}
