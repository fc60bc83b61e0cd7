// Replaces java.nio.charset.Charset (Java class library as IKVM exposes it): availableCharsets and Java charset names mapped to .NET encodings (the default: file.encoding).
using System.Collections.Generic;
using System.Text;

namespace java.nio.charset
{
	public class Charset : java.lang.Object
	{
		internal static readonly Encoding Utf8 = new UTF8Encoding(false);

		// The default charset: file.encoding, as for Java.
		internal static Encoding DefaultEncoding
		{
			get { return EncodingFor(java.lang.System.getProperty("file.encoding")); }
		}

		private readonly string name;

		private Charset(string name)
		{
			this.name = name;
		}

		// Java charset name (or alias) to a .NET encoding; unknown names throw UnsupportedEncodingException.
		internal static Encoding EncodingFor(string charsetName)
		{
			if (charsetName == null)
			{
				throw new java.lang.NullPointerException("charsetName");
			}
			string key = charsetName.ToUpperInvariant().Replace('_', '-');
			switch (key)
			{
				case "UTF-8":
				case "UTF8":
					return Utf8;
				case "ISO-8859-1":
				case "ISO8859-1":
				case "ISO-LATIN-1":
				case "LATIN1":
					return Encoding.GetEncoding(28591);
				case "US-ASCII":
				case "ASCII":
					return Encoding.ASCII;
				case "UTF-16BE":
				case "UNICODEBIGUNMARKED":
					return new UnicodeEncoding(true, false);
				case "UTF-16LE":
				case "UNICODELITTLEUNMARKED":
					return new UnicodeEncoding(false, false);
			}
			if (key.StartsWith("CP") && key.Length > 2 && char.IsDigit(key[2]))
			{
				key = "windows-" + key.Substring(2);
			}
			try
			{
				return Encoding.GetEncoding(key);
			}
			catch (global::System.ArgumentException)
			{
				throw new java.io.UnsupportedEncodingException(charsetName);
			}
			catch (global::System.NotSupportedException)
			{
				throw new java.io.UnsupportedEncodingException(charsetName);
			}
		}

		private static string JavaName(EncodingInfo info)
		{
			string web = info.Name;
			// Names come from .NET web names, upper-cased except those starting windows- or x-, so
			// the set and spelling follow the .NET encodings present, not Java's canonical charset
			// list.
			return web.StartsWith("windows-") || web.StartsWith("x-") ? web : web.ToUpperInvariant();
		}

		public static java.util.SortedMap availableCharsets()
		{
			SortedNameMap map = new SortedNameMap();
			foreach (EncodingInfo info in Encoding.GetEncodings())
			{
				string javaName = JavaName(info);
				map.Add(javaName, new Charset(javaName));
			}
			return map;
		}

		public override string toString()
		{
			return name;
		}

		// The sorted name -> Charset map availableCharsets returns (case-insensitive order, as Java's).
		private sealed class SortedNameMap : java.lang.Object, java.util.SortedMap
		{
			private readonly SortedDictionary<string, Charset> map = new SortedDictionary<string, Charset>(global::System.StringComparer.OrdinalIgnoreCase);

			internal void Add(string key, Charset value)
			{
				if (!map.ContainsKey(key))
				{
					map.Add(key, value);
				}
			}

			public java.util.Set keySet()
			{
				return new KeySet(new List<string>(map.Keys));
			}
		}

		private sealed class KeySet : java.lang.Object, java.util.Set
		{
			private readonly List<string> keys;

			internal KeySet(List<string> keys)
			{
				this.keys = keys;
			}

			public int size()
			{
				return keys.Count;
			}

			public java.util.Iterator iterator()
			{
				return new KeyIterator(keys);
			}
		}

		private sealed class KeyIterator : java.lang.Object, java.util.Iterator
		{
			private readonly List<string> keys;
			private int index;

			internal KeyIterator(List<string> keys)
			{
				this.keys = keys;
			}

			public bool hasNext()
			{
				return index < keys.Count;
			}

			public object next()
			{
				if (index >= keys.Count)
				{
					throw new java.util.NoSuchElementException();
				}
				return keys[index++];
			}
		}
	}
}
