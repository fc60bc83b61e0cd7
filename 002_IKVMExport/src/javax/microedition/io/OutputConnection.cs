/*
 * A connection that can be written through a Java data output stream.
 */
using java.io;

namespace javax.microedition.io
{
	public interface OutputConnection : Connection
	{
		DataOutputStream openDataOutputStream();
	}
}
