// Replaces java.lang.Float and java.lang.Double (Java class library as IKVM exposes them): Java parsing and Java's decimal text format ("1.0", E-notation outside 10^-3..10^7).
using System.Globalization;

namespace java.lang
{
	public sealed class Float : Object
	{
		public static float parseFloat(string s)
		{
			// Parses to double and then narrows to float, so the text is rounded twice; Java's
			// parseFloat rounds the decimal text straight to float, and in rare halfway cases the
			// two results differ.
			return (float)Double.ParseJava(s);
		}

		public static string toString(float f)
		{
			if (float.IsNaN(f) || float.IsInfinity(f) || f == 0f)
			{
				return Double.toString(f);
			}
			for (int p = 1; p <= 9; p++)
			{
				string e = f.ToString("E" + (p - 1), CultureInfo.InvariantCulture);
				double parsed;
				if (double.TryParse(e, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed) && (float)parsed == f)
				{
					return Double.FormatJava(e, global::System.Math.Abs(f));
				}
			}
			return Double.FormatJava(f.ToString("E8", CultureInfo.InvariantCulture), global::System.Math.Abs(f));
		}
	}

	public sealed class Double : Object
	{
		internal static double ParseJava(string s)
		{
			if (s == null)
			{
				throw new NullPointerException();
			}
			string t = String.instancehelper_trim(s);
			if (t.Length > 0 && "fFdD".IndexOf(t[t.Length - 1]) >= 0)
			{
				t = t.Substring(0, t.Length - 1);
			}
			switch (t)
			{
				case "NaN":
					return double.NaN;
				case "Infinity":
				case "+Infinity":
					return double.PositiveInfinity;
				case "-Infinity":
					return double.NegativeInfinity;
			}
			double d;
			// A hexadecimal string such as "0x1p3", which Java's parseDouble accepts, fails
			// TryParse here and throws NumberFormatException.
			if (t.Length == 0 || !double.TryParse(t, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out d))
			{
				throw new NumberFormatException("For input string: \"" + s + "\"");
			}
			return d;
		}

		public static string toString(double d)
		{
			if (double.IsNaN(d))
			{
				return "NaN";
			}
			if (double.IsPositiveInfinity(d))
			{
				return "Infinity";
			}
			if (double.IsNegativeInfinity(d))
			{
				return "-Infinity";
			}
			if (d == 0.0)
			{
				return 1.0 / d < 0 ? "-0.0" : "0.0";
			}
			for (int p = 1; p <= 17; p++)
			{
				string e = d.ToString("E" + (p - 1), CultureInfo.InvariantCulture);
				double parsed;
				if (double.TryParse(e, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed) && parsed == d)
				{
					return FormatJava(e, global::System.Math.Abs(d));
				}
			}
			return FormatJava(d.ToString("E16", CultureInfo.InvariantCulture), global::System.Math.Abs(d));
		}

		// From .NET "E" text (shortest digits) to Java's Double/Float.toString layout.
		internal static string FormatJava(string e, double magnitude)
		{
			bool negative = e[0] == '-';
			int ePos = e.IndexOf('E');
			string digits = e.Substring(negative ? 1 : 0, ePos - (negative ? 1 : 0)).Replace(".", "");
			int exp = int.Parse(e.Substring(ePos + 1), CultureInfo.InvariantCulture);
			digits = digits.TrimEnd('0');
			if (digits.Length == 0)
			{
				digits = "0";
			}
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			if (negative)
			{
				sb.Append('-');
			}
			if (magnitude >= 1e-3 && magnitude < 1e7)
			{
				if (exp >= 0)
				{
					string intPart = digits.Length > exp + 1 ? digits.Substring(0, exp + 1) : digits.PadRight(exp + 1, '0');
					string frac = digits.Length > exp + 1 ? digits.Substring(exp + 1) : "0";
					sb.Append(intPart).Append('.').Append(frac);
				}
				else
				{
					sb.Append("0.").Append('0', -exp - 1).Append(digits);
				}
			}
			else
			{
				sb.Append(digits[0]).Append('.').Append(digits.Length > 1 ? digits.Substring(1) : "0").Append('E').Append(exp);
			}
			return sb.ToString();
		}
	}
}
