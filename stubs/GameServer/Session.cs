// Stand-in for the GoFarm game server: one client connection (main game socket or image socket), the pre-login replies and the top-level commands.
using System;
using System.IO;
using System.Net.Sockets;

namespace GameServer
{
	// Pre-login protocol. The client code does not show these replies; the stand-in defines them here once
	// (the client's side: App.Callbacks2.LoginListener, 001_App/src/GofarmServer/Gofarm_PrinoVan/App/Callbacks2/LoginListener.cs,
	// which ClientNetwork.Connect installs, and the reader App.Me.Messaging.MessageReceiver for the key frame):
	//
	//  * Key: on every accepted connection the server's first frame is cmd -27 (unencrypted), payload `i64 seed`.
	//    Both sides then use `new XteaCipher(seed)`. The client's reader takes this frame itself (it sets NetworkClient.Cipher;
	//    the image socket's listener never sees it), then the listener hears Refresh (connection open): the pre-login
	//    listener sends client info -36 and runs ClientNetwork.PendingCallback.
	//  * Encryption (as the client code shows it): messages the client builds with the 2-argument MessageWriter(cmd, 0)
	//    (cmd -36, 1, 35 with passwords, 71 with card codes, the latter sent after login) are encrypted (flag 1); the 1-argument
	//    ones are plain. The second argument is not written into the payload. The server's reply to an encrypted request is
	//    encrypted too; everything else travels plain (flag 0).
	//  * 1 login reply: `bool ok`; false: `utf message`; true: `i32 playerId, utf userName, bool hasCharacter, i8 gender, i32 level,
	//    i32 progress, i64 money, i64 gold, i32 xp, i32 xpMax, utf characterName` (the 1/88 stats fields, without bonus).
	//  * 35 register reply: `utf title, bool sendSms, utf smsText, utf number` = HotlineManager.ReceiveMessage(title, sendSms, smsText, number).
	//    A taken name: title = the name, sendSms false, "" , "". Otherwise the account exists but is not activated until cmd 57.
	//  * 57 (SMS sent: utf smsText, utf number) reply: `bool ok, utf message`; ok activates the account named in the register SMS.
	//  * 72 (i8 kind) reply: `i8 kind, utf text, utf number`; kind 2 = call centre (client dials number), kind 1 = share (client shows text).
	//  * 73 (i8 type) reply: `i8 type, utf syntax, utf number` = HotlineManager.HandleSmsReceived(type, syntax, number); syntax has a '?'.
	//  * 100 change password (i32 playerId, utf old, utf new) reply: cmd 100 `utf message` (MessageDispatcher shows it).
	//  * 101 feedback (utf text): stored, no reply. 64: the server closes the connection.
	//  * 122/2/8 version check is answered before login as after it (45/2 download prompt or 45/0 notice); the pre-login
	//    listener hands 45 to MessageDispatcher.
	public sealed partial class Session
	{
		public const int CmdKey = -27;
		public const string SmsNumber = "8085";
		public const string HotlineNumber = "19000000";

		private readonly Server server;
		private readonly TcpClient client;
		private readonly NetworkStream stream;
		private readonly XteaCipher cipher;
		private readonly object sendLock = new object();
		private World world { get { return server.World; } }

		public Player Player;
		public int ViewedOwnerId;

		public Session(Server server, TcpClient client)
		{
			this.server = server;
			this.client = client;
			stream = client.GetStream();
			long seed;
			lock (world.Lock) seed = ((long)world.Rng.Next() << 32) ^ (uint)world.Rng.Next() ^ DateTime.UtcNow.Ticks;
			cipher = new XteaCipher(seed);
			Send(new Message(CmdKey, new JavaWriter().Long(seed).ToArray()));
		}

		public void Run()
		{
			try
			{
				Message m;
				while ((m = Framing.Read(stream, cipher)) != null)
				{
					server.Trace("recv " + m.Command + (m.Encrypted ? " (encrypted)" : "") + " " + m.Payload.Length + " bytes");
					try
					{
						if (!Handle(m)) break;
					}
					catch (EndOfStreamException)
					{
						server.Trace("short payload in cmd " + m.Command);
					}
				}
			}
			catch (Exception e)
			{
				server.Trace("session ends: " + e.Message);
			}
			lock (world.Lock)
			{
				if (Player != null) LeaveScene();
			}
			Close();
			server.Remove(this);
		}

		public void Close()
		{
			try { client.Close(); } catch (Exception) { }
		}

		public void Send(Message m)
		{
			byte[] frame = Framing.Encode(m, cipher);
			lock (sendLock)
			{
				try
				{
					stream.Write(frame, 0, frame.Length);
					stream.Flush();
				}
				catch (Exception) { }
			}
			server.Trace("sent " + m.Command + (m.Command == 108 && m.Payload.Length >= 2 ? "/" + (sbyte)m.Payload[0] + "/" + (sbyte)m.Payload[1] : "") + " " + m.Payload.Length + " bytes");
		}

		private void Reply(Message request, int cmd, JavaWriter w)
		{
			Send(new Message(cmd, w.ToArray(), request.Encrypted));
		}

		// Game sub-protocol reply: cmd 108, i8 group, i8 sub, payload.
		public void Send108(int group, int sub, JavaWriter payload)
		{
			byte[] p = payload.ToArray();
			byte[] all = new byte[p.Length + 2];
			all[0] = (byte)group;
			all[1] = (byte)sub;
			Array.Copy(p, 0, all, 2, p.Length);
			Send(new Message(108, all));
		}

