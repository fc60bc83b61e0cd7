namespace javax.microedition.midlet
{
	public class MIDletStateChangeException : java.lang.Exception
	{
		public MIDletStateChangeException()
		{
		}

		public MIDletStateChangeException(string message) : base(message)
		{
		}
	}
}
