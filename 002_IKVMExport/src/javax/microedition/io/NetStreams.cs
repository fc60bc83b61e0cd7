/*
 * Adapts a .NET Stream to Java's InputStream and OutputStream. A .NET IOException from a read or
 * write is rethrown as a java.io.IOException with the same message. Flush and close pass straight
 * to the wrapped stream.
 */
namespace javax.microedition.io
{
	// Java streams over the .NET streams of a socket or an HTTP exchange.
	internal sealed class NetInputStream : java.io.InputStream
	{
		private readonly System.IO.Stream stream;

		internal NetInputStream(System.IO.Stream stream)
		{
			this.stream = stream;
		}

		public override int read()
		{
			try
			{
				return this.stream.ReadByte();
			}
			catch (System.IO.IOException ex)
			{
				throw new java.io.IOException(ex.Message);
			}
		}

		public override int read(byte[] b, int off, int len)
		{
			// A zero-length request returns 0 without reading. That leaves a 0 from Read below to
			// mean only end of stream.
			if (len == 0)
			{
				return 0;
			}
			try
			{
				int n = this.stream.Read(b, off, len);
				// .NET signals end of stream with 0 bytes, which Java reports as -1.
				return (n == 0) ? -1 : n;
			}
			catch (System.IO.IOException ex)
			{
				throw new java.io.IOException(ex.Message);
			}
			catch (System.ObjectDisposedException ex)
			{
				throw new java.io.IOException(ex.Message);
			}
		}

		public override void close()
		{
			this.stream.Close();
		}
	}

	internal sealed class NetOutputStream : java.io.OutputStream
	{
		private readonly System.IO.Stream stream;

		internal NetOutputStream(System.IO.Stream stream)
		{
			this.stream = stream;
		}

		public override void write(int b)
		{
			// The single byte goes through the array path so that errors are translated the same
			// way. The cast keeps the low 8 bits, so 0x1FF writes 0xFF.
			this.write(new byte[] { (byte)b }, 0, 1);
		}

		public override void write(byte[] b, int off, int len)
		{
			try
			{
				this.stream.Write(b, off, len);
			}
			catch (System.IO.IOException ex)
			{
				throw new java.io.IOException(ex.Message);
			}
			catch (System.ObjectDisposedException ex)
			{
				throw new java.io.IOException(ex.Message);
			}
		}

		public override void flush()
		{
			this.stream.Flush();
		}

		public override void close()
		{
			this.stream.Close();
		}
	}
}
