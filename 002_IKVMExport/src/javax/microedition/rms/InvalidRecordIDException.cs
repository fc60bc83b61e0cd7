/*
 * Thrown when a record ID is not held in an open store.
 */
namespace javax.microedition.rms
{
	public class InvalidRecordIDException : RecordStoreException
	{
		public InvalidRecordIDException(string message) : base(message)
		{
		}
	}
}
