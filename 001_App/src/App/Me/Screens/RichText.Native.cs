/*
 * Draws a string with a RichText that either wraps a native IFont and colour or cuts glyphs from a
 * bitmap strip. Draw first moves (x, y) from the anchor point to the top-left corner. It then
 * splits the string at the first smiley it finds and recurses on each side. Only text with no
 * smileys left is drawn, either with the native font or glyph by glyph.
 */
using System.Runtime.CompilerServices;
using game.platform;

namespace App.Me.Screens
{
	// The part of RichText that draws: a native font (the bitmap fonts are missing art) or a bitmap strip.
	public sealed partial class RichText
	{
		private int nativeColor;

		/// <summary>
		/// The native-font form: with a non-null font, Draw always takes the native branch and sets
		/// nativeColor before each string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RichText(IFont font, int color)
		{
			active = true;
			nativeFont = font;
			nativeColor = color;
		}

		// Draws str with its anchor point at (x, y): 1 centre, 8 right, 2 middle, 32 bottom (0 is top left).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Draw(IGraphics ig, string str, int x, int y, int anchor)
		{
			if (str == null)
			{
				return;
			}
			// Centre wins if both horizontal bits are set: a 40-pixel string centred at x=100
			// starts at 80.
			if ((anchor & 1) != 0)
			{
				x -= MeasureWidth(str) >> 1;
			}
			else if ((anchor & 8) != 0)
			{
				x -= MeasureWidth(str);
			}
			if ((anchor & 2) != 0)
			{
				y -= GetHeight() >> 1;
			}
			else if ((anchor & 32) != 0)
			{
				y -= GetHeight();
			}
			// The first Smileys entry found decides the split. Both sides are redrawn with anchor
			// 0 so they are not re-anchored. The text after the smiley recurses, which handles any
			// further smileys.
			if (UseSmileys && SmileyIcon != null && Smileys != null)
			{
				for (int i = 0; i < Smileys.Length; i++)
				{
					int index = java.lang.String.instancehelper_indexOf(str, Smileys[i]);
					if (index >= 0)
					{
						string before = java.lang.String.instancehelper_substring(str, 0, index);
						string after = java.lang.String.instancehelper_substring(str, index + java.lang.String.instancehelper_length(Smileys[i]));
						Draw(ig, before, x, y, 0);
						x += MeasureWidth(before);
						ig.drawRegion(SmileyIcon, i * SmileyGap, 0, SmileyGap, SmileyGap, 0, x, y, 20);
						Draw(ig, after, x + SmileyGap, y, 0);
						return;
					}
				}
			}
			if (nativeFont != null)
			{
				ig.setColor(nativeColor);
				ig.setFont(nativeFont);
				ig.drawString(str, x, y, 20);
				return;
			}
			// Built on the first bitmap draw and kept: widths 5, 3, 4 give offsets 0, 5, 8.
			if (charOffsets == null)
			{
				charOffsets = new int[charWidths.Length];
				for (int i = 1; i < charWidths.Length; i++)
				{
					charOffsets[i] = charOffsets[i - 1] + (sbyte)charWidths[i - 1];
				}
			}
			int length = java.lang.String.instancehelper_length(str);
			for (int i = 0; i < length; i++)
			{
				int index = java.lang.String.instancehelper_indexOf(charset, java.lang.String.instancehelper_charAt(str, i));
				// Characters missing from charset draw glyph 0.
				if (index == -1)
				{
					index = 0;
				}
				int width = (sbyte)charWidths[index];
				ig.drawRegion(image, charOffsets[index], 0, width, lineHeight, 0, x, y, 20);
				x += width + charSpacing;
			}
		}
	}
}
