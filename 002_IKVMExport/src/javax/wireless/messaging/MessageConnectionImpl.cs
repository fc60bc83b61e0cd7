/*
 * Builds text messages and sends them by reading back each message's own address and payload, not
 * the connection's. The connection's address only seeds newMessage(type), and once close has run,
 * send throws.
 */
using emulator;

namespace javax.wireless.messaging
{
	// sms://number: the emulator has no carrier, so a sent message is written to the emulator's log.
	internal sealed class MessageConnectionImpl : java.lang.Object, MessageConnection
	{
		private readonly string address;

		private bool closed;

		internal MessageConnectionImpl(string address)
		{
			this.address = address;
		}

		public Message newMessage(string type)
		{
			return this.newMessage(type, this.address);
		}

		public Message newMessage(string type, string address)
		{
			// Any type other than the text-message constant throws IllegalArgumentException
			// carrying the requested type.
			if (!MessageConnection.__Fields.TEXT_MESSAGE.Equals(type))
			{
				throw new java.lang.IllegalArgumentException(type);
			}
			return new TextMessageImpl(address);
		}

		public void send(Message msg)
		{
			if (this.closed)
			{
				throw new java.io.IOException("Connection closed");
			}
			if (msg == null)
			{
				throw new java.lang.NullPointerException();
			}
			// A message that is not a TextMessage is logged with empty text, and a TextMessage
			// with no payload set is logged as "null".
			string text = (msg is TextMessage) ? ((TextMessage)msg).getPayloadText() : "";
			Emulator.getEmulator().getLogStream().println(new java.lang.StringBuilder().append("SMS to ").append(msg.getAddress()).append(": ").append(text).toString());
		}

		public void close()
		{
			// Closing only sets this flag, so newMessage keeps working and a second close does
			// nothing.
			this.closed = true;
		}
	}

	internal sealed class TextMessageImpl : java.lang.Object, TextMessage
	{
		private string address;

		private string text;

		internal TextMessageImpl(string address)
		{
			this.address = address;
		}

		public string getAddress()
		{
			return this.address;
		}

		public void setAddress(string addr)
		{
			this.address = addr;
		}

		public string getPayloadText()
		{
			return this.text;
		}

		public void setPayloadText(string data)
		{
			this.text = data;
		}
	}
}
