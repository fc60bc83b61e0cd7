// Replaces java.io.FilterInputStream and java.io.FilterOutputStream (Java class library as IKVM exposes them).
namespace java.io
{
	public class FilterInputStream : InputStream
	{
		protected volatile InputStream @in;

		protected FilterInputStream(InputStream @in)
		{
			this.@in = @in;
		}

		public override int read()
		{
			return @in.read();
		}

		public override int read(byte[] b)
		{
			return read(b, 0, b.Length);
		}

		public override int read(byte[] b, int off, int len)
		{
			return @in.read(b, off, len);
		}

		public override int available()
		{
			return @in.available();
		}

		public override void close()
		{
			@in.close();
		}
	}

	public class FilterOutputStream : OutputStream
	{
		protected OutputStream @out;

		public FilterOutputStream(OutputStream @out)
		{
			this.@out = @out;
		}

		public override void write(int b)
		{
			@out.write(b);
		}

		public override void write(byte[] b)
		{
			write(b, 0, b.Length);
		}

		public override void write(byte[] b, int off, int len)
		{
			// The bytes are passed on in one call with no bounds check, where Java's
			// FilterOutputStream checks the bounds and writes byte by byte.
			@out.write(b, off, len);
		}

		public override void flush()
		{
			@out.flush();
		}

		public override void close()
		{
			try
			{
				flush();
			}
			catch (IOException)
			{
			}
			@out.close();
		}
	}
}
