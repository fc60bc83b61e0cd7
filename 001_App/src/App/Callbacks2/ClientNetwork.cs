/*
 * Holds the client's network state in static fields and wraps each outgoing request. Connect
 * builds a NetworkClient, wires it to the login listener and to a message receiver and sender, and
 * publishes it as ActiveClient and GameClient.Outbox. Each send method builds a MessageWriter with
 * its own code, appends values and passes it to ActiveClient, so Connect has to run before any of
 * them. Blocking work, fetching the server list over HTTP and sending an SMS, is handed to
 * ServerInfoFetcher and SmsSender on new threads. The small callback classes at the end route
 * screen events back into these static methods.
 */
using System.Runtime.CompilerServices;
using game.platform;
using App.Hotline;
using App.Login;
using App.Game.Views;
using App.Me.Messaging;
using App.Me.Screens;
using App.Widgets.Animation;
using App.Callbacks2;
using java.lang;
using java.util;
using vn.me.Callbacks;
using vn.me.core;

namespace App.Callbacks2
{
	public sealed class ClientNetwork : Object
	{
		/// <summary>
		/// The current connection. It is null until Connect runs and null again after Disconnect.
		/// The send methods dereference it without a null check, so calling them while it is null
		/// throws.
		/// </summary>
		public static NetworkClient ActiveClient;

		private static string sessionToken;

		public static bool IsReady;

		/// <summary>
		/// Logout clears this; no other member in this class reads or writes it.
		/// </summary>
		public static IDataCallback PendingCallback;

		public static IDataCallback FailureCallback;

		public static int ServerPort;

		public static string ServerHost;

		/// <summary>
		/// Connect dials this host and port, and IsConnectedToServer compares against them.
		/// ServerHost and ServerPort get the same defaults in the static constructor but are not
		/// read here.
		/// </summary>
		public static string ConfiguredHost;

		public static int ConfiguredPort;

		public static int ProviderId;

		/// <summary>
		/// ServerInfoFetcher reads this and appends a timestamp query before its GET.
		/// </summary>
		public static string ServerInfoUrl;

		public static string LegalPageUrl;

