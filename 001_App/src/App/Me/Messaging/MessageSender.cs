/*
 * Sends queued outgoing messages over a NetworkClient on a background thread, encrypting them when
 * asked. Enqueue and Clear change a shared Vector under its monitor and wake the thread. run then
 * drains the queue under that same lock. Each message is turned into bytes, optionally packed into
 * ints and enciphered with the client's XteaCipher, and written as a length-prefixed frame. The
 * thread exits when the client reports it is no longer connected or when any exception escapes.
 */
using System;

namespace App.Me.Messaging
{
	[global::IKVM.Attributes.SourceFile(null)]
	public sealed class MessageSender : global::java.lang.Object, global::java.lang.Runnable
	{
		/// <summary>
		/// Supplies the connection state, the cipher, the output stream and the sent-byte counter.
		/// run checks Connected before each message.
		/// </summary>
		private NetworkClient client;

		/// <summary>
		/// FIFO of pending MessageWriter objects. It is also the monitor that Enqueue, Clear and
		/// run lock, wait and notify on.
		/// </summary>
		private global::java.util.Vector queue = new global::java.util.Vector();

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public MessageSender(NetworkClient client)
		{
			this.client = client;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Clear()
		{
			lock (this.queue)
			{
				this.queue.removeAllElements();
				// Wakes a waiting run so it rechecks Connected and finds the queue empty.
				global::java.lang.Object.instancehelper_notifyAll(this.queue);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Enqueue(MessageWriter message)
		{
			lock (this.queue)
			{
				this.queue.addElement(message);
				global::java.lang.Object.instancehelper_notifyAll(this.queue);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void run()
		{
			while (true)
			{
				try
				{
					if (!this.client.Connected)
					{
						return;
					}
					// The lock is held for the whole drain, including each 20 ms sleep. Enqueue
					// and Clear therefore block until the queue is empty and run reaches wait.
					lock (this.queue)
					{
						while (this.queue.size() > 0)
						{
							if (!this.client.Connected)
							{
								return;
							}
							MessageWriter message = (MessageWriter)this.queue.elementAt(0);
							this.queue.removeElementAt(0);
							global::java.lang.System.@out.println("Gui message " + message.Command + " " + ((!message.Encrypted) ? "khong ma hoa" : "Ma hoa"));
							byte[] array = message.ToByteArray();
							if (message.Encrypted)
							{
								XteaCipher cipher = this.client.Cipher;
								// Rounds the length up to whole 8-byte blocks. For 13 bytes, num
								// is 2 and words has length 5: slot 0 holds 13 and slots 1 to 4
								// hold the packed bytes. That yields 20 bytes after unpacking, and
								// the length word itself is not enciphered.
								int num = array.Length >> 3;
								if (array.Length % 8 != 0)
								{
									num++;
								}
								int[] words = new int[(num << 1) + 1];
								words[0] = array.Length;
								XteaCipher.PackBytes(array, words, 1);
								cipher.Encipher(words);
								array = XteaCipher.UnpackBytes(words, 0, words.Length << 2);
							}
							// A frame is a 4-byte length that counts the flag byte, then the flag
							// (1 when encrypted), then the payload.
							this.client.Output.writeInt(array.Length + 1);
							this.client.Output.writeByte((!message.Encrypted) ? 0 : 1);
							this.client.Output.write(array);
							this.client.BytesSent += array.Length;
							this.client.BytesSent += 4;
							this.client.Output.flush();
							global::java.lang.Thread.sleep(20L);
						}
						try
						{
							// wait releases the queue lock until Enqueue or Clear calls notifyAll.
							// A disconnect during the wait is noticed only after the next notify.
							global::java.lang.Object.instancehelper_wait(this.queue);
						}
						catch (global::java.lang.InterruptedException)
						{
						}
					}
				}
				catch (global::System.Exception)
				{
					// Any exception ends the thread and leaves the remaining messages queued.
					return;
				}
			}
		}
	}

	/// <summary>
	/// Enciphers and deciphers pairs of 32-bit ints with a 4-int key derived from a long. Both
	/// methods skip index 0 and return without changes unless the array length is odd.
	/// </summary>
	[global::IKVM.Attributes.SourceFile(null)]
	public sealed class XteaCipher : global::java.lang.Object
	{
		private int[] key;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public XteaCipher(long seed)
		{
			// Writes the seed's 8 bytes, most significant first, twice into 16 bytes. These are
			// read back four at a time, lowest byte first, so key[2] equals key[0] and key[3]
			// equals key[1].
			this.key = new int[4];
			byte[] bytes = new byte[16];
			for (int i = 0; i < 8; i++)
			{
				bytes[i] = (byte)(255L & (seed >> (56 - (i << 3))));
				bytes[i + 8] = bytes[i];
			}
			int position = 0;
			for (int n = 0; n < 4; n++)
			{
				this.key[n] = bytes[position++] | bytes[position++] << 8 | bytes[position++] << 16 | bytes[position++] << 24;
			}
		}

		internal static void PackBytes(byte[] data, int[] words, int offset)
		{
			// Returns without writing when words cannot hold the data's whole 4-byte groups. Bytes
			// fill each int from the top byte down, so 5 bytes at offset 1 give b0 to b3 in
			// words[1] and b4 in the top byte of words[2].
			if (offset + (data.Length >> 2) > words.Length)
			{
				return;
			}
			int shift = 24;
			int index = offset;
			words[offset] = 0;
			for (int k = 0; k < data.Length; k++)
			{
				words[index] |= data[k] << shift;
				if (shift == 0)
				{
					shift = 24;
					index++;
					if (index < words.Length)
					{
						words[index] = 0;
					}
				}
				else
				{
					shift -= 8;
				}
			}
		}

		internal static byte[] UnpackBytes(int[] words, int offset, int count)
		{
			// Returns null when count exceeds the bytes held from offset onward. Otherwise it
			// reads each int top byte first, which is the inverse of PackBytes.
			if (count > (words.Length - offset) << 2)
			{
				return null;
			}
			byte[] result = new byte[count];
			int byteIndex = 0;
			for (int m = 0; m < count; m++)
			{
				result[m] = (byte)(words[offset] >> 24 - (byteIndex << 3));
				byteIndex++;
				if (byteIndex == 4)
				{
					byteIndex = 0;
					offset++;
				}
			}
			return result;
		}

		internal void Decipher(int[] words)
		{
			if (words.Length % 2 != 1)
			{
				return;
			}
			for (int i = 1; i < words.Length; i += 2)
			{
				int rounds = 32;
				int y = words[i];
				int z = words[i + 1];
				// Starts at the sum Encipher finishes with, 32 × −1640531527 wrapped to 32 bits.
				// Each round then undoes Encipher's two updates in reverse order.
				int sum = -957401312;
				while (rounds-- > 0)
				{
					z -= ((y << 4) + this.key[2] ^ y) + (sum ^ (int)((uint)y >> 5)) + this.key[3];
					y -= ((z << 4) + this.key[0] ^ z) + (sum ^ (int)((uint)z >> 5)) + this.key[1];
					sum += 1640531527;
				}
				words[i] = y;
				words[i + 1] = z;
			}
		}

		internal void Encipher(int[] words)
		{
			if (words.Length % 2 != 1)
			{
				return;
			}
			for (int i = 1; i < words.Length; i += 2)
			{
				int rounds = 32;
				int y = words[i];
				int z = words[i + 1];
				int sum = 0;
				while (rounds-- > 0)
				{
					sum -= 1640531527;
					y += ((z << 4) + this.key[0] ^ z) + (sum ^ (int)((uint)z >> 5)) + this.key[1];
					z += ((y << 4) + this.key[2] ^ y) + (sum ^ (int)((uint)y >> 5)) + this.key[3];
				}
				words[i] = y;
				words[i + 1] = z;
			}
		}
	}
}
