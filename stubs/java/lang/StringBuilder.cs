// Replaces java.lang.StringBuilder (Java class library as IKVM exposes it) on System.Text.StringBuilder, with Java's append overload set.
namespace java.lang
{
	public sealed class StringBuilder : Object
	{
		private readonly global::System.Text.StringBuilder sb;

		public StringBuilder()
		{
			sb = new global::System.Text.StringBuilder(16);
		}

		public StringBuilder(int capacity)
		{
			if (capacity < 0)
			{
				throw new NegativeArraySizeException();
			}
			sb = new global::System.Text.StringBuilder(capacity);
		}

		public StringBuilder(string str)
		{
			sb = new global::System.Text.StringBuilder(str);
		}

		public StringBuilder append(string str)
		{
			sb.Append(str ?? "null");
			return this;
		}

		public StringBuilder append(object obj)
		{
			sb.Append(String.valueOf(obj));
			return this;
		}

		public StringBuilder append(StringBuilder other)
		{
			sb.Append(other == null ? "null" : other.toString());
			return this;
		}

		public StringBuilder append(char[] str)
		{
			sb.Append(str);
			return this;
		}

		public StringBuilder append(char[] str, int offset, int len)
		{
			sb.Append(str, offset, len);
			return this;
		}

		public StringBuilder append(bool b)
		{
			sb.Append(b ? "true" : "false");
			return this;
		}

		public StringBuilder append(char c)
		{
			sb.Append(c);
			return this;
		}

		public StringBuilder append(int i)
		{
			sb.Append(Integer.toString(i));
			return this;
		}

		public StringBuilder append(long l)
		{
			sb.Append(Long.toString(l));
			return this;
		}

		public StringBuilder append(float f)
		{
			sb.Append(Float.toString(f));
			return this;
		}

		public StringBuilder append(double d)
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
