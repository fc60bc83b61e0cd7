/*
 * Thrown when a record store is used after its last close.
 */
namespace javax.microedition.rms
{
	public class RecordStoreNotOpenException : RecordStoreException
	{
		public RecordStoreNotOpenException(string message) : base(message)
		{
		}
	}
}
