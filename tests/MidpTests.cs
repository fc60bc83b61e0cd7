/*
 * Exercises the emulator's MIDP layer through the running game. It checks record stores kept
 * across an exit and restart, a Form with a text field and two commands driven by simulated keys,
 * an Alert's timeout, and an HTTP GET against a local HttpListener. The form test hands the
 * display back to the game canvas before it ends.
 */
using System.Net;
using App.Client;
using emulator;
using javax.microedition.io;
using javax.microedition.lcdui;
using javax.microedition.rms;
using vn.me.core;
using Xunit;
using static Tests.GameDriver;
using static Tests.TestEmulator;

namespace Tests
{
	// KEmulator's MIDP implementation, as the game joins it and directly where the game reaches it only over the network.
	[Collection("Emulator")]
	public class MidpTests
	{
		[Fact]
		public void TheGamesRecordStoresSurviveARestart()
		{
			StartGame();
			GameClient.SaveRecord("test_store", new byte[] { 1, 2, 3 });
			Exit();
			StartGame();
			Assert.Equal(new byte[] { 1, 2, 3 }, GameClient.ReadRecord("test_store"));
			GameClient.DeleteRecord("test_store");
			Assert.Null(GameClient.ReadRecord("test_store"));
		}

		[Fact]
		public void AFormTakesTypedTextAndItsSoftKeysFireItsCommands()
		{
			StartGame();
			Form form = new Form("Form");
			javax.microedition.lcdui.TextField field = new javax.microedition.lcdui.TextField("Name", "", 10, 0);
			form.append(field);
			Command ok = new Command("OK", Command.OK, 0), back = new Command("Back", Command.BACK, 0);
			form.addCommand(ok);
			form.addCommand(back);
			Listener listener = new Listener();
			form.setCommandListener(listener);
			Emulator.getCurrentDisplay().setCurrent(form);
			Settle();
			// Multi-tap input: three presses of 4 cycle through g, h and i and leave i, then 6
			// starts a new letter with m.
			Key('4', '4', '4', '6');
			Assert.Equal("im", field.getString());
			Key(LeftSoft);
			Assert.Same(ok, listener.Last);
			Key(RightSoft);
			Assert.Same(back, listener.Last);
			// Puts the game canvas back on the display so later tests start from it.
			BaseCanvas.Instance.ShowCanvas();
			Until(() => Current is BaseCanvas);
		}

		[Fact]
		public void AnAlertGoesBackToThePreviousScreenAfterItsTimeout()
		{
			StartGame();
			Display display = Emulator.getCurrentDisplay();
			Alert alert = new Alert("Alert", "Text", null, null);
			// After the 500 ms timeout the display must return to the screen that was current
			// before setCurrent, which is the game's canvas.
			alert.setTimeout(500);
			display.setCurrent(alert);
			Assert.Same(alert, display.getCurrent());
			Until(() => display.getCurrent() is BaseCanvas, 3000);
		}

		[Fact]
		public void AnHttpReadGetsTheServersReply()
		{
			// Binds port 0 to learn a free port, then releases it for the HttpListener.
			System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			using (HttpListener server = new HttpListener())
			{
				server.Prefixes.Add("http://127.0.0.1:" + port + "/");
				server.Start();
				// Answers the single request with the UTF-8 bytes of a text that holds non-ASCII
				// letters, so the read checks that the bytes pass through unchanged.
				server.GetContextAsync().ContinueWith(t =>
				{
					byte[] body = System.Text.Encoding.UTF8.GetBytes("Máy chủ 1|127.0.0.1:19123");
					t.Result.Response.OutputStream.Write(body, 0, body.Length);
					t.Result.Response.Close();
				});
				HttpConnection http = (HttpConnection)Connector.open("http://127.0.0.1:" + port + "/serverlist.txt");
				Assert.Equal(200, http.getResponseCode());
				java.io.DataInputStream input = http.openDataInputStream();
				byte[] read = new byte[64];
				int n = 0, b;
				// Reads byte by byte until -1; the 28-byte reply fits the 64-byte buffer.
				while ((b = input.read()) != -1)
				{
					read[n++] = (byte)b;
				}
				http.close();
				Assert.Equal("Máy chủ 1|127.0.0.1:19123", System.Text.Encoding.UTF8.GetString(read, 0, n));
			}
		}

		/// <summary>
		/// Keeps the last command fired, so each soft key can be checked against the command it
		/// should raise.
		/// </summary>
		private sealed class Listener : java.lang.Object, CommandListener
		{
			public Command Last;

			public void commandAction(Command c, Displayable d)
			{
				Last = c;
			}
		}
	}
}
