/*
 * A stream connection that can also report the length of its content.
 */
namespace javax.microedition.io
{
	public interface ContentConnection : StreamConnection
	{
		long getLength();
	}
}
