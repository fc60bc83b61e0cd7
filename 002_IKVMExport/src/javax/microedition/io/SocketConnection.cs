namespace javax.microedition.io
{
	/// <summary>
	/// Socket stream connection; it adds nothing to StreamConnection here.
	/// </summary>
	public interface SocketConnection : StreamConnection
	{
	}
}
