/*
 * Holds the single static NetworkClient and the server endpoint set by the static constructor.
 * Connect builds a client only when none exists. It attaches the ServerConnection singleton as wk
 * plus a receiver and a sender, opens the connection, then waits. Shutdown releases the client and
 * clears every registered handler.
 */
using System.Runtime.CompilerServices;
using App.Me.Messaging;

namespace Net.Connection
{
	public sealed class ConnectionManager : java.lang.Object
	{
		public static string ServerHost;

		public static int ServerPort;

		public static NetworkClient Client;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Initialize()
		{
		}

		static ConnectionManager()
		{
			ConnectionManager.ServerHost = "203.0.113.10";
			ConnectionManager.ServerPort = 19123;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Shutdown()
		{
			if (ConnectionManager.Client != null)
			{
				ConnectionManager.Client.a();
				ConnectionManager.Client.wk = null;
				ConnectionManager.Client = null;
				ServerConnection.GetInstance().ClearHandlers();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Connect()
		{
			if (ConnectionManager.Client == null)
			{
				ConnectionManager.Client = new NetworkClient();
				ConnectionManager.Client.wk = ServerConnection.GetInstance();
				ConnectionManager.Client.a(new MessageReceiver(ConnectionManager.Client));
				ConnectionManager.Client.a(new MessageSender(ConnectionManager.Client));
				ConnectionManager.Client.a(ConnectionManager.ServerHost, ConnectionManager.ServerPort);
				// Blocks for up to 1000 ms unless ServerConnection.Refresh notifies sooner.
				ServerConnection.GetInstance().WaitForNotify();
			}
		}

		internal ConnectionManager()
		{
		}
	}
}
