namespace javax.wireless.messaging
{
	public interface MessageConnection : javax.microedition.io.Connection
	{
		// The interface's constants, as IKVM exposes them.
		public static class __Fields
		{
			public const string TEXT_MESSAGE = "text";
		}

		Message newMessage(string type);

		void send(Message msg);
	}
}
