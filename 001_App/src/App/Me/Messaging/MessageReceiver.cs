using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;

#pragma warning disable CS0109

namespace App.Me.Messaging {
	// Reader thread of a NetworkClient. Frame: int32 length (flag byte + body), int8 encrypted flag, body;
	// body = int8 command + payload, XTEA-wrapped when encrypted (as MessageSender writes it).
	// Each message goes to the client's listener; at the end of the stream the listener is closed.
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
					int length = client.Input.readInt();
					bool encrypted = client.Input.readByte() != 0;
					byte[] body = new byte[length - 1];
					client.Input.readFully(body);
					client.e += length + 4;
					if (encrypted) {
						int[] words = new int[body.Length >> 2];
						XteaCipher.PackBytes(body, words, 0);
						client.Cipher.Decipher(words);
						body = XteaCipher.UnpackBytes(words, 1, words[0]);
					}
					byte[] payload = new byte[body.Length - 1];
					ByteCodeHelper.arraycopy_fast(body, 1, payload, 0, payload.Length);
					MessageWriter message = new MessageWriter((sbyte)body[0], payload);
					if (client.wk != null) {
						client.wk.DispatchIncoming(message);
					}
				}
			} catch (System.Exception) {
			}
			if (client.Connected) {
				client.a();
				if (client.wk != null) {
					client.wk.Close();
				}
			}
		}
	}
}
