namespace javax.microedition.rms
{
	public class InvalidRecordIDException : RecordStoreException
	{
		public InvalidRecordIDException()
		{
		}

		public InvalidRecordIDException(string message) : base(message)
		{
		}
	}
}
