// Replaces java.lang.StringBuffer (Java class library as IKVM exposes it) on System.Text.StringBuilder, with Java's append overload set.
namespace java.lang
{
	public sealed class StringBuffer : Object
	{
		private readonly global::System.Text.StringBuilder sb;

		public StringBuffer()
		{
			sb = new global::System.Text.StringBuilder(16);
		}

		public StringBuffer(int capacity)
		{
			if (capacity < 0)
			{
				throw new NegativeArraySizeException();
			}
			sb = new global::System.Text.StringBuilder(capacity);
		}

		public StringBuffer(string str)
		{
			sb = new global::System.Text.StringBuilder(str);
		}

		public StringBuffer append(string str)
		{
			sb.Append(str ?? "null");
			return this;
		}

		public StringBuffer append(object obj)
		{
			sb.Append(String.valueOf(obj));
			return this;
		}

		public StringBuffer append(StringBuffer other)
		{
			sb.Append(other == null ? "null" : other.toString());
			return this;
		}

		public StringBuffer append(char[] str)
		{
			sb.Append(str);
			return this;
		}

		public StringBuffer append(char[] str, int offset, int len)
		{
			sb.Append(str, offset, len);
			return this;
		}

		public StringBuffer append(bool b)
		{
			sb.Append(b ? "true" : "false");
			return this;
		}

		public StringBuffer append(char c)
		{
			sb.Append(c);
			return this;
		}

		public StringBuffer append(int i)
		{
			sb.Append(Integer.toString(i));
			return this;
		}

		public StringBuffer append(long l)
		{
			sb.Append(Long.toString(l));
			return this;
		}

		public StringBuffer append(float f)
		{
			sb.Append(Float.toString(f));
			return this;
		}

		public StringBuffer append(double d)
		{
			sb.Append(Double.toString(d));
			return this;
		}

		public int length()
		{
			return sb.Length;
		}

		public void setLength(int newLength)
		{
			if (newLength < 0)
			{
				throw new StringIndexOutOfBoundsException(newLength.ToString());
			}
			if (newLength <= sb.Length)
			{
				sb.Length = newLength;
			}
			else
			{
				sb.Append('\0', newLength - sb.Length);
			}
		}

		public override string toString()
		{
			return sb.ToString();
		}
	}
}
