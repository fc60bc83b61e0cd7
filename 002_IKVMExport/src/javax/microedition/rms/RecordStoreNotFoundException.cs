/*
 * Thrown when a named record store has no file.
 */
namespace javax.microedition.rms
{
	public class RecordStoreNotFoundException : RecordStoreException
	{
		public RecordStoreNotFoundException(string message) : base(message)
		{
		}
	}
}
