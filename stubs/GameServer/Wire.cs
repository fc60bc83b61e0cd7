// Stand-in for the GoFarm game server: the wire format the client speaks (frames, Java data streams, the client's XTEA variant, blank PNGs).
using System;
using System.IO;
using System.Text;

namespace GameServer
{
	// Big-endian writer with Java's writeUTF (u16 length + modified UTF-8), as java.io.DataOutputStream.
	public sealed class JavaWriter
	{
		private readonly MemoryStream stream = new MemoryStream();

		public JavaWriter Byte(int v) { stream.WriteByte((byte)v); return this; }
		public JavaWriter Bool(bool v) { return Byte(v ? 1 : 0); }
		public JavaWriter Short(int v) { Byte(v >> 8); return Byte(v); }
		public JavaWriter Int(int v) { Byte(v >> 24); Byte(v >> 16); Byte(v >> 8); return Byte(v); }
		public JavaWriter Long(long v) { Int((int)(v >> 32)); return Int((int)v); }
		public JavaWriter Bytes(byte[] b) { stream.Write(b, 0, b.Length); return this; }

		public JavaWriter Utf(string s)
		{
			// A null string is written as empty and a length over 65535 bytes is cut to its low 16
			// bits, where DataOutputStream.writeUTF throws NullPointerException or
			// UTFDataFormatException.
			byte[] b = ModifiedUtf8(s ?? "");
			Short(b.Length);
			return Bytes(b);
		}

		public byte[] ToArray() { return stream.ToArray(); }

		public static byte[] ModifiedUtf8(string s)
		{
			MemoryStream m = new MemoryStream();
			foreach (char c in s)
			{
				if (c >= 1 && c <= 0x7F) m.WriteByte((byte)c);
				else if (c <= 0x7FF) { m.WriteByte((byte)(0xC0 | (c >> 6))); m.WriteByte((byte)(0x80 | (c & 0x3F))); }
				else { m.WriteByte((byte)(0xE0 | (c >> 12))); m.WriteByte((byte)(0x80 | ((c >> 6) & 0x3F))); m.WriteByte((byte)(0x80 | (c & 0x3F))); }
			}
			return m.ToArray();
		}
	}

	// Big-endian reader with Java's readUTF, as java.io.DataInputStream.
	public sealed class JavaReader
	{
		private readonly byte[] data;
		private int pos;

		public JavaReader(byte[] data, int offset = 0) { this.data = data; pos = offset; }

		public int Available { get { return data.Length - pos; } }

		public int Byte()
		{
			// Running out of data raises .NET's EndOfStreamException rather than Java's
			// EOFException.
			if (pos >= data.Length) throw new EndOfStreamException();
			return (sbyte)data[pos++];
		}

		public bool Bool() { return Byte() != 0; }
		public int Short() { int h = Byte() & 0xFF; return (short)((h << 8) | (Byte() & 0xFF)); }
		public int Int() { int v = 0; for (int i = 0; i < 4; i++) v = (v << 8) | (Byte() & 0xFF); return v; }
		public long Long() { long h = (uint)Int(); return (h << 32) | (uint)Int(); }

		public string Utf()
		{
			int len = Short() & 0xFFFF;
			if (pos + len > data.Length) throw new EndOfStreamException();
			StringBuilder sb = new StringBuilder();
			int end = pos + len;
			while (pos < end)
			{
				// Continuation bytes are not checked, where DataInputStream.readUTF throws
				// UTFDataFormatException on a malformed sequence.
				int a = data[pos++];
				if (a < 0x80) sb.Append((char)a);
				else if ((a & 0xE0) == 0xC0) sb.Append((char)(((a & 0x1F) << 6) | (data[pos++] & 0x3F)));
				else { int b = data[pos++]; int c = data[pos++]; sb.Append((char)(((a & 0x0F) << 12) | ((b & 0x3F) << 6) | (c & 0x3F))); }
			}
			return sb.ToString();
		}
	}

	// One message: command byte + payload. Encrypted messages travel XTEA-wrapped (flag byte 1).
	public sealed class Message
	{
		public int Command;
		public byte[] Payload;
		public bool Encrypted;

