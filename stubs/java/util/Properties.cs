// Replaces java.util.Properties (Java class library as IKVM exposes it): Hashtable of strings with Java's .properties load/store format (ISO-8859-1, \uXXXX escapes, continuations, #/! comments).
using System.Runtime.Serialization;
using System.Text;

namespace java.util
{
	public class Properties : Hashtable
	{
		protected Properties defaults;

		public Properties()
		{
		}

		protected Properties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public virtual string getProperty(string key)
		{
			string value = get(key) as string;
			return value == null && defaults != null ? defaults.getProperty(key) : value;
		}

		public virtual string getProperty(string key, string defaultValue)
		{
			string value = getProperty(key);
			return value ?? defaultValue;
		}

		public virtual object setProperty(string key, string value)
		{
			return put(key, value);
		}

		public virtual void load(java.io.InputStream inStream)
		{
			lock (this)
			{
				Load(this, new java.io.InputStreamReader(inStream, "ISO-8859-1"));
			}
		}

		internal static void Load(Hashtable target, java.io.Reader reader)
		{
			StringBuilder text = new StringBuilder();
			char[] buf = new char[4096];
			int n;
			while ((n = reader.read(buf, 0, buf.Length)) > 0)
			{
				text.Append(buf, 0, n);
			}
			string[] lines = text.ToString().Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].TrimStart(' ', '\t', '\f');
				if (line.Length == 0 || line[0] == '#' || line[0] == '!')
				{
					continue;
				}
				while (EndsWithContinuation(line) && i + 1 < lines.Length)
				{
					line = line.Substring(0, line.Length - 1) + lines[++i].TrimStart(' ', '\t', '\f');
				}
				if (EndsWithContinuation(line))
				{
					line = line.Substring(0, line.Length - 1);
				}
				int keyLen = 0;
				bool precedingBackslash = false;
				while (keyLen < line.Length)
				{
					char c = line[keyLen];
					if (!precedingBackslash && (c == '=' || c == ':' || c == ' ' || c == '\t' || c == '\f'))
					{
						break;
					}
					precedingBackslash = c == '\\' && !precedingBackslash;
					keyLen++;
				}
				int valueStart = keyLen;
				while (valueStart < line.Length && (line[valueStart] == ' ' || line[valueStart] == '\t' || line[valueStart] == '\f'))
				{
					valueStart++;
				}
				if (valueStart < line.Length && (line[valueStart] == '=' || line[valueStart] == ':'))
				{
					valueStart++;
					while (valueStart < line.Length && (line[valueStart] == ' ' || line[valueStart] == '\t' || line[valueStart] == '\f'))
					{
						valueStart++;
					}
				}
				target.put(Unescape(line.Substring(0, keyLen)), Unescape(line.Substring(valueStart)));
			}
		}

		private static bool EndsWithContinuation(string line)
		{
			int slashes = 0;
			for (int i = line.Length - 1; i >= 0 && line[i] == '\\'; i--)
			{
				slashes++;
			}
			return slashes % 2 == 1;
		}

		private static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c != '\\' || i + 1 >= s.Length)
				{
					sb.Append(c);
					continue;
				}
				c = s[++i];
				if (c == 'u')
				{
					if (i + 4 >= s.Length)
					{
						throw new java.lang.IllegalArgumentException("Malformed \\uxxxx encoding.");
					}
					sb.Append((char)global::System.Convert.ToInt32(s.Substring(i + 1, 4), 16));
					i += 4;
				}
				else
				{
					sb.Append(c == 't' ? '\t' : c == 'r' ? '\r' : c == 'n' ? '\n' : c == 'f' ? '\f' : c);
				}
			}
			return sb.ToString();
		}

		public virtual void store(java.io.OutputStream @out, string comments)
		{
			StringBuilder sb = new StringBuilder();
			if (comments != null)
			{
				sb.Append('#').Append(Escape(comments, false, true)).Append('\n');
			}
			sb.Append('#').Append(new Date().toString()).Append('\n');
			lock (this)
			{
				for (Enumeration e = keys(); e.hasMoreElements();)
				{
					string key = (string)e.nextElement();
					string value = (string)get(key);
					// Lines end with \n here, while Java's store ends them with the platform line
					// separator.
					sb.Append(Escape(key, true, false)).Append('=').Append(Escape(value, false, false)).Append('\n');
				}
			}
			byte[] bytes = Encoding.GetEncoding("ISO-8859-1").GetBytes(sb.ToString());
			@out.write(bytes, 0, bytes.Length);
			@out.flush();
		}

		private static string Escape(string s, bool escapeSpace, bool comment)
		{
			StringBuilder sb = new StringBuilder(s.Length * 2);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c > 0x3d && c < 0x7f && !comment)
				{
					if (c == '\\')
					{
						sb.Append("\\\\");
					}
					else
					{
						sb.Append(c);
					}
					continue;
				}
				if ((c < 0x20 || c > 0x7e) && !(comment && (c == '\n' || c == '\r')))
				{
					if (!comment && (c == '\t' || c == '\n' || c == '\r' || c == '\f'))
					{
						sb.Append(c == '\t' ? "\\t" : c == '\n' ? "\\n" : c == '\r' ? "\\r" : "\\f");
					}
					else
					{
						sb.Append("\\u").Append(((int)c).ToString("X4"));
					}
					continue;
				}
				if (comment)
				{
					sb.Append(c);
					if (c == '\n' || c == '\r')
					{
						sb.Append('#');
					}
					continue;
				}
				switch (c)
				{
					case ' ':
						sb.Append(i == 0 || escapeSpace ? "\\ " : " ");
						break;
					case '=':
					case ':':
					case '#':
					case '!':
						sb.Append('\\').Append(c);
						break;
					default:
						sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}
	}
}
