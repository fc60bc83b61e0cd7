// Replaces java.lang.AbstractStringBuilder (Java class library as IKVM exposes it), the base of StringBuilder and StringBuffer,
// on System.Text.StringBuilder, with Java's append overload set; append returns the subclass T.
namespace java.lang
{
	public abstract class AbstractStringBuilder<T> : Object where T : AbstractStringBuilder<T>
	{
		private readonly global::System.Text.StringBuilder sb;

		internal AbstractStringBuilder(int capacity)
		{
			if (capacity < 0)
			{
				throw new NegativeArraySizeException();
			}
			sb = new global::System.Text.StringBuilder(capacity);
		}

		internal AbstractStringBuilder(string str)
		{
			// A null str gives an empty builder under System.Text.StringBuilder, where Java's
			// StringBuilder(String) throws NullPointerException.
			sb = new global::System.Text.StringBuilder(str);
		}

		public T append(string str)
		{
			sb.Append(str ?? "null");
			return (T)this;
		}

		public T append(object obj)
		{
			sb.Append(String.valueOf(obj));
			return (T)this;
		}

		public T append(bool b)
		{
			sb.Append(b ? "true" : "false");
			return (T)this;
		}

		public T append(char c)
		{
			sb.Append(c);
			return (T)this;
		}

		public T append(int i)
		{
			sb.Append(Integer.toString(i));
			return (T)this;
		}

		public T append(long l)
		{
			sb.Append(Long.toString(l));
			return (T)this;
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
