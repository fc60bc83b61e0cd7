// Replaces java.io.InputStream (Java class library as IKVM exposes it), plus an internal adapter to System.IO.Stream for the readers.
namespace java.io
{
	public abstract class InputStream : java.lang.Object
	{
		public abstract int read();

		public virtual int read(byte[] b)
		{
			return read(b, 0, b.Length);
		}

		public virtual int read(byte[] b, int off, int len)
		{
			if (b == null)
			{
				throw new java.lang.NullPointerException();
			}
			if (off < 0 || len < 0 || len > b.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			if (len == 0)
			{
				return 0;
			}
			int c = read();
			if (c == -1)
			{
				return -1;
			}
			b[off] = (byte)c;
			int i = 1;
			try
			{
				for (; i < len; i++)
				{
					c = read();
					if (c == -1)
					{
						break;
					}
					b[off + i] = (byte)c;
				}
			}
			catch (IOException)
			{
			}
			return i;
		}

		public virtual int available()
		{
			return 0;
		}

		public virtual void close()
		{
		}
	}

	// Lets .NET readers (StreamReader) read a Java InputStream.
	internal sealed class InputStreamAdapter : global::System.IO.Stream
	{
		private readonly InputStream input;

		internal InputStreamAdapter(InputStream input)
		{
			this.input = input;
		}

		public override bool CanRead
		{
			get { return true; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		public override bool CanWrite
		{
			get { return false; }
		}

		public override long Length
		{
			get { throw new global::System.NotSupportedException(); }
		}

		public override long Position
		{
			get { throw new global::System.NotSupportedException(); }
			set { throw new global::System.NotSupportedException(); }
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			int n = input.read(buffer, offset, count);
			return n < 0 ? 0 : n;
		}

		public override void Flush()
		{
		}

		public override long Seek(long offset, global::System.IO.SeekOrigin origin)
		{
			throw new global::System.NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new global::System.NotSupportedException();
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			throw new global::System.NotSupportedException();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				input.close();
			}
			base.Dispose(disposing);
		}
	}
}
