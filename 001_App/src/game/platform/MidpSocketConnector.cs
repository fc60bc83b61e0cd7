/*
 * Opens client TCP sockets through the MIDP Connector and wraps each connection as an ISocket.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	// ISocketConnector over javax.microedition.io.Connector ("socket://host:port").
	[SourceFile(null)]
	public sealed class MidpSocketConnector : java.lang.Object, ISocketConnector {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ISocket connect(string host, int port) {
			return new MidpSocket((javax.microedition.io.SocketConnection)javax.microedition.io.Connector.open(new java.lang.StringBuilder().append("socket://").append(host).append(":").append(port).toString()));
		}
	}
}
