// Replaces java.io.Reader, InputStreamReader, FileReader and BufferedReader (Java class library as IKVM exposes them) over System.IO.StreamReader.
namespace java.io
{
	public abstract class Reader : java.lang.Object
	{
		public abstract int read(char[] cbuf, int off, int len);

		public abstract void close();
	}

	public class InputStreamReader : Reader
	{
		private readonly global::System.IO.StreamReader reader;

		public InputStreamReader(InputStream @in)
			: this(@in, java.nio.charset.Charset.DefaultEncoding)
		{
		}

		public InputStreamReader(InputStream @in, string charsetName)
			: this(@in, java.nio.charset.Charset.EncodingFor(charsetName))
		{
		}

		private InputStreamReader(InputStream @in, global::System.Text.Encoding encoding)
		{
			reader = new global::System.IO.StreamReader(new InputStreamAdapter(@in), encoding, false);
		}

		public override int read(char[] cbuf, int off, int len)
		{
			if (len == 0)
			{
				return 0;
			}
			int n = reader.Read(cbuf, off, len);
			return n == 0 ? -1 : n;
		}

		public override void close()
		{
			reader.Dispose();
		}
	}

	public class FileReader : InputStreamReader
	{
		public FileReader(string fileName)
			: base(new FileInputStream(fileName))
		{
		}
	}

	public class BufferedReader : Reader
	{
		private readonly Reader @in;
		private readonly char[] cb = new char[8192];
		private int nChars;
		private int nextChar;
		private bool skipLF;

		public BufferedReader(Reader @in)
		{
			// A null reader is accepted here and fails on first use, where Java's BufferedReader
			// throws NullPointerException at construction.
			this.@in = @in;
		}

		private bool Fill()
		{
			int n = @in.read(cb, 0, cb.Length);
			if (n <= 0)
			{
				return false;
			}
			nChars = n;
			nextChar = 0;
			return true;
		}

		public override int read(char[] cbuf, int off, int len)
		{
			if (len == 0)
			{
				return 0;
			}
			if (nextChar >= nChars && !Fill())
			{
				return -1;
			}
			if (skipLF)
			{
				skipLF = false;
				if (cb[nextChar] == '\n')
				{
					nextChar++;
					if (nextChar >= nChars && !Fill())
					{
						return -1;
					}
				}
			}
			int n = global::System.Math.Min(len, nChars - nextChar);
			global::System.Array.Copy(cb, nextChar, cbuf, off, n);
			nextChar += n;
			return n;
		}

		// A line ends at \n, \r or \r\n; null at end of stream.
		public virtual string readLine()
		{
			global::System.Text.StringBuilder sb = null;
			while (true)
			{
				if (nextChar >= nChars && !Fill())
				{
					return sb != null && sb.Length > 0 ? sb.ToString() : null;
				}
				if (skipLF)
				{
					skipLF = false;
					if (cb[nextChar] == '\n')
					{
						nextChar++;
						continue;
					}
				}
				int start = nextChar;
				while (nextChar < nChars && cb[nextChar] != '\n' && cb[nextChar] != '\r')
				{
					nextChar++;
				}
				if (sb == null)
				{
					sb = new global::System.Text.StringBuilder();
				}
				sb.Append(cb, start, nextChar - start);
				if (nextChar < nChars)
				{
					skipLF = cb[nextChar] == '\r';
					nextChar++;
					return sb.ToString();
				}
			}
		}

		public override void close()
		{
			// No closed state is kept, so buffered characters can still be read afterwards, where
			// Java's BufferedReader throws IOException.
			@in.close();
		}
	}
}
