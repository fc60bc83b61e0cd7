/*
 * Wraps a MIDP socket connection; NetworkClient opens one input and one output stream on it right
 * after connecting.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;

#pragma warning disable CS0109

namespace game.platform {
	// ISocket over javax.microedition.io.SocketConnection.
	[SourceFile(null)]
	public sealed class MidpSocket : java.lang.Object, ISocket {
		private javax.microedition.io.SocketConnection connection;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MidpSocket(javax.microedition.io.SocketConnection connection) {
			this.connection = connection;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void close() {
			connection.close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataInputStream openDataInputStream() {
			// A connection gives out its input stream once; a second open throws IOException.
			return connection.openDataInputStream();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataOutputStream openDataOutputStream() {
			// Same single-open rule as the input stream.
			return connection.openDataOutputStream();
		}
	}
}
