// Replaces java.io.PrintStream (Java class library as IKVM exposes it): Java's print/println overload set, virtual so System.out dispatches to subclasses.
namespace java.io
{
	public class PrintStream : FilterOutputStream
	{
		private readonly bool autoFlush;
		private bool trouble;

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
			byte[] bytes = java.nio.charset.Charset.Utf8.GetBytes(s);
			lock (this)
			{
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
					trouble = true;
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
					trouble = true;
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
					trouble = true;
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
					trouble = true;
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
					trouble = true;
				}
			}
		}

		public virtual bool checkError()
		{
			flush();
			return trouble;
		}

		public virtual void print(string s)
		{
			Write(s ?? "null", false);
		}

		public virtual void print(object obj)
		{
			Write(java.lang.String.valueOf(obj), false);
		}

		public virtual void print(bool b)
		{
			print(java.lang.String.valueOf(b));
		}

		public virtual void print(char c)
		{
			print(java.lang.String.valueOf(c));
		}

		public virtual void print(int i)
		{
			print(java.lang.String.valueOf(i));
		}

		public virtual void print(long l)
		{
			print(java.lang.String.valueOf(l));
		}

		public virtual void print(float f)
		{
			print(java.lang.String.valueOf(f));
		}

		public virtual void print(double d)
		{
			print(java.lang.String.valueOf(d));
		}

		public virtual void print(char[] s)
		{
			print(new string(s));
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

		public virtual void println(bool x)
		{
			println(java.lang.String.valueOf(x));
		}

		public virtual void println(char x)
		{
			println(java.lang.String.valueOf(x));
		}

		public virtual void println(int x)
		{
			println(java.lang.String.valueOf(x));
		}

		public virtual void println(long x)
		{
			println(java.lang.String.valueOf(x));
		}

		public virtual void println(float x)
		{
			println(java.lang.String.valueOf(x));
		}

		public virtual void println(double x)
		{
			println(java.lang.String.valueOf(x));
		}

		public virtual void println(char[] x)
		{
			println(new string(x));
		}
	}
}
