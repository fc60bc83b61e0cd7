/*
 * Connects over TCP in the constructor and hands out Java streams that wrap the client's network
 * stream. A SocketException during connect becomes a ConnectionNotFoundException, and close closes
 * the client.
 */
using java.io;

namespace javax.microedition.io
{
	// socket://host:port over a TCP client.
	internal sealed class SocketConnectionImpl : java.lang.Object, SocketConnection
	{
		private readonly System.Net.Sockets.TcpClient client;

		internal SocketConnectionImpl(string host, int port)
		{
			try
			{
				this.client = new System.Net.Sockets.TcpClient(host, port);
				// NoDelay turns off Nagle's algorithm, so small writes are sent at once instead of
				// being held back to be combined.
				this.client.NoDelay = true;
			}
			catch (System.Net.Sockets.SocketException ex)
			{
				throw new ConnectionNotFoundException(ex.Message);
			}
		}

		public InputStream openInputStream()
		{
			// Each call wraps the client's network stream in a new NetInputStream.
			return new NetInputStream(this.client.GetStream());
		}

		public DataInputStream openDataInputStream()
		{
			return new DataInputStream(this.openInputStream());
		}

		public OutputStream openOutputStream()
		{
			return new NetOutputStream(this.client.GetStream());
		}

		public DataOutputStream openDataOutputStream()
		{
			return new DataOutputStream(this.openOutputStream());
		}

		public void close()
		{
			this.client.Close();
		}
	}
}
