// Replaces java.io.PrintStream (Java class library as IKVM exposes it): Java's print/println, virtual so System.out dispatches to subclasses.
namespace java.io
{
	public class PrintStream : FilterOutputStream
	{
		private readonly bool autoFlush;

		public PrintStream(OutputStream @out)
			: this(@out, false)
		{
		}

		public PrintStream(OutputStream @out, bool autoFlush)
			: base(@out)
		{
			if (@out == null)
			{
				throw new java.lang.NullPointerException("Null output stream");
			}
			this.autoFlush = autoFlush;
		}

		private void Write(string s, bool newLine)
		{
			if (newLine)
			{
				s += global::System.Environment.NewLine;
			}
			// The text is always encoded as UTF-8, where Java's PrintStream uses the platform
			// default charset.
			byte[] bytes = java.nio.charset.Charset.Utf8.GetBytes(s);
			lock (this)
			{
				// Failures are dropped with no error flag kept, where Java's PrintStream records
				// one for checkError.
				try
				{
					@out.write(bytes, 0, bytes.Length);
					if (autoFlush && (newLine || s.IndexOf('\n') >= 0))
					{
						@out.flush();
					}
				}
				catch (IOException)
				{
				}
			}
		}

		public override void write(int b)
		{
			lock (this)
			{
				try
				{
					@out.write(b);
					if (b == '\n' && autoFlush)
					{
						@out.flush();
					}
				}
				catch (IOException)
				{
				}
			}
		}

		public override void write(byte[] buf, int off, int len)
		{
			lock (this)
			{
				try
				{
					@out.write(buf, off, len);
					if (autoFlush)
					{
						@out.flush();
					}
				}
				catch (IOException)
				{
				}
			}
		}

		public override void flush()
		{
			lock (this)
			{
				try
				{
					@out.flush();
				}
				catch (IOException)
				{
				}
			}
		}

		public override void close()
		{
			lock (this)
			{
				try
				{
					@out.close();
				}
				catch (IOException)
				{
				}
			}
		}

		public virtual void print(string s)
		{
			Write(s ?? "null", false);
		}

		public virtual void print(object obj)
		{
			Write(java.lang.String.valueOf(obj), false);
		}

		public virtual void println()
		{
			Write("", true);
		}

		public virtual void println(string x)
		{
			Write(x ?? "null", true);
		}

		public virtual void println(object x)
		{
			Write(java.lang.String.valueOf(x), true);
		}

		public virtual void println(long x)
		{
			println(java.lang.String.valueOf(x));
		}
	}
}
