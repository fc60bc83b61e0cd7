using System;
using App.Callbacks2;
using App.Login;
using App.Me.Screens;
using Net.Connection;

namespace Tests
{
	// The game logged in against a fresh in-process stand-in server, as a user picks a server and logs in.
	public sealed class FarmSession : IDisposable
	{
		public readonly GameServer.Server Server = new GameServer.Server();

		public FarmSession(string user)
		{
			Server.Start(0, 0);
			TestEmulator.Start(TestEmulator.GameJad);
			TestEmulator.Until(() => Title != null, 20000);
			object before = vn.me.core.BaseCanvas.l;
			TestEmulator.On(() =>
			{
				ClientNetwork.ServerHost = ClientNetwork.ConfiguredHost = ConnectionManager.ServerHost = "127.0.0.1";
				ClientNetwork.ServerPort = ClientNetwork.ConfiguredPort = ConnectionManager.ServerPort = Server.GamePort;
				ClientNetwork.Disconnect();
				ConnectionManager.Shutdown();
				LoginScreen.Login(user, "123456", false);
			});
			TestEmulator.Until(() => Title == "AREA_SELECT_SCREEN" && vn.me.core.BaseCanvas.l != before, 20000);
		}

		public static string Title
		{
			get { return vn.me.core.BaseCanvas.l == null ? null : ((GameScreen)(object)vn.me.core.BaseCanvas.l).Title; }
		}

		public void Dispose()
		{
			TestEmulator.On(() => ClientNetwork.Disconnect());
			Server.Stop();
		}
	}
}
