namespace javax.microedition.io
{
	public interface SocketConnection : StreamConnection
	{
		string getAddress();

		int getPort();
	}
}
