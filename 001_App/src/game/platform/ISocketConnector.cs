/*
 * Opens a socket connection to the given host and port.
 */
using IKVM.Attributes;
using java.io;

#pragma warning disable CS0109

namespace game.platform {
	[SourceFile(null)]
	public interface ISocketConnector {
		ISocket connect(string host, int port);
	}
}
