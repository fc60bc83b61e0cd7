using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;

#pragma warning disable CS0109

namespace App.Me.Messaging {
	// Reader thread of a NetworkClient. Frame: int32 length (flag byte + body), int8 encrypted flag, body;
	// body = int8 command + payload, XTEA-wrapped when encrypted (as MessageSender writes it).
	// The first frame is the server's key (cmd -27, i64 seed): it sets the client's Cipher and the listener hears
	// Refresh (connection open). Each later message goes to the client's listener on the MIDlet's event thread, in turn with
	// the keys and commands (a reply is not handled before the command that sent it has run); when the stream ends while
	// still connected, the listener hears Close (connection lost) before the client closes.
	[SourceFile(null)]
	public sealed class MessageReceiver : java.lang.Object, java.lang.Runnable {
		private NetworkClient client;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MessageReceiver(NetworkClient client) {
			this.client = client;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run() {
			try {
				while (client.Connected) {
					// The length counts the flag byte, so the body is length - 1 bytes. A length
					// of 0 gives a negative array size, which throws and ends the loop as a lost
					// stream would.
					int length = client.Input.readInt();
					bool encrypted = client.Input.readByte() != 0;
					byte[] body = new byte[length - 1];
					client.Input.readFully(body);
					// The received count includes the 4-byte length prefix.
					client.e += length + 4;
					if (encrypted) {
						// An encrypted body is a length word plus whole 8-byte blocks, so its word
						// count is odd, as Decipher requires. words[0] holds the plain byte count,
						// which UnpackBytes reads from word 1.
						int[] words = new int[body.Length >> 2];
						XteaCipher.PackBytes(body, words, 0);
						client.Cipher.Decipher(words);
						body = XteaCipher.UnpackBytes(words, 1, words[0]);
					}
					byte[] payload = new byte[body.Length - 1];
					ByteCodeHelper.arraycopy_fast(body, 1, payload, 0, payload.Length);
					MessageWriter message = new MessageWriter((sbyte)body[0], payload);
					// Only the first -27 sets the key. Once Cipher is set, a -27 goes to the
					// listener like any other command.
					if (client.Cipher == null && message.Command == -27) {
						client.Cipher = new XteaCipher(message.b().readLong());
						message.d();
						if (client.wk != null) {
							// Refresh runs here on the reader thread, not through callSerially.
							client.wk.Refresh();
						}
					} else if (client.wk != null) {
						javax.microedition.lcdui.Display.getDisplay(vn.me.core.BaseCanvas.Application.m).callSerially(new Delivery(client, message));
					}
				}
			} catch (System.Exception) {
			}
			if (client.Connected) {
				IScreenListener listener = client.wk;
				if (listener != null) {
					listener.Close();
				}
				client.a();
			}
		}

		// A message handed to the event thread: the client's listener then hears it (a login answer changes the listener).
		private sealed class Delivery : java.lang.Object, java.lang.Runnable {
			private NetworkClient client;

			private MessageWriter message;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public Delivery(NetworkClient client, MessageWriter message) {
				this.client = client;
				this.message = message;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void run() {
				// The listener is read when the event thread runs this, so a listener change made
				// by an earlier message applies to later ones.
				IScreenListener listener = client.wk;
				if (listener != null) {
					listener.DispatchIncoming(message);
				}
			}
		}
	}
}
