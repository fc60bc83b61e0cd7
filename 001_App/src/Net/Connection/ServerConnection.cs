/*
 * A lazily created singleton that links the network client to callbacks. Handlers map string keys
 * to IDataCallback, and each one fires at most once. DispatchIncoming reads a type byte and routes
 * the message. SendMessage and the WaitForNotify/Refresh pair share syncLock. Close and Show both
 * shut the connection down.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using App.Me.Messaging;
using App.Me.Screens;
using java.util;
using vn.me.Callbacks;

namespace Net.Connection
{
	public sealed class ServerConnection : java.lang.Object, IScreenListener
	{
		private static ServerConnection instance;

		private Hashtable handlers;

		private object syncLock;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SendMessage(int i, string str)
		{
			object obj;
			// Holding syncLock keeps concurrent senders from interleaving their writes to the
			// client.
			Monitor.Enter(obj = syncLock);
			try
			{
				MessageWriter em = new MessageWriter(110);
				em.b(i);
				em.a(2);
				em.a(str);
				ConnectionManager.Client.a(em);
				em.d();
			}
			finally
			{
				Monitor.Exit(obj);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RegisterHandler(string str, IDataCallback callback)
		{
			// Registering an existing key replaces the earlier handler.
			handlers.put(str, callback);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ServerConnection GetInstance()
		{
			if (instance == null)
			{
				instance = new ServerConnection();
			}
			return instance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ServerConnection()
		{
			handlers = new Hashtable();
			syncLock = new java.lang.Object();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ClearHandlers()
		{
			handlers.clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WaitForNotify()
		{
			try
			{
				object obj;
				Monitor.Enter(obj = syncLock);
				try
				{
					// Returns after 1000 ms or when Refresh calls notifyAll; an interruption just
					// ends the wait.
					java.lang.Object.instancehelper_wait(syncLock, 1000L);
				}
				finally
				{
					Monitor.Exit(obj);
				}
			}
			catch (java.lang.InterruptedException)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DispatchIncoming(MessageWriter em)
		{
			try
			{
				sbyte type = (sbyte)em.b().readByte();
				switch (type)
				{
				// Type 1 shows the UTF text as a modal alert.
				case 1:
				{
					AlertBox.ShowCommandDefault(em.b().readUTF());
					AlertBox popup = GameScreen.ActivePopup;
					popup.Modal = true;
					popup.showing = true;
					break;
				}
				case 2:
				case 4:
				{
					// Types 2 and 4 carry a key and a length-prefixed payload, delivered only if
					// the length is positive and fits the available bytes. The handler is removed
					// before it is called, so it runs once, and data for an unregistered key is
					// dropped.
					string key = em.b().readUTF();
					int length;
					if ((length = em.b().readInt()) > 0 && length <= em.b().available())
					{
						byte[] data = new byte[length];
						em.b().read(data);
						if (key != null)
						{
							IDataCallback handler;
							if ((handler = (IDataCallback)handlers.remove(key)) != null)
							{
								handler.Receive(new object[]
								{
									key,
									data
								});
							}
						}
					}
					break;
				}
				case 3:
				{
					em.b().readUTF();
					int count = em.b().readInt();
					em.b().readInt();
					// Each chunk needs at least a 4-byte length prefix, so the count cannot exceed
					// available bytes divided by 4.
					if (count < 0 || count > em.b().available() / 4)
					{
						break;
					}
					byte[][] chunks = new byte[count][];
					for (int i = 0; i < count; i++)
					{
						int length;
						if ((length = em.b().readInt()) > 0 && length <= em.b().available())
						{
							chunks[i] = new byte[length];
							em.b().read(chunks[i]);
							em.d();
						}
					}
					break;
				}
				}
				// A read failure anywhere above skips this step and silently drops the message.
				em.d();
			}
			catch (java.lang.Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Close()
		{
			ConnectionManager.Shutdown();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Refresh()
		{
			object obj;
			Monitor.Enter(obj = syncLock);
			try
			{
				java.lang.Object.instancehelper_notifyAll(syncLock);
			}
			finally
			{
				Monitor.Exit(obj);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Show()
		{
			ConnectionManager.Shutdown();
		}
	}
}
