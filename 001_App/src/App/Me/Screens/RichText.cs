/*
 * Measures, wraps and draws single-font text. Glyph widths come either from a bitmap font (a
 * character set, per-character widths, a line height and a spacing) or from a native IFont when
 * one is set. MeasureWidth counts each listed smiley code as a fixed SmileyGap. WrapText calls
 * MeasureWidth repeatedly to split text into lines no wider than a limit.
 */
using System.Runtime.CompilerServices;
using game.platform;
using IKVM.Runtime;
using java.util;
using App.Widgets.Animation;

namespace App.Me.Screens
{
	public sealed partial class RichText : java.lang.Object
	{
		public static string[] Smileys;

		/// <summary>
		/// Width counted for each smiley code that MeasureWidth finds, in place of the code's own
		/// characters.
		/// </summary>
		public static int SmileyGap;

		private static string[] smileyNames;

		private static IImage[] smileyImages;

		public static bool UseSmileys;

		public static IImage SmileyIcon;

		private IImage image;

		private string charset;

		/// <summary>
		/// Indexed by the character's position in charset and read as signed bytes, so stored
		/// values above 127 count as negative.
		/// </summary>
		private byte[] charWidths;

		private int[] charOffsets;

		private int lineHeight;

		/// <summary>
		/// Added between adjacent characters, never after the last one.
		/// </summary>
		private int charSpacing;

		private bool active;

		private IFont nativeFont;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetHeight()
		{
			if (nativeFont == null)
			{
				return lineHeight;
			}
			return nativeFont.getHeight();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int MeasureWidth(string str)
		{
			try
			{
				// Splits around the first code found, in array order, and recurses on both sides,
				// so every code is counted; "a:)b" measures as width("a") + SmileyGap +
				// width("b").
				if (UseSmileys && SmileyIcon != null && Smileys != null)
				{
					for (int i = 0; i < Smileys.Length; i++)
					{
						string text = Smileys[i];
						int num = java.lang.String.instancehelper_indexOf(str, text);
						if (num >= 0)
						{
							string text2 = java.lang.String.instancehelper_substring(str, 0, num);
							string text3 = java.lang.String.instancehelper_substring(str, num + java.lang.String.instancehelper_length(text), java.lang.String.instancehelper_length(str));
							return 0 + MeasureWidth(text2) + SmileyGap + MeasureWidth(text3);
						}
					}
				}
				if (nativeFont == null)
				{
					int num2 = 0;
					int num3 = java.lang.String.instancehelper_length(str);
					for (int j = 0; j < num3; j++)
					{
						// Characters missing from charset take the width at index 0; "ab" with
						// widths 5 and 6 and spacing 1 gives 5 + 1 + 6 = 12.
						int num4 = java.lang.String.instancehelper_indexOf(charset, java.lang.String.instancehelper_charAt(str, j));
						if (num4 == -1)
						{
							num4 = 0;
						}
						num2 += (sbyte)charWidths[num4] + ((j >= num3 - 1) ? 0 : charSpacing);
					}
					return num2;
				}
				return nativeFont.stringWidth(str);
			}
			catch (System.Exception ex)
			{
				// Only Java exceptions are swallowed: the string is printed and 0 returned. Others
				// are rethrown.
				if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.NoRemapping) == null)
				{
					throw;
				}
				java.lang.System.@out.println(str);
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string[] WrapText(string str, int i)
		{
			Vector vector = new Vector();
			int num = 0;
			int num2 = java.lang.String.instancehelper_length(str);
			int num3 = 0;
			while (num < num2)
			{
				int num4 = num;
				int num5;
				for (num5 = -1; num4 < num2; num4++)
				{
					// The first character of a line is never measured, so a line holds at least
					// one character even if it alone is wider than i.
					if (num4 > num && MeasureWidth(java.lang.String.instancehelper_substring(str, num, num4 + 1)) > i)
					{
						if (num5 != -1)
						{
							break;
						}
						num5 = num4;
						break;
					}
					if (java.lang.String.instancehelper_charAt(str, num4) == ' ')
					{
						num5 = num4;
					}
					else if (java.lang.String.instancehelper_charAt(str, num4) == '\n')
					{
						num5 = num4;
						break;
					}
				}
				// At the end of the string the rest is taken whole. Otherwise the line ends at the
				// break point when it lies past the line start.
				num = ((num4 != num2 && num5 > num) ? num5 : num4);
				vector.addElement(java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(str, num3, num)));
				if (num >= 0 && num < num2 && java.lang.String.instancehelper_charAt(str, num) == '\n')
				{
					num++;
				}
				num3 = num;
			}
			string[] array = new string[vector.size()];
			vector.copyInto(array);
			return array;
		}

		public RichText(string str, byte[] barr, int i1, IImage ii, int i2)
		{
			active = true;
			charset = str;
			charWidths = barr;
			lineHeight = i1;
			charSpacing = i2;
			image = ii;
		}

		/// <summary>
		/// Shares the source's charset and width arrays; only the image goes through
		/// CachedDrawing.TintImage with i.
		/// </summary>
		public RichText(RichText o, int i)
		{
			active = true;
			charset = o.charset;
			charWidths = o.charWidths;
			lineHeight = o.lineHeight;
			charSpacing = o.charSpacing;
			image = CachedDrawing.TintImage(o.image, i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Draw(IGraphics ig, string str, int i1, int i2)
		{
			// Both branches pass a last argument of 0; the native-font branch first sets colour
			// 20.
			if (nativeFont == null)
			{
				Draw(ig, str, i1, i2, 0);
				return;
			}
			ig.setColor(20);
			Draw(ig, str, i1, i2, 0);
		}

		static RichText()
		{
			Smileys = new string[]
			{
				":D", ":P", ":)", ":@", "(c)", "/--", "(w)", "(b)", ":(", "(d)",
				"(s)", "8|", "(y)", "(n)", ":*", "U-", "(l)", ":S", "(?)", ":zZ",
				"(B)", "(h)", "(u)", "@^", "@-"
			};
			smileyNames = null;
			smileyImages = null;
			UseSmileys = true;
		}
	}
}
