// Replaces java.io.FileInputStream and java.io.FileOutputStream (Java class library as IKVM exposes them) over System.IO streams.
using System.IO;

namespace java.io
{
	public class FileInputStream : InputStream
	{
		private readonly Stream stream;

		public FileInputStream(string name)
		{
			try
			{
				// A null name raises ArgumentNullException, which is rethrown as is, where Java's
				// FileInputStream throws NullPointerException.
				stream = new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}
			catch (global::System.Exception ex)
			{
				if (ex is System.IO.IOException || ex is global::System.UnauthorizedAccessException)
				{
					throw new java.io.FileNotFoundException(name + " (" + ex.Message + ")");
				}
				throw;
			}
		}

		public FileInputStream(File file)
			: this(file.getPath())
		{
		}

		public override int read()
		{
			try
			{
				return stream.ReadByte();
			}
			catch (System.IO.IOException ex)
			{
				throw new IOException(ex.Message);
			}
		}

		public override int read(byte[] b, int off, int len)
		{
			if (off < 0 || len < 0 || len > b.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			if (len == 0)
			{
				return 0;
			}
			try
			{
				int n = stream.Read(b, off, len);
				return n == 0 ? -1 : n;
			}
			catch (System.IO.IOException ex)
			{
				throw new IOException(ex.Message);
			}
		}

		public override int available()
		{
			return stream.CanSeek ? (int)global::System.Math.Min(int.MaxValue, global::System.Math.Max(0, stream.Length - stream.Position)) : 0;
		}

		public override void close()
		{
			// After close, reads fail with .NET's ObjectDisposedException, not the IOException
			// that Java's stream throws.
			stream.Dispose();
		}
	}

	public class FileOutputStream : OutputStream
	{
		private readonly Stream stream;

		public FileOutputStream(string name)
			: this(name, false)
		{
		}

		public FileOutputStream(string name, bool append)
		{
			try
			{
				stream = new FileStream(name, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite, 1); // unbuffered, as Java writes
			}
			catch (global::System.Exception ex)
			{
				if (ex is System.IO.IOException || ex is global::System.UnauthorizedAccessException)
				{
					throw new java.io.FileNotFoundException(name + " (" + ex.Message + ")");
				}
				throw;
			}
		}

		public FileOutputStream(File file)
			: this(file.getPath(), false)
		{
		}

		// Over an already open .NET stream (standard output / error).
		internal FileOutputStream(Stream stream)
		{
			this.stream = stream;
		}

		public override void write(int b)
		{
			try
			{
				stream.WriteByte((byte)b);
			}
			catch (System.IO.IOException ex)
			{
				throw new IOException(ex.Message);
			}
		}

		public override void write(byte[] b, int off, int len)
		{
			if (off < 0 || len < 0 || len > b.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			try
			{
				stream.Write(b, off, len);
			}
			catch (System.IO.IOException ex)
			{
				throw new IOException(ex.Message);
			}
		}

		public override void flush()
		{
			stream.Flush();
		}

		public override void close()
		{
			stream.Dispose();
		}
	}
}