		public Message(int command, byte[] payload, bool encrypted = false)
		{
			Command = command;
			Payload = payload ?? new byte[0];
			Encrypted = encrypted;
		}

		public JavaReader Reader() { return new JavaReader(Payload); }
	}

	// Frames as the client's MessageSender writes them (001_App/src/decompile/a.cs): i32 (body length + 1), i8 encrypted flag, body.
	public static class Framing
	{
		public static Message Read(Stream s, XteaCipher cipher)
		{
			byte[] head = ReadFully(s, 5);
			if (head == null) return null;
			int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
			int flag = head[4];
			if (len < 1 || len > (1 << 22)) throw new IOException("bad frame length " + len);
			byte[] body = ReadFully(s, len - 1);
			if (body == null) return null;
			if (flag == 1) body = cipher.Unwrap(body);
			if (body.Length < 1) throw new IOException("empty body");
			byte[] payload = new byte[body.Length - 1];
			Array.Copy(body, 1, payload, 0, payload.Length);
			return new Message((sbyte)body[0], payload, flag == 1);
		}

		public static byte[] Encode(Message m, XteaCipher cipher)
		{
			byte[] body = new byte[m.Payload.Length + 1];
			body[0] = (byte)m.Command;
			Array.Copy(m.Payload, 0, body, 1, m.Payload.Length);
			if (m.Encrypted) body = cipher.Wrap(body);
			byte[] frame = new byte[body.Length + 5];
			int len = body.Length + 1;
			frame[0] = (byte)(len >> 24); frame[1] = (byte)(len >> 16); frame[2] = (byte)(len >> 8); frame[3] = (byte)len;
			frame[4] = (byte)(m.Encrypted ? 1 : 0);
			Array.Copy(body, 0, frame, 5, body.Length);
			return frame;
		}

		private static byte[] ReadFully(Stream s, int n)
		{
			byte[] b = new byte[n];
			int got = 0;
			while (got < n)
			{
				int r = s.Read(b, got, n - got);
				if (r <= 0) return null;
				got += r;
			}
			return b;
		}
	}

	// The client's cipher (XteaCipher in 001_App/src/decompile/a.cs), same key assembly (unsigned bytes, as the C# client computes it),
	// same rounds, same wrapping: word 0 = plain length (not enciphered), then the body packed big-endian, zero-padded to 8 bytes.
	public sealed class XteaCipher
	{
		private readonly int[] key = new int[4];

		public XteaCipher(long seed)
		{
			byte[] bytes = new byte[16];
			for (int i = 0; i < 8; i++)
			{
				bytes[i] = (byte)(255L & (seed >> (56 - (i << 3))));
				bytes[i + 8] = bytes[i];
			}
			int p = 0;
			for (int n = 0; n < 4; n++)
			{
				key[n] = bytes[p++] | bytes[p++] << 8 | bytes[p++] << 16 | bytes[p++] << 24;
			}
		}

		public byte[] Wrap(byte[] plain)
		{
			int blocks = (plain.Length + 7) >> 3;
			int[] words = new int[(blocks << 1) + 1];
			words[0] = plain.Length;
			for (int k = 0; k < plain.Length; k++)
			{
				words[1 + (k >> 2)] |= plain[k] << (24 - ((k & 3) << 3));
			}
			Encipher(words);
			return ToBytes(words, 0, words.Length << 2);
		}

		public byte[] Unwrap(byte[] wrapped)
		{
			int[] words = new int[wrapped.Length >> 2];
			for (int i = 0; i < words.Length; i++)
			{
				words[i] = (wrapped[i * 4] << 24) | (wrapped[i * 4 + 1] << 16) | (wrapped[i * 4 + 2] << 8) | wrapped[i * 4 + 3];
			}
			Decipher(words);
			int len = words[0];
			if (len < 0 || len > (words.Length - 1) * 4) throw new IOException("bad cipher length");
			byte[] all = ToBytes(words, 1, (words.Length - 1) << 2);
			byte[] plain = new byte[len];
			Array.Copy(all, plain, len);
			return plain;
		}

