// Replaces java.io.DataOutputStream (Java class library as IKVM exposes it): big-endian primitives and Java's modified UTF-8 writeUTF.
namespace java.io
{
	public class DataOutputStream : FilterOutputStream
	{
		protected int written;

		private readonly byte[] writeBuffer = new byte[8];

		public DataOutputStream(OutputStream @out)
			: base(@out)
		{
		}

		public override void write(int b)
		{
			@out.write(b);
			// The count simply wraps past int.MaxValue, where Java's DataOutputStream pins it at
			// Integer.MAX_VALUE.
			written++;
		}

		public override void write(byte[] b, int off, int len)
		{
			@out.write(b, off, len);
			written += len;
		}

		public override void flush()
		{
			@out.flush();
		}

		public void writeBoolean(bool v)
		{
			write(v ? 1 : 0);
		}

		public void writeByte(int v)
		{
			write(v);
		}

		public void writeShort(int v)
		{
			writeBuffer[0] = (byte)(v >> 8);
			writeBuffer[1] = (byte)v;
			write(writeBuffer, 0, 2);
		}

		public void writeInt(int v)
		{
			writeBuffer[0] = (byte)(v >> 24);
			writeBuffer[1] = (byte)(v >> 16);
			writeBuffer[2] = (byte)(v >> 8);
			writeBuffer[3] = (byte)v;
			write(writeBuffer, 0, 4);
		}

		public void writeLong(long v)
		{
			for (int i = 0; i < 8; i++)
			{
				writeBuffer[i] = (byte)(v >> (56 - 8 * i));
			}
			write(writeBuffer, 0, 8);
		}

		// Modified UTF-8: u2 byte length, U+0000 as C0 80, each surrogate as its own 3 bytes; over 65535 bytes is an error.
		public void writeUTF(string str)
		{
			// A null string fails here with .NET's NullReferenceException, where Java's writeUTF
			// throws NullPointerException.
			int utflen = 0;
			for (int i = 0; i < str.Length; i++)
			{
				char c = str[i];
				utflen += c >= 0x0001 && c <= 0x007F ? 1 : c > 0x07FF ? 3 : 2;
			}
			if (utflen > 65535)
			{
				throw new UTFDataFormatException("encoded string too long: " + utflen + " bytes");
			}
			byte[] bytes = new byte[utflen + 2];
			int count = 0;
			bytes[count++] = (byte)(utflen >> 8);
			bytes[count++] = (byte)utflen;
			for (int i = 0; i < str.Length; i++)
			{
				char c = str[i];
				if (c >= 0x0001 && c <= 0x007F)
				{
					bytes[count++] = (byte)c;
				}
				else if (c > 0x07FF)
				{
					bytes[count++] = (byte)(0xE0 | ((c >> 12) & 0x0F));
					bytes[count++] = (byte)(0x80 | ((c >> 6) & 0x3F));
					bytes[count++] = (byte)(0x80 | (c & 0x3F));
				}
				else
				{
					bytes[count++] = (byte)(0xC0 | ((c >> 6) & 0x1F));
					bytes[count++] = (byte)(0x80 | (c & 0x3F));
				}
			}
			write(bytes, 0, utflen + 2);
		}
	}
}
