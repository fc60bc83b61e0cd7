// Stand-in for the GoFarm game server: command line. Usage: GameServer.exe [gamePort=19123] [httpPort=19180]
using System;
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
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
