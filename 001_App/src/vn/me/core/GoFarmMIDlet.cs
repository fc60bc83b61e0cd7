using System.Runtime.CompilerServices;
using App.Callbacks2;
using App.Dialogs;
using App.Hotline;
using App.Login;
using game.platform;
using IKVM.Attributes;
using Net.Connection;

#pragma warning disable CS0109

namespace vn.me.core {
	// The MIDlet named in GoFarm.jad: sets the platform drivers, applies the server settings of the .jad,
	// creates the canvas and its loop and the hotline service, and shows the login screen.
	[SourceFile(null)]
	public sealed class GoFarmMIDlet : javax.microedition.midlet.MIDlet {
		private GameApp app;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GoFarmMIDlet() {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void startApp() {
			// A second startApp comes after a pause: it only resumes, keeping drivers, screens and
			// loop.
			if (app != null) {
				BaseCanvas.Paused = false;
				app.b();
				return;
			}
			// Drivers come first because ApplyServerSettings needs appProperties. Settings come
			// before any connection reads host or port, and the loop starts last, after the login
			// screen is set.
			DriverManager.init(this);
			ApplyServerSettings();
			app = new GameApp(this);
			BaseCanvas canvas = new BaseCanvas(app);
			DriverManager.currentDisplay.setCurrent(canvas);
			HotlineManager.Instance = new HotlineManager();
			MenuHandler.Instance = new MenuHandler();
			App.Game.Sprites.GameMenu.Initialize();
			new LoginScreen().Navigate(0);
			canvas.start();
		}

		// GoFarm-Server-Host / GoFarm-Server-Port / GoFarm-Server-List-URL in the .jad replace the built-in addresses.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ApplyServerSettings() {
			string host = DriverManager.appProperties.getAppProperty("GoFarm-Server-Host");
			string port = DriverManager.appProperties.getAppProperty("GoFarm-Server-Port");
			string listUrl = DriverManager.appProperties.getAppProperty("GoFarm-Server-List-URL");
			if (host != null) {
				host = java.lang.String.instancehelper_trim(host);
				ClientNetwork.ServerHost = host;
				ClientNetwork.ConfiguredHost = host;
				ConnectionManager.ServerHost = host;
			}
			if (port != null) {
				// A non-numeric port throws NumberFormatException out of startApp, before the
				// canvas is made.
				int value = java.lang.Integer.parseInt(java.lang.String.instancehelper_trim(port));
				ClientNetwork.ServerPort = value;
				ClientNetwork.ConfiguredPort = value;
				ConnectionManager.ServerPort = value;
			}
			if (listUrl != null) {
				ClientNetwork.ServerInfoUrl = java.lang.String.instancehelper_trim(listUrl);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void pauseApp() {
			// The loop thread keeps running but skips Update while Paused.
			BaseCanvas.Paused = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void destroyApp(bool unconditional) {
			// The loop ends after its current frame.
			BaseCanvas.Running = false;
		}
	}
}
