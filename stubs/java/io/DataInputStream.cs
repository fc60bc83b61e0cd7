// Replaces java.io.DataInputStream (Java class library as IKVM exposes it): big-endian primitives and Java's modified UTF-8 readUTF; Java byte is .NET byte.
namespace java.io
{
	/// <summary>
	/// Only the readers below are present. java.io.DataInputStream also has readChar,
	/// readUnsignedByte, readFloat, readDouble, readLine and skipBytes, and it implements
	/// DataInput, which this class does not.
	/// </summary>
	public class DataInputStream : FilterInputStream
	{
		private readonly byte[] readBuffer = new byte[8];

		public DataInputStream(InputStream @in)
			: base(@in)
		{
		}

		public override int read(byte[] b)
		{
			return @in.read(b, 0, b.Length);
		}

		public override int read(byte[] b, int off, int len)
		{
			return @in.read(b, off, len);
		}

		public void readFully(byte[] b)
		{
			readFully(b, 0, b.Length);
		}

		public void readFully(byte[] b, int off, int len)
		{
			if (len < 0)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			int n = 0;
			while (n < len)
			{
				int count = @in.read(b, off + n, len - n);
				if (count < 0)
				{
					throw new EOFException();
				}
				n += count;
			}
		}

		private int ReadUnsigned()
		{
			int ch = @in.read();
			if (ch < 0)
			{
				throw new EOFException();
			}
			return ch;
		}

		public bool readBoolean()
		{
			return ReadUnsigned() != 0;
		}

		public byte readByte()
		{
			return (byte)ReadUnsigned();
		}

		public short readShort()
		{
			int ch1 = ReadUnsigned();
			int ch2 = ReadUnsigned();
			return (short)((ch1 << 8) + ch2);
		}

		public int readUnsignedShort()
		{
			int ch1 = ReadUnsigned();
			int ch2 = ReadUnsigned();
			return (ch1 << 8) + ch2;
		}

		public int readInt()
		{
			readFully(readBuffer, 0, 4);
			return (readBuffer[0] << 24) | (readBuffer[1] << 16) | (readBuffer[2] << 8) | readBuffer[3];
		}

		public long readLong()
		{
			readFully(readBuffer, 0, 8);
			return ((long)readBuffer[0] << 56) | ((long)readBuffer[1] << 48) | ((long)readBuffer[2] << 40) | ((long)readBuffer[3] << 32)
				| ((long)readBuffer[4] << 24) | ((long)readBuffer[5] << 16) | ((long)readBuffer[6] << 8) | readBuffer[7];
		}

		public string readUTF()
		{
			return readUTF(this);
		}

		// Modified UTF-8: u2 byte length, then 1-3 byte sequences (U+0000 as C0 80, surrogates encoded one by one).
		public static string readUTF(DataInputStream @in)
		{
			int utflen = @in.readUnsignedShort();
			byte[] bytes = new byte[utflen];
			@in.readFully(bytes, 0, utflen);
			char[] chars = new char[utflen];
			int count = 0;
			int charCount = 0;
			while (count < utflen)
			{
				int c = bytes[count];
				switch (c >> 4)
				{
					case 0:
					case 1:
					case 2:
					case 3:
					case 4:
					case 5:
					case 6:
					case 7:
						count++;
						chars[charCount++] = (char)c;
						break;
					case 12:
					case 13:
					{
						count += 2;
						if (count > utflen)
						{
							throw new UTFDataFormatException("malformed input: partial character at end");
						}
						int char2 = bytes[count - 1];
						if ((char2 & 0xC0) != 0x80)
						{
							throw new UTFDataFormatException("malformed input around byte " + count);
						}
						chars[charCount++] = (char)(((c & 0x1F) << 6) | (char2 & 0x3F));
						break;
					}
					case 14:
					{
						count += 3;
						if (count > utflen)
						{
							throw new UTFDataFormatException("malformed input: partial character at end");
						}
						int char2 = bytes[count - 2];
						int char3 = bytes[count - 1];
						if ((char2 & 0xC0) != 0x80 || (char3 & 0xC0) != 0x80)
						{
							throw new UTFDataFormatException("malformed input around byte " + (count - 1));
						}
						chars[charCount++] = (char)(((c & 0x0F) << 12) | ((char2 & 0x3F) << 6) | (char3 & 0x3F));
						break;
					}
					default:
						throw new UTFDataFormatException("malformed input around byte " + count);
				}
			}
			return new string(chars, 0, charCount);
		}
	}
}
