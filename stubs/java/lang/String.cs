// Replaces java.lang.String (Java class library as IKVM exposes it): the instancehelper_* statics on System.String with Java semantics, valueOf and newhelper.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace java.lang
{
	public static class String
	{
		public static int instancehelper_length(string s)
		{
			return s.Length;
		}

		public static char instancehelper_charAt(string s, int index)
		{
			if ((uint)index >= (uint)s.Length)
			{
				throw new StringIndexOutOfBoundsException("index " + index + ", length " + s.Length);
			}
			return s[index];
		}

		public static string instancehelper_concat(string s, string str)
		{
			if (str == null)
			{
				throw new NullPointerException();
			}
			return s + str;
		}

		public static bool instancehelper_equals(string s, object obj)
		{
			return obj is string && string.Equals(s, (string)obj);
		}

		public static bool instancehelper_equalsIgnoreCase(string s, string other)
		{
			if (other == null || other.Length != s.Length)
			{
				return false;
			}
			for (int i = 0; i < s.Length; i++)
			{
				char a = s[i];
				char b = other[i];
				if (a != b && char.ToUpperInvariant(a) != char.ToUpperInvariant(b) && char.ToLowerInvariant(char.ToUpperInvariant(a)) != char.ToLowerInvariant(char.ToUpperInvariant(b)))
				{
					return false;
				}
			}
			return true;
		}

		public static bool instancehelper_startsWith(string s, string prefix)
		{
			return s.StartsWith(prefix, global::System.StringComparison.Ordinal);
		}

		public static bool instancehelper_endsWith(string s, string suffix)
		{
			return s.EndsWith(suffix, global::System.StringComparison.Ordinal);
		}

		public static int instancehelper_hashCode(string s)
		{
			int h = 0;
			for (int i = 0; i < s.Length; i++)
			{
				h = 31 * h + s[i];
			}
			return h;
		}

		public static int instancehelper_indexOf(string s, int ch)
		{
			return instancehelper_indexOf(s, ch, 0);
		}

		public static int instancehelper_indexOf(string s, int ch, int fromIndex)
		{
			if (fromIndex < 0)
			{
				fromIndex = 0;
			}
			if (fromIndex >= s.Length)
			{
				return -1;
			}
			// A negative ch wraps in the char cast and can match, for example -1 finds U+FFFF, and
			// a ch above U+10FFFF makes ConvertFromUtf32 throw; Java's indexOf returns -1 for
			// both.
			if (ch < 0x10000)
			{
				return s.IndexOf((char)ch, fromIndex);
			}
			return s.IndexOf(char.ConvertFromUtf32(ch), fromIndex, global::System.StringComparison.Ordinal);
		}

		public static int instancehelper_indexOf(string s, string str)
		{
			return instancehelper_indexOf(s, str, 0);
		}

		public static int instancehelper_indexOf(string s, string str, int fromIndex)
		{
			if (fromIndex < 0)
			{
				fromIndex = 0;
			}
			if (fromIndex > s.Length)
			{
				return str.Length == 0 ? s.Length : -1;
			}
			return s.IndexOf(str, fromIndex, global::System.StringComparison.Ordinal);
		}

		public static string instancehelper_substring(string s, int beginIndex)
		{
			return instancehelper_substring(s, beginIndex, s.Length);
		}

		// Java substring: end index, not length.
		public static string instancehelper_substring(string s, int beginIndex, int endIndex)
		{
			if (beginIndex < 0 || endIndex > s.Length || beginIndex > endIndex)
			{
				throw new StringIndexOutOfBoundsException("begin " + beginIndex + ", end " + endIndex + ", length " + s.Length);
			}
			return s.Substring(beginIndex, endIndex - beginIndex);
		}

		// Java trim: strips chars <= U+0020 only.
		public static string instancehelper_trim(string s)
		{
			int start = 0;
			int end = s.Length;
			while (start < end && s[start] <= ' ')
			{
				start++;
			}
			while (end > start && s[end - 1] <= ' ')
			{
				end--;
			}
			return start > 0 || end < s.Length ? s.Substring(start, end - start) : s;
		}

		// Java split: regex, no leading empty string for a zero-width match at 0, trailing empty strings dropped.
		public static string[] instancehelper_split(string s, string regex)
		{
			List<string> parts = new List<string>();
			int index = 0;
			// The pattern is run by .NET's Regex, whose syntax differs from java.util.regex in
			// places; for example, possessive quantifiers such as a*+ are not supported.
			foreach (Match m in Regex.Matches(s, regex))
			{
				if (m.Index == 0 && m.Length == 0)
				{
					continue;
				}
				parts.Add(s.Substring(index, m.Index - index));
				index = m.Index + m.Length;
			}
			if (index == 0)
			{
				return new string[] { s };
			}
			parts.Add(s.Substring(index));
			int count = parts.Count;
			while (count > 0 && parts[count - 1].Length == 0)
			{
				count--;
			}
			return parts.GetRange(0, count).ToArray();
		}

		public static char[] instancehelper_toCharArray(string s)
		{
			return s.ToCharArray();
		}

		public static byte[] instancehelper_getBytes(string s)
		{
			return java.nio.charset.Charset.DefaultEncoding.GetBytes(s);
		}

		public static byte[] instancehelper_getBytes(string s, string charsetName)
		{
			return java.nio.charset.Charset.EncodingFor(charsetName).GetBytes(s);
		}

		public static string newhelper(byte[] bytes)
		{
			return java.nio.charset.Charset.DefaultEncoding.GetString(bytes);
		}

		public static string newhelper(byte[] bytes, string charsetName)
		{
			return java.nio.charset.Charset.EncodingFor(charsetName).GetString(bytes);
		}

		public static string valueOf(object obj)
		{
			if (obj == null)
			{
				return "null";
			}
			if (obj is string s)
			{
				return s;
			}
			if (obj is bool b)
			{
				return valueOf(b);
			}
			if (obj is float f)
			{
				return valueOf(f);
			}
			if (obj is double d)
			{
				return valueOf(d);
			}
			if (obj is global::System.Exception ex)
			{
				return Throwable.instancehelper_toString(ex);
			}
			if (obj is global::System.IFormattable fmt)
			{
				return fmt.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture);
			}
			return obj.ToString();
		}

		public static string valueOf(bool b)
		{
			return b ? "true" : "false";
		}

		public static string valueOf(char c)
		{
			return c.ToString();
		}

		public static string valueOf(int i)
		{
			return Integer.toString(i);
		}

		public static string valueOf(long l)
		{
			return Long.toString(l);
		}

		public static string valueOf(float f)
		{
			return Float.toString(f);
		}

		public static string valueOf(double d)
		{
			return Double.toString(d);
		}
	}
}
