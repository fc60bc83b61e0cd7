/*
 * The base connection type, whose one operation is close.
 */
namespace javax.microedition.io
{
	public interface Connection
	{
		void close();
	}
}