		/// <summary>
		/// ParseServerList fills this with LabelEntry items, and the fetcher hands it to its
		/// success callback. The static constructor creates it, so removeAllElements never meets
		/// null.
		/// </summary>
		public static Vector ServerList;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		/// <summary>
		/// Logs the given int, then sends it through ActiveClient. No reply handling happens here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RequestInfo(int i)
		{
			java.lang.System.@out.println(String.instancehelper_concat("CLIENT: getInfo = ", String.valueOf(i)));
			MessageWriter obj = new MessageWriter(72);
			obj.a(i);
			ClientNetwork.ActiveClient.a(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendSmsResult(string str1, string str2)
		{
			MessageWriter obj = new MessageWriter(57);
			obj.a(str1);
			obj.a(str2);
			java.lang.System.@out.println(new StringBuilder("Client Send sms SEND_SMS_FINISH: ").append(str1).append(":").append(str2).toString());
			ClientNetwork.ActiveClient.a(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsConnectedToServer()
		{
			// True only when a client exists, reports Connected, and its h and i fields equal
			// ConfiguredHost and ConfiguredPort. A live connection to any other endpoint counts as
			// not connected, which makes Logout do nothing.
			if (ClientNetwork.ActiveClient != null && ClientNetwork.ActiveClient.Connected && String.instancehelper_equals(ClientNetwork.ConfiguredHost, (object)ClientNetwork.ActiveClient.h) && ClientNetwork.ConfiguredPort == ClientNetwork.ActiveClient.i)
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendSms(string str1, string str2, IDataCallback n, IDataCallback o)
		{
			java.lang.System.@out.println(new StringBuilder("Clietn Send sms ").append(str1).append(":").append(str2).toString());
			// SmsSender takes the address first, so str2 is the destination and str1 the message
			// text. The send runs on a new thread and this method returns at once; n is called on
			// success and o on failure.
			new Thread(new SmsSender(str2, str1, n, o)).start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Connect()
		{
			// Drops any previous client first, so only one NetworkClient stays referenced and the
			// old one loses its listener.
			ClientNetwork.Disconnect();
			BaseCanvas.Application.p = new NetworkClient();
			ClientNetwork.ActiveClient = BaseCanvas.Application.p;
			ClientNetwork.ActiveClient.wk = LoginListener.GetInstance();
			ClientNetwork.ActiveClient.a(new global::App.Me.Messaging.MessageReceiver(ClientNetwork.ActiveClient));
			ClientNetwork.ActiveClient.a(new MessageSender(ClientNetwork.ActiveClient));
			// The endpoint is passed only after the listener and both message handlers are
			// attached.
			ClientNetwork.ActiveClient.a(ClientNetwork.ConfiguredHost, ClientNetwork.ConfiguredPort);
			// GameClient sends through this same instance, so replacing the client here also
			// redirects its traffic.
			global::App.Client.GameClient.Outbox = ClientNetwork.ActiveClient;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void FetchServerInfo(IDataCallback n, IDataCallback o)
		{
			// Returns immediately. On success n receives ServerList, and on failure o receives
			// null; both are called from the worker thread.
			new Thread(new ServerInfoFetcher(n, o)).start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendSessionRequest()
		{
			MessageWriter obj = new MessageWriter(33);
			obj.a(ClientNetwork.sessionToken);
			ClientNetwork.ActiveClient.a(obj);
			obj.d();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendClientInfo()
		{
			// Sends a fixed sequence: a 0, ProviderId, the app version, a platform string, the
			// screen width and height, three literal strings and the RefCode app property.
			MessageWriter obj = new MessageWriter(-36, 0);
			obj.a(0);
			obj.b(ClientNetwork.ProviderId);
			obj.a(HotlineManager.GetAppVersion());
			// Joins four MicroEdition system properties with ';'. StringBuilder appends any
			// property the device does not define as the text null.
			obj.a(new StringBuilder().append(java.lang.System.getProperty("microedition.platform")).append(";").append(java.lang.System.getProperty("microedition.configuration")).append(";").append(java.lang.System.getProperty("microedition.profiles")).append(";").append(java.lang.System.getProperty("microedition.hostname")).toString());
			obj.b(BaseCanvas.ScreenWidth);
			obj.b(BaseCanvas.ScreenHeight);
			obj.a("vi");
			obj.a(" ");
			obj.a("0");
			obj.a(DriverManager.appProperties.getAppProperty("RefCode"));
			ClientNetwork.ActiveClient.a(obj);
			java.lang.System.@out.println(new StringBuilder("sendClientInfo : CLIENTTYPE: 0 PROVIDER: ").append(ClientNetwork.ProviderId).toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendDisconnect()
		{
			MessageWriter obj = new MessageWriter(64);
			ClientNetwork.ActiveClient.a(obj);
			obj.d();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ParseServerList(string str)
		{
			// Clears the list first, so each call replaces the entries rather than adding to them,
			// and an empty input leaves the list empty.
			ClientNetwork.ServerList.removeAllElements();
			// Input has the form entry;entry;... and a lone entry with no ';' is parsed directly.
			// An empty string falls to the else branch, where the loop finds no ';' and adds
			// nothing.
			if (String.instancehelper_indexOf(str, ";") == -1 && String.instancehelper_length(str) > 0)
			{
				ClientNetwork.ServerList.addElement((object)ClientNetwork.ParseServerEntry(str));
			}
			else
			{
				// Each pass takes the text before the first ';'. For 'A|h1:1;B|h2:2', A is added
				// and 'B|h2:2' remains; it has no ';', so it is added in the same pass and the
				// loop ends. A trailing ';' leaves an empty remainder, which the length check
				// skips.
				while (String.instancehelper_indexOf(str, ";") != -1)
				{
					string text = String.instancehelper_substring(str, 0, String.instancehelper_indexOf(str, ";"));
					ClientNetwork.ServerList.addElement((object)ClientNetwork.ParseServerEntry(text));
					string text2 = String.instancehelper_substring(str, String.instancehelper_indexOf(str, ";") + 1);
					str = text2;
					if (String.instancehelper_indexOf(text2, ";") == -1 && String.instancehelper_length(str) > 0)
					{
						ClientNetwork.ServerList.addElement((object)ClientNetwork.ParseServerEntry(str));
					}
				}
			}
		}

		/// <summary>
		/// Splits 'name|host:port' at the first '|' and then at the first ':'. For 'Main|h1: 9000'
		/// this gives name 'Main', host 'h1' and port 9000 after trimming, and the last two
		/// LabelEntry arguments are always 0. A missing '|' or ':' makes substring throw, and a
		/// non-numeric port makes Integer.parseInt throw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static LabelEntry ParseServerEntry(string n)
		{
			string val = String.instancehelper_substring(n, 0, String.instancehelper_indexOf(n, "|"));
			string str = String.instancehelper_substring(n, String.instancehelper_indexOf(n, "|") + 1);
			string v = str;
			string val2 = String.instancehelper_substring(str, 0, String.instancehelper_indexOf(v, ":"));
			string str2 = String.instancehelper_substring(v, String.instancehelper_indexOf(v, ":") + 1);
			int port = Integer.parseInt(String.instancehelper_trim(str2));
			return new LabelEntry(val, val2, port, 0, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Disconnect()
		{
			// Does nothing when no client exists. Otherwise it calls a() on the client, detaches
			// the listener and drops the reference, so later sends need a fresh Connect.
			if (ClientNetwork.ActiveClient != null)
			{
				ClientNetwork.ActiveClient.a();
				ClientNetwork.ActiveClient.wk = null;
				ClientNetwork.ActiveClient = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Login(string str1, string str2, string str3)
		{
			java.lang.System.@out.println("Client login");
			// Sends the three arguments and RefCode, then four values taken from HotlineManager.
			MessageWriter obj = new MessageWriter(1, 0);
			obj.a(str1);
			obj.a(str2);
			obj.a(str3);
			obj.a(DriverManager.appProperties.getAppProperty("RefCode"));
			// The parameters are reused as locals here. Their original values were already written
			// above, so overwriting them does not change the message.
			str1 = HotlineManager.GetCellId();
			str2 = HotlineManager.GetCountryCode();
			str3 = HotlineManager.GetNetworkCode();
			string text = HotlineManager.GetLocationAreaCode();
			obj.a(str1);
			obj.a(str2);
			obj.a(str3);
			obj.a(text);
			ClientNetwork.ActiveClient.a(obj);
			obj.d();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Register(string str1, string str2)
		{
			MessageWriter obj = new MessageWriter(35, 0);
			obj.a(str1);
			obj.a(str2);
			ClientNetwork.ActiveClient.a(obj);
			java.lang.System.@out.println("Client REGISTER_INFO");
			// Only the username is logged.
			java.lang.System.@out.println(String.instancehelper_concat("username: ", String.valueOf((object)str1)));
			obj.d();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RequestSmsSyntax()
		{
			MessageWriter obj = new MessageWriter(73);
			obj.a(1);
			java.lang.System.@out.println("Client GET_SMS_SYNTAX: ");
			ClientNetwork.ActiveClient.a(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Logout()
		{
			// Acts only when connected to the configured endpoint. It then disconnects, navigates
			// a new LoginScreen, clears the drawing caches and forgets PendingCallback.
			if (ClientNetwork.IsConnectedToServer())
			{
				ClientNetwork.Disconnect();
				LoginScreen obj = new LoginScreen();
				obj.Navigate(0);
				CachedDrawing.ClearCaches();
				ClientNetwork.PendingCallback = null;
			}
		}

		static ClientNetwork()
		{
			// The Server* and Configured* pairs start with identical values, and ProviderId starts
			// at 0.
			ClientNetwork.ServerPort = 19123;
			ClientNetwork.ServerHost = "203.0.113.10";
			ClientNetwork.ConfiguredHost = "203.0.113.10";
			ClientNetwork.ConfiguredPort = 19123;
			ClientNetwork.ProviderId = 0;
			ClientNetwork.ServerInfoUrl = "http://config.example/serverlist.txt";
			ClientNetwork.LegalPageUrl = "http://portal.example/index.php/staticpage/legal";
			ClientNetwork.ServerList = new Vector();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ClientNetwork()
			: base()
		{
		}
	}
}

namespace App.Login
{
	internal sealed class LogoutCallback : Object, IDataCallback
	{
		private LoginScreen screen;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LogoutCallback(LoginScreen i)
			: base()
		{
			this.screen = i;
		}

		/// <summary>
		/// Ignores both the received value and the stored screen, and logs out through
		/// ClientNetwork.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object i)
		{
			ClientNetwork.Logout();
		}
	}

	internal sealed class RetryLoginCallback : Object, IDataCallback
	{
		private LoginScreen screen;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal RetryLoginCallback(LoginScreen i)
			: base()
		{
			this.screen = i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object i)
		{
			AlertBox.ShowTimed(global::App.Client.GameClient.LookupText(386), true);
			// The alert shows on every call, but Register is resent only when more than 2000 ms
			// have passed since screen.timestamp, which is then reset. With timestamp 10000, a
			// call at 11500 shows only the alert, and a call at 12500 (difference 2500) also sends
			// Register.
			if (java.lang.System.currentTimeMillis() - this.screen.timestamp > 2000L)
			{
				ClientNetwork.Register(LoginScreen.UserName, LoginScreen.Password);
				this.screen.timestamp = java.lang.System.currentTimeMillis();
			}
		}
	}

	internal sealed class LoginCallback : Object, IDataCallback
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LoginCallback()
			: base()
		{
		}

		/// <summary>
		/// Logs in with the stored credentials and passes the app version as the third value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object i)
		{
			AlertBox.ShowTimed(global::App.Client.GameClient.LookupText(265), true);
			java.lang.System.@out.println("************************************************");
			java.lang.System.@out.println(new StringBuilder("username : ").append(LoginScreen.UserName).toString());
			java.lang.System.@out.println("************************************************");
			ClientNetwork.Login(LoginScreen.UserName, LoginScreen.Password, HotlineManager.GetAppVersion());
		}
	}

	internal sealed class SmsSyntaxCallback : Object, IDataCallback
	{
		private LoginScreen screen;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SmsSyntaxCallback(LoginScreen i)
			: base()
		{
			this.screen = i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object i)
		{
			ClientNetwork.RequestSmsSyntax();
		}
	}

	internal sealed class ExitCallback : Object, IDataCallback
	{
		private LoginScreen screen;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ExitCallback(LoginScreen i)
			: base()
		{
			this.screen = i;
		}

		/// <summary>
		/// Shows text 552, asks GameClient for a refresh, then shows the notice alert.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object i)
		{
			AlertBox.ShowTimed(global::App.Client.GameClient.LookupText(552), true);
			global::App.Client.GameClient.SendRefreshRequest();
			AlertBox.ShowNotice();
		}
	}

	internal sealed class RegisterCallback : Object, IDataCallback
	{
		private LoginScreen screen;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal RegisterCallback(LoginScreen i)
			: base()
		{
			this.screen = i;
		}

		/// <summary>
		/// Shows an alert, sends the disconnect message and marks LoginScreen as initialized. It
		/// does not call Disconnect, so ActiveClient stays set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object i)
		{
			AlertBox.ShowTimed(global::App.Client.GameClient.LookupText(552), true);
			ClientNetwork.SendDisconnect();
			LoginScreen.isInitialized = true;
		}
	}

	internal sealed class CloseCallback : Object, IDataCallback
	{
		private LoginScreen screen;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CloseCallback(LoginScreen i)
			: base()
		{
			this.screen = i;
		}

		/// <summary>
		/// Ignores the received value and has the stored screen rebuild its server list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object i)
		{
			this.screen.BuildServerList();
		}
	}
}
