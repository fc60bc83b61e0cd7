// Stand-in for the GoFarm game server: command line. Usage: GameServer.exe [gamePort=19123] [httpPort=19180]
using System;
using System.Linq;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int gamePort = args.Length > 0 ? int.Parse(args[0]) : Server.DefaultGamePort;
			int httpPort = args.Length > 1 ? int.Parse(args[1]) : Server.DefaultHttpPort;
			Server server = new Server { Log = Console.Out };
			server.Start(gamePort, httpPort);
			Console.WriteLine("GoFarm stand-in server: game 127.0.0.1:" + server.GamePort + ", server list http://127.0.0.1:" + server.HttpPort + "/ (Ctrl+C stops)");
			Console.WriteLine("A line notice, ticker, scroll, page, accept, question, form, vote or events shows that dialog to the players logged in.");
			new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
					foreach (string user in server.Sessions().Where(s => s.Player != null).Select(s => s.Player.UserName).Distinct().ToList())
						server.Show(user, line.Trim());
			}) { IsBackground = true }.Start();
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
