namespace javax.microedition.rms
{
	public class RecordStoreNotOpenException : RecordStoreException
	{
		public RecordStoreNotOpenException()
		{
		}

		public RecordStoreNotOpenException(string message) : base(message)
		{
		}
	}
}
