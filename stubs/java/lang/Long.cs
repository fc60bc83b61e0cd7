// Replaces java.lang.Long (Java class library as IKVM exposes it): strict, culture-invariant parsing throwing NumberFormatException.
namespace java.lang
{
	public sealed class Long : Object
	{
		public static long parseLong(string s)
		{
			return ParseStrict(s, 10, long.MinValue, long.MaxValue);
		}

		public static string toString(long l)
		{
			return l.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
		}

		// Java's parse: optional sign, then only digits of the radix (no whitespace), range-checked.
		internal static long ParseStrict(string s, int radix, long min, long max)
		{
			if (s == null)
			{
				throw new NumberFormatException("null");
			}
			int i = 0;
			bool negative = false;
			if (s.Length > 0 && (s[0] == '-' || s[0] == '+'))
			{
				negative = s[0] == '-';
				i = 1;
			}
			if (i >= s.Length)
			{
				throw new NumberFormatException("For input string: \"" + s + "\"");
			}
			decimal result = 0;
			decimal limit = negative ? -(decimal)min : max;
			for (; i < s.Length; i++)
			{
				int digit = Digit(s[i], radix);
				if (digit < 0)
				{
					throw new NumberFormatException("For input string: \"" + s + "\"");
				}
				result = result * radix + digit;
				if (result > limit)
				{
					throw new NumberFormatException("For input string: \"" + s + "\"");
				}
			}
			return (long)(negative ? -result : result);
		}

		private static int Digit(char c, int radix)
		{
			int d;
			// Only ASCII 0-9, a-z and A-Z count as digits here; Java's parsing, through
			// Character.digit, also accepts other Unicode decimal digits.
			if (c >= '0' && c <= '9')
			{
				d = c - '0';
			}
			else if (c >= 'a' && c <= 'z')
			{
				d = c - 'a' + 10;
			}
			else if (c >= 'A' && c <= 'Z')
			{
				d = c - 'A' + 10;
			}
			else
			{
				return -1;
			}
			return d < radix ? d : -1;
		}
	}
}