		private static byte[] ToBytes(int[] words, int offset, int count)
		{
			byte[] r = new byte[count];
			for (int m = 0; m < count; m++)
			{
				r[m] = (byte)(words[offset + (m >> 2)] >> (24 - ((m & 3) << 3)));
			}
			return r;
		}

		private void Decipher(int[] words)
		{
			if (words.Length % 2 != 1) throw new IOException("bad cipher block count");
			for (int i = 1; i < words.Length; i += 2)
			{
				int rounds = 32, y = words[i], z = words[i + 1];
				int sum = -957401312;
				while (rounds-- > 0)
				{
					z -= ((y << 4) + key[2] ^ y) + (sum ^ (int)((uint)y >> 5)) + key[3];
					y -= ((z << 4) + key[0] ^ z) + (sum ^ (int)((uint)z >> 5)) + key[1];
					sum += 1640531527;
				}
				words[i] = y;
				words[i + 1] = z;
			}
		}

		private void Encipher(int[] words)
		{
			for (int i = 1; i < words.Length; i += 2)
			{
				int rounds = 32, y = words[i], z = words[i + 1];
				int sum = 0;
				while (rounds-- > 0)
				{
					sum -= 1640531527;
					y += ((z << 4) + key[0] ^ z) + (sum ^ (int)((uint)z >> 5)) + key[1];
					z += ((y << 4) + key[2] ^ y) + (sum ^ (int)((uint)y >> 5)) + key[3];
				}
				words[i] = y;
				words[i + 1] = z;
			}
		}
	}

	// Blank (fully transparent) RGBA PNG of a given size: the stand-in has no art.
	public static class BlankPng
	{
		// A w×h PNG, transparent but for its bottom 'filled' rows in colour 'rgb' (a crop's stage: a bar that grows).
		public static byte[] Make(int w, int h, int filled = 0, int rgb = 0)
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			JavaWriter ihdr = new JavaWriter().Int(w).Int(h).Byte(8).Byte(6).Byte(0).Byte(0).Byte(0);
			Chunk(png, "IHDR", ihdr.ToArray());
			byte[] raw = new byte[h * (w * 4 + 1)];
			for (int y = Math.Max(0, h - filled); y < h; y++)
				for (int x = 0; x < w; x++)
				{
					int o = y * (w * 4 + 1) + 1 + x * 4;
					raw[o] = (byte)(rgb >> 16); raw[o + 1] = (byte)(rgb >> 8); raw[o + 2] = (byte)rgb; raw[o + 3] = 255;
				}
			Chunk(png, "IDAT", Zlib(raw));
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] t = Encoding.ASCII.GetBytes(type);
			byte[] head = new JavaWriter().Int(data.Length).ToArray();
			s.Write(head, 0, 4);
			s.Write(t, 0, 4);
			s.Write(data, 0, data.Length);
			uint crc = Crc(Crc(0xFFFFFFFF, t), data) ^ 0xFFFFFFFF;
			byte[] c = new JavaWriter().Int((int)crc).ToArray();
			s.Write(c, 0, 4);
		}

		// zlib stream of stored (uncompressed) deflate blocks.
		private static byte[] Zlib(byte[] raw)
		{
			MemoryStream m = new MemoryStream();
			m.WriteByte(0x78); m.WriteByte(0x01);
			int pos = 0;
			do
			{
				int n = Math.Min(65535, raw.Length - pos);
				m.WriteByte((byte)(pos + n == raw.Length ? 1 : 0));
				m.WriteByte((byte)n); m.WriteByte((byte)(n >> 8));
				m.WriteByte((byte)~n); m.WriteByte((byte)(~n >> 8));
				m.Write(raw, pos, n);
				pos += n;
			} while (pos < raw.Length);
			uint a = 1, b = 0;
			foreach (byte x in raw) { a = (a + x) % 65521; b = (b + a) % 65521; }
			byte[] ad = new JavaWriter().Int((int)((b << 16) | a)).ToArray();
			m.Write(ad, 0, 4);
			return m.ToArray();
		}

		private static uint Crc(uint crc, byte[] data)
		{
			foreach (byte x in data)
			{
				crc ^= x;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			return crc;
		}
	}
}
