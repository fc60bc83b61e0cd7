// Replaces java.io.ByteArrayInputStream and java.io.ByteArrayOutputStream (Java class library as IKVM exposes them).
namespace java.io
{
	public class ByteArrayInputStream : InputStream
	{
		protected byte[] buf;
		protected int pos;
		protected int count;

		public ByteArrayInputStream(byte[] buf)
		{
			this.buf = buf;
			count = buf.Length;
		}

		public override int read()
		{
			lock (this)
			{
				return pos < count ? buf[pos++] : -1;
			}
		}

		public override int read(byte[] b, int off, int len)
		{
			lock (this)
			{
				if (off < 0 || len < 0 || len > b.Length - off)
				{
					throw new java.lang.IndexOutOfBoundsException();
				}
				if (pos >= count)
				{
					return -1;
				}
				int avail = count - pos;
				if (len > avail)
				{
					len = avail;
				}
				if (len <= 0)
				{
					return 0;
				}
				global::System.Array.Copy(buf, pos, b, off, len);
				pos += len;
				return len;
			}
		}

		public override int available()
		{
			lock (this)
			{
				return count - pos;
			}
		}
	}

	public class ByteArrayOutputStream : OutputStream
	{
		protected byte[] buf;
		protected int count;

		public ByteArrayOutputStream()
			: this(32)
		{
		}

		public ByteArrayOutputStream(int size)
		{
			if (size < 0)
			{
				throw new java.lang.IllegalArgumentException("Negative initial size: " + size);
			}
			buf = new byte[size];
		}

		private void EnsureCapacity(int minCapacity)
		{
			// A count past int.MaxValue wraps to a negative number, so this test fails and the
			// buffer does not grow. The write then fails with a .NET exception, whereas
			// java.io.ByteArrayOutputStream throws OutOfMemoryError here.
			if (minCapacity > buf.Length)
			{
				byte[] newBuf = new byte[global::System.Math.Max(buf.Length << 1, minCapacity)];
				global::System.Array.Copy(buf, newBuf, count);
				buf = newBuf;
			}
		}

		public override void write(int b)
		{
			lock (this)
			{
				EnsureCapacity(count + 1);
				buf[count++] = (byte)b;
			}
		}

		public override void write(byte[] b, int off, int len)
		{
			lock (this)
			{
				if (off < 0 || len < 0 || len > b.Length - off)
				{
					throw new java.lang.IndexOutOfBoundsException();
				}
				EnsureCapacity(count + len);
				global::System.Array.Copy(b, off, buf, count, len);
				count += len;
			}
		}

		public virtual byte[] toByteArray()
		{
			lock (this)
			{
				byte[] copy = new byte[count];
				global::System.Array.Copy(buf, copy, count);
				return copy;
			}
		}
	}
}
