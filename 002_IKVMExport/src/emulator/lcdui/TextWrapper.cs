using javax.microedition.lcdui;

namespace emulator.lcdui
{
	public sealed class TextWrapper : java.lang.Object
	{
		// Breaks text into lines no wider than firstWidth (first line) and width (the others), at spaces where it can and at '\n'.
		public static string[] wrap(string text, Font font, int firstWidth, int width)
		{
			java.util.Vector lines = new java.util.Vector();
			int max = firstWidth;
			int start = 0;
			while (start < text.Length)
			{
				int end = start;
				int lastSpace = -1;
				while (end < text.Length && text[end] != '\n')
				{
					if (end > start && font.stringWidth(text.Substring(start, end - start + 1)) > max)
					{
						break;
					}
					if (text[end] == ' ')
					{
						lastSpace = end;
					}
					end++;
				}
				if (end < text.Length && text[end] != '\n' && lastSpace > start)
				{
					end = lastSpace + 1;
				}
				lines.addElement(text.Substring(start, end - start).TrimEnd(' '));
				start = (end < text.Length && text[end] == '\n') ? end + 1 : end;
				max = width;
			}
			string[] result = new string[lines.size()];
			lines.copyInto(result);
			return result;
		}
	}
}
