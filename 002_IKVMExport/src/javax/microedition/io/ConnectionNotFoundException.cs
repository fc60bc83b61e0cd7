/*
 * An IOException with a message, thrown when a connection cannot be opened.
 */
namespace javax.microedition.io
{
	public class ConnectionNotFoundException : java.io.IOException
	{
		public ConnectionNotFoundException(string message) : base(message)
		{
		}
	}
}
