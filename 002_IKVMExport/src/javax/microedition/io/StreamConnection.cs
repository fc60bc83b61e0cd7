/*
 * A connection that is both an input and an output connection.
 */
namespace javax.microedition.io
{
	public interface StreamConnection : InputConnection, OutputConnection
	{
	}
}
