// Stand-in for the GoFarm game server: listeners (game/image TCP socket and the HTTP server list) on 127.0.0.1, startable in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	public sealed class Server
	{
		public const int DefaultGamePort = 19123;
		public const int DefaultHttpPort = 19180;

		public readonly World World = new World();
		public int GamePort { get; private set; }
		public int HttpPort { get; private set; }
		public TextWriter Log = TextWriter.Null;

		private TcpListener game;
		private TcpListener http;
		private readonly List<Session> sessions = new List<Session>();
		private volatile bool running;

		// Starts both listeners; a port of 0 takes a free one (read GamePort / HttpPort afterwards).
		public void Start(int gamePort, int httpPort)
		{
			game = new TcpListener(IPAddress.Loopback, gamePort);
			game.Start();
			GamePort = ((IPEndPoint)game.LocalEndpoint).Port;
			http = new TcpListener(IPAddress.Loopback, httpPort);
			http.Start();
			HttpPort = ((IPEndPoint)http.LocalEndpoint).Port;
			running = true;
			new Thread(AcceptGame) { IsBackground = true, Name = "GameServer.game" }.Start();
			new Thread(AcceptHttp) { IsBackground = true, Name = "GameServer.http" }.Start();
			Trace("listening on 127.0.0.1:" + GamePort + " (game), 127.0.0.1:" + HttpPort + " (server list)");
		}

		public void Stop()
		{
			running = false;
			try { game?.Stop(); } catch (Exception) { }
			try { http?.Stop(); } catch (Exception) { }
			lock (sessions)
			{
				foreach (Session s in sessions) s.Close();
				sessions.Clear();
			}
		}

		// Shows a server-driven dialog to every session of a logged-in player: "notice", "ticker", "scroll", "page", "accept",
		// "question", "form", "vote" or "events" (cmd 45 / 122 messages built from the stand-in's own content).
		public void Show(string userName, string what)
		{
			lock (World.Lock)
			{
				foreach (Session s in Sessions())
					if (s.Player != null && s.Player.UserName == userName.Trim().ToLowerInvariant()) s.Show(what);
			}
		}

		// Text of the server list as the client parses it (ClientNetwork.ParseServerList): name|host:port;… The client decodes it
		// with the MIDlet's default encoding (ISO-8859-1 unless set otherwise), so the name is ASCII.
		public string ServerListText { get { return "May chu 1|127.0.0.1:" + GamePort; } }

		internal void Trace(string line)
		{
			lock (Log) Log.WriteLine("[server] " + line);
		}

		internal IEnumerable<Session> Sessions()
		{
			lock (sessions) return sessions.ToArray();
		}

		internal void Remove(Session s)
		{
			lock (sessions) sessions.Remove(s);
		}

		private void AcceptGame()
		{
			while (running)
			{
				TcpClient c;
				try { c = game.AcceptTcpClient(); }
				catch (Exception) { return; }
				Session s = new Session(this, c);
				lock (sessions) sessions.Add(s);
				new Thread(s.Run) { IsBackground = true, Name = "GameServer.session" }.Start();
			}
		}

		private void AcceptHttp()
		{
			while (running)
			{
				TcpClient c;
				try { c = http.AcceptTcpClient(); }
				catch (Exception) { return; }
				new Thread(() => ServeHttp(c)) { IsBackground = true }.Start();
			}
		}

		// Any GET (the client asks ServerInfoUrl?<millis>) gets the server list, pointing at this stand-in.
		private void ServeHttp(TcpClient c)
		{
			try
			{
				using (c)
				{
					NetworkStream s = c.GetStream();
					StreamReader r = new StreamReader(s, Encoding.ASCII);
					string request = r.ReadLine() ?? "";
					string line;
					while (!string.IsNullOrEmpty(line = r.ReadLine())) { }
					Trace("http " + request);
					byte[] body = Encoding.UTF8.GetBytes(ServerListText);
					byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
					s.Write(head, 0, head.Length);
					s.Write(body, 0, body.Length);
					s.Flush();
				}
			}
			catch (Exception) { }
		}
	}
}
