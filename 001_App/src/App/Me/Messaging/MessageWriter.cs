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

		// Sent in clear.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MessageWriter(int command) {
			Command = (sbyte)command;
			buffer = new ByteArrayOutputStream();
			output = new DataOutputStream(buffer);
			output.writeByte(command);
		}

		// Sent XTEA-wrapped (MessageSender): the callers' messages with secrets (client info -36, login 1, register 35,
		// top-up 71 with card codes, sent after login too). The flag (0 at every caller) is not part of the payload.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MessageWriter(int command, byte flag) : this(command) {
			Encrypted = true;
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
