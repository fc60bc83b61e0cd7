using System.Runtime.CompilerServices;
using IKVM.Attributes;
using App.Buddy.Screens;
using App.Client;
using App.Dialogs;
using App.Game.Farm.Messages;
using App.Hotline;
using App.Login;
using App.Me.Messaging;
using App.Me.Screens;
using App.Screens;
using Game.Services;

namespace App.Callbacks2
{
	// Listener of the game socket before login (ClientNetwork.Connect installs it). Once the server's key is in
	// (Refresh) it sends the client info and runs ClientNetwork.PendingCallback; it handles the replies to login 1,
	// register 35, SMS sent 57, info 72, SMS syntax 73 and notices 45 (layouts in stubs/GameServer/Session.cs); a good login
	// fills GameState.CurrentPlayer, hands the socket to MessageDispatcher and opens the hub (or character creation).
	[SourceFile(null)]
	public sealed class LoginListener : java.lang.Object, IScreenListener
	{
		/// <summary>
		/// The single shared listener; GetInstance creates it on first use and returns the same one
		/// afterwards.
		/// </summary>
		private static LoginListener instance;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IScreenListener GetInstance()
		{
			if (instance == null)
			{
				instance = new LoginListener();
			}
			return instance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DispatchIncoming(MessageWriter e)
		{
			try
			{
				switch (e.Command)
				{
				case 1:
				{
					AlertBox.CloseIfPending();
					// A login reply starts with a success flag. On failure only the message text
					// follows, and it is shown in a choice box.
					if (!e.b().readBoolean())
					{
						AlertBox.ShowChoice(e.b().readUTF(), true);
						break;
					}
					// These reads must stay in wire order, because each one consumes the next
					// field. hasCharacter sits between Title and Flags.
					LazyImage player = new LazyImage();
					player.Id = e.b().readInt();
					player.Title = e.b().readUTF();
					bool hasCharacter = e.b().readBoolean();
					player.Flags = (byte)(sbyte)e.b().readByte();
					player.Index = e.b().readInt();
					player.Version = e.b().readInt();
					player.Position = e.b().readLong();
					player.Length = e.b().readLong();
					player.Width = e.b().readInt();
					player.Scale = e.b().readInt();
					player.Key = e.b().readUTF();
					GameState.CurrentPlayer = player;
					// The nick and password are kept only when HotlineManager.HotlineEnabled;
					// otherwise both records are overwritten with empty strings.
					GameClient.SaveStringRecord("nick", HotlineManager.HotlineEnabled ? LoginScreen.UserName : "");
					GameClient.SaveStringRecord("pass", HotlineManager.HotlineEnabled ? LoginScreen.Password : "");
					// From here on the socket's messages go to MessageDispatcher instead of this
					// listener.
					ClientNetwork.ActiveClient.wk = MessageDispatcher.GetInstance();
					new AreaSelectScreen().Navigate(0);
					// The hub is navigated to first, so character creation opens on top of it.
					if (!hasCharacter)
					{
						new ProfileDialog().Activate(true);
					}
					break;
				}
				case 35:
					AlertBox.CloseIfPending();
					// C# evaluates arguments left to right, so the four fields are read in wire
					// order: text, flag, text, text.
					HotlineManager.Instance.ReceiveMessage(e.b().readUTF(), e.b().readBoolean(), e.b().readUTF(), e.b().readUTF());
					break;
				case 57:
					// The leading flag is read only to reach the message text.
					e.b().readBoolean();
					AlertBox.CloseIfPending();
					AlertBox.ShowChoice(e.b().readUTF(), true);
					break;
				case 72:
				{
					sbyte kind = (sbyte)e.b().readByte();
					string text = e.b().readUTF();
					string number = e.b().readUTF();
					AlertBox.CloseIfPending();
					// Both strings are always read. Kind 2 dials the number; any other kind shows
					// the text.
					if (kind == 2)
					{
						HotlineManager.DialHotline(number);
					}
					else
					{
						AlertBox.ShowChoice(text, true);
					}
					break;
				}
				case 73:
					HotlineManager.Instance.HandleSmsReceived((byte)e.b().readByte(), e.b().readUTF(), e.b().readUTF());
					break;
				case 45:
					// Server notices (the version check "Tải phiên bản mới" is asked before login) read as after login.
					MessageDispatcher.GetInstance().DispatchIncoming(e);
					break;
				}
				// The catch below swallows every exception, so e.d() is skipped whenever a read
				// throws.
				e.d();
			}
			catch (global::System.Exception)
			{
			}
		}

		// The connection is open and keyed.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Refresh()
		{
			ClientNetwork.SendClientInfo();
			// FailureCallback is cleared first so that a later Show cannot run it after a
			// successful connect.
			ClientNetwork.FailureCallback = null;
			if (ClientNetwork.PendingCallback != null)
			{
				// The pending action runs at most once per connect and is dropped afterwards.
				ClientNetwork.PendingCallback.Receive(null);
				ClientNetwork.PendingCallback = null;
			}
		}

		// The connection could not be made.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Show()
		{
			// A failed connect drops the pending action so that a later successful connect does
			// not run it.
			ClientNetwork.PendingCallback = null;
			AlertBox.CloseIfPending();
			if (ClientNetwork.FailureCallback != null)
			{
				ClientNetwork.FailureCallback.Receive(null);
				ClientNetwork.FailureCallback = null;
				return;
			}
			// Without a failure callback, the generic connection-failed text 82 is shown.
			AlertBox.ShowChoice(GameClient.LookupText(82), true);
		}

		// The connection was lost.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Close()
		{
			AlertBox.CloseIfPending();
			AlertBox.ShowChoice(GameMessageHub.GetText(43), true);
		}
	}
}
