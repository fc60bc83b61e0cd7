namespace javax.microedition.lcdui
{
	/// <summary>
	/// Choice types 1 to 4 and fit policies 0 to 2, which ChoiceGroup checks against.
	/// </summary>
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
			public const int TEXT_WRAP_OFF = 2;
		}
	}
}
