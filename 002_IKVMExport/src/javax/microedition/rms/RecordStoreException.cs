namespace javax.microedition.rms
{
	public class RecordStoreException : java.lang.Exception
	{
		public RecordStoreException()
		{
		}

		public RecordStoreException(string message) : base(message)
		{
		}
	}
}
