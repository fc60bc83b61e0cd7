namespace javax.microedition.io
{
	public class ConnectionNotFoundException : java.io.IOException
	{
		public ConnectionNotFoundException()
		{
		}

		public ConnectionNotFoundException(string message) : base(message)
		{
		}
	}
}
