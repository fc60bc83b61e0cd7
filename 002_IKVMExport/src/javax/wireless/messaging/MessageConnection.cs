namespace javax.wireless.messaging
{
	public interface MessageConnection : javax.microedition.io.Connection
	{
		// The interface's constants, as IKVM exposes them.
		public static class __Fields
		{
			public const string TEXT_MESSAGE = "text";
			public const string BINARY_MESSAGE = "binary";
		}

		Message newMessage(string type);

		Message newMessage(string type, string address);

		void send(Message msg);
	}
}
