using System;
using App.Callbacks2;
using App.Login;
using emulator;
using vn.me.core;
using static Tests.TestEmulator;

namespace Tests
{
	// The program logged in to the stand-in server started in this process, as a user logs in on the login screen.
	public static class SocialSession
	{
		public static GameServer.Server Server;

		public static void LogIn(string user = "nongdan_an")
		{
			if (Server == null)
			{
				Server = new GameServer.Server();
				Server.Start(0, 0);
			}
			Start(GameJad);
			Until(() => BaseCanvas.l is LoginScreen, 20000);
			On(() =>
			{
				ClientNetwork.ServerHost = ClientNetwork.ConfiguredHost = "127.0.0.1";
				ClientNetwork.ServerPort = ClientNetwork.ConfiguredPort = Server.GamePort;
				LoginScreen.Login(user, "123456", false);
			});
			Until(() => BaseCanvas.l is App.Buddy.Screens.AreaSelectScreen, 20000);
		}

		public static void Key(int code)
		{
			Screen.KeyPressed(code);
			Screen.KeyReleased(code);
			System.Threading.Thread.Sleep(150);
		}

		public static void Shot(string name)
		{
			On(() => Screen.getScreenImg().getBitmap().Save("/tmp/sx/" + name + ".png"));
		}
	}
}
