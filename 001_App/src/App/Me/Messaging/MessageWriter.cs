using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;

#pragma warning disable CS0109

namespace App.Me.Messaging {
	// A protocol message: command id + payload. Outgoing: c() writes the payload, ToByteArray() gives the body
	// (int8 command, payload). Incoming: b() reads the payload. d() releases the streams.
	[SourceFile(null)]
	public sealed class MessageWriter : java.lang.Object {
		public sbyte Command;

		public bool Encrypted;

		private ByteArrayOutputStream buffer;

		private DataOutputStream output;

		private DataInputStream input;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MessageWriter(int command) : this(command, (byte)1) {
		}

		// flag 0: sent in clear (the messages before the cipher key is known: client info, login, register, top-up).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MessageWriter(int command, byte flag) {
			Command = (sbyte)command;
			Encrypted = flag != 0;
			buffer = new ByteArrayOutputStream();
			output = new DataOutputStream(buffer);
			output.writeByte(command);
		}

		// An incoming message: command and its payload.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MessageWriter(int command, byte[] payload) {
			Command = (sbyte)command;
			input = new DataInputStream(new ByteArrayInputStream(payload));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataOutputStream c() {
			return output;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataInputStream b() {
			return input;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a(int value) {
			output.writeByte(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void b(int value) {
			output.writeInt(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a(string value) {
			output.writeUTF(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] ToByteArray() {
			return buffer.toByteArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void d() {
			try {
				if (output != null) {
					output.close();
				}
				if (input != null) {
					input.close();
				}
			} catch (IOException) {
			}
		}
	}
}
