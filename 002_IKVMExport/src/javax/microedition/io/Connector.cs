/*
 * Chooses a connection by the prefix of its name. A socket name is split into host and port for a
 * TCP connection. An http or https name goes whole to HttpConnectionImpl, and an sms name goes to
 * MessageConnectionImpl. A null name throws IllegalArgumentException, and any other prefix throws
 * ConnectionNotFoundException.
 */
using java.lang;

namespace javax.microedition.io
{
	// socket://host:port, http:// (and https://) and sms:// connections.
	public class Connector : Object
	{
		public const int READ_WRITE = 3;

		public static Connection open(string name)
		{
			return open(name, READ_WRITE, false);
		}

		public static Connection open(string name, int mode, bool timeouts)
		{
			if (name == null)
			{
				throw new IllegalArgumentException();
			}
			if (String.instancehelper_startsWith(name, "socket://"))
			{
				string address = String.instancehelper_substring(name, 9);
				int colon = address.LastIndexOf(':');
				if (colon <= 0)
				{
					throw new IllegalArgumentException(name);
				}
				return new SocketConnectionImpl(String.instancehelper_substring(address, 0, colon), Integer.parseInt(String.instancehelper_substring(address, colon + 1)));
			}
			if (String.instancehelper_startsWith(name, "http://") || String.instancehelper_startsWith(name, "https://"))
			{
				return new HttpConnectionImpl(name);
			}
			if (String.instancehelper_startsWith(name, "sms://"))
			{
				return new javax.wireless.messaging.MessageConnectionImpl(name);
			}
			throw new ConnectionNotFoundException(name);
		}
	}
}
