using System.Runtime.CompilerServices;
using game.platform;
using IKVM.Attributes;
using java.io;

#pragma warning disable CS0109

namespace App.Me.Messaging {
	// The game socket client (the callers' network GameClient). a(host, port) connects on its own thread through DriverManager.socketConnector,
	// then starts the reader (which tells the listener wk Refresh once the server's key is in) and the sender, or tells wk Show on failure;
	// a(message) queues a message on the sender; a() closes.
	[SourceFile(null)]
	public sealed class NetworkClient : java.lang.Object, java.lang.Runnable {
		public IScreenListener wk;

		public XteaCipher Cipher;

		public DataOutputStream Output;

		public DataInputStream Input;

		public bool Connected;

		// Bytes sent (counted by MessageSender) and received (counted by MessageReceiver).
		public int BytesSent;

		public int e;

		// Host and port of the connection.
		public string h;

		public int i;

		private ISocket socket;

		private MessageReceiver receiver;

		private MessageSender sender;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NetworkClient() {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a(MessageReceiver receiver) {
			this.receiver = receiver;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a(MessageSender sender) {
			this.sender = sender;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a(string host, int port) {
			h = host;
			i = port;
			new java.lang.Thread(this).start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run() {
			try {
				socket = DriverManager.socketConnector.connect(h, i);
				Input = socket.openDataInputStream();
				Output = socket.openDataOutputStream();
				Connected = true;
			} catch (System.Exception) {
				Connected = false;
				if (wk != null) {
					wk.Show();
				}
				return;
			}
			if (receiver != null) {
				new java.lang.Thread(receiver).start();
			}
			if (sender != null) {
				new java.lang.Thread(sender).start();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a(MessageWriter message) {
			if (sender != null) {
				sender.Enqueue(message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a() {
			Connected = false;
			if (sender != null) {
				sender.Clear();
			}
			try {
				if (socket != null) {
					socket.close();
				}
			} catch (System.Exception) {
			}
			socket = null;
		}
	}
}
