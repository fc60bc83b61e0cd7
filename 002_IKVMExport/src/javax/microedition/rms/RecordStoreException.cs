/*
 * The base of the record store errors, carrying a message.
 */
namespace javax.microedition.rms
{
	public class RecordStoreException : java.lang.Exception
	{
		public RecordStoreException(string message) : base(message)
		{
		}
	}
}