		// Returns false when the connection is to be closed.
		private bool Handle(Message m)
		{
			JavaReader r = m.Reader();
			lock (world.Lock)
			{
				switch (m.Command)
				{
				case -36:
					r.Byte(); r.Int();
					clientVersion = r.Utf();
					server.Trace("client info: version " + clientVersion);
					return true;
				case 1: Login(m, r); return true;
				case 35: Register(m, r); return true;
				case 57: SmsSent(m, r); return true;
				case 64: return false;
				case 72: Info(m, r); return true;
				case 73: SmsSyntax(m, r); return true;
				case 100: ChangePassword(m, r); return true;
				case 101:
					if (Player != null) Player.Feedback.Add(r.Utf());
					return true;
				case 110: Image(r); return true;
				case 108:
					if (Player != null) Game(r);
					return true;
				case 122:
					// The version check (122/2/8, the login screen's "Tải phiên bản mới") is answered before login too.
					if (Player != null) Other(m, r);
					else if (m.Payload.Length >= 2 && m.Payload[0] == 2 && m.Payload[1] == 8) Dialogs(r);
					return true;
				default:
					if (Player != null) Other(m, r);
					return true;
				}
			}
		}

		private void Login(Message m, JavaReader r)
		{
			string user = r.Utf(), pass = r.Utf();
			Player p = world.Find(user);
			JavaWriter w = new JavaWriter();
			if (p == null || p.Password != pass)
			{
				Reply(m, 1, w.Bool(false).Utf("Sai tên đăng nhập hoặc mật khẩu."));
				return;
			}
			if (!p.Activated)
			{
				Reply(m, 1, w.Bool(false).Utf("Tài khoản chưa được kích hoạt. Xin gửi tin nhắn đăng ký."));
				return;
			}
			Player = p;
			ViewedOwnerId = p.Id;
			server.Trace("login " + p.UserName + " id " + p.Id);
			Reply(m, 1, w.Bool(true).Int(p.Id).Utf(p.UserName).Bool(p.HasCharacter).Byte(p.Gender).Int(p.Level).Int(p.Progress)
				.Long(p.Money).Long(p.Gold).Int(p.Xp).Int(p.XpMax).Utf(p.DisplayName));
		}

		private void Register(Message m, JavaReader r)
		{
			string user = r.Utf().Trim().ToLowerInvariant(), pass = r.Utf();
			JavaWriter w = new JavaWriter();
			if (world.Find(user) != null)
			{
				Reply(m, 35, w.Utf(user).Bool(false).Utf("").Utf(""));
				return;
			}
			world.Create(user, pass);
			Reply(m, 35, w.Utf("").Bool(true).Utf("GF DK " + user).Utf(SmsNumber));
		}

		private void SmsSent(Message m, JavaReader r)
		{
			string text = r.Utf();
			string[] parts = text.Split(' ');
			bool register = parts.Length >= 3 && parts[0] == "GF" && parts[1] == "DK";
			if (!register && Player != null)
			{
				TopUpSms(m);
				return;
			}
			Player p = register ? world.Find(parts[2]) : null;
			if (p == null)
			{
				Reply(m, 57, new JavaWriter().Bool(false).Utf("Không tìm thấy tài khoản cần kích hoạt."));
				return;
			}
			p.Activated = true;
			Reply(m, 57, new JavaWriter().Bool(true).Utf("Tài khoản " + p.UserName + " đã được kích hoạt. Xin đăng nhập."));
		}

		private void Info(Message m, JavaReader r)
		{
			int kind = r.Byte();
			string text = kind == 2 ? "Tổng đài hỗ trợ GoFarm" : "Soạn tin GF TANG " + (Player != null ? Player.UserName : "<tên>") + " gửi " + SmsNumber + " để mời bạn bè.";
			Reply(m, 72, new JavaWriter().Byte(kind).Utf(text).Utf(kind == 2 ? HotlineNumber : SmsNumber));
		}

		private void SmsSyntax(Message m, JavaReader r)
		{
			int type = r.Byte();
			Reply(m, 73, new JavaWriter().Byte(type).Utf("GF MK ?").Utf(SmsNumber));
		}

		private void ChangePassword(Message m, JavaReader r)
		{
			r.Int();
			string old = r.Utf(), now = r.Utf();
			string text;
			if (Player == null) text = "Bạn chưa đăng nhập.";
			else if (Player.Password != old) text = "Mật khẩu cũ không đúng.";
			else if (now.Length == 0) text = "Mật khẩu mới không được rỗng.";
			else { Player.Password = now; text = "Đổi mật khẩu thành công."; }
			Reply(m, 100, new JavaWriter().Utf(text));
		}

		// Image socket: cmd 110 `i32 userOrOwnerId, i8 2, utf key` → cmd 110 `i8 2, utf key, i32 len, PNG` (ServerConnection reads type first);
		// a key with no art gets a 1x1 PNG, which the client takes for a missing picture (no wider than Assets.os).
		private void Image(JavaReader r)
		{
			r.Int();
			int type = r.Byte();
			string key = r.Utf();
			byte[] png = key.Contains(",bg,") ? BlankPng.Make(40, 40, 30, 0xD2B450) : BlankPng.Make(1, 1);
			Send(new Message(110, new JavaWriter().Byte(type == 4 ? 4 : 2).Utf(key).Int(png.Length).Bytes(png).ToArray()));
		}

		// The stats the client shows in the title (108/1/88).
		public void SendStats(Player p, int bonus = 0)
		{
			Send108(1, 88, new JavaWriter().Byte(p.Gender).Int(p.Level).Int(p.Progress).Int(bonus).Long(p.Money).Long(p.Gold)
				.Int(p.Xp).Int(p.XpMax).Utf(p.DisplayName));
		}
	}
}
