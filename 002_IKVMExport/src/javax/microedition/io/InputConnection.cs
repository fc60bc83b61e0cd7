/*
 * A connection that can be read as a Java input stream or data stream.
 */
using java.io;

namespace javax.microedition.io
{
	public interface InputConnection : Connection
	{
		InputStream openInputStream();

		DataInputStream openDataInputStream();
	}
}
