/*
 * Drives the emulator's Options dialog through its SWT widgets and checks three effects: lines
 * written to property.txt, values read back after Exit and Start, and the behaviour that ticked
 * check boxes switch on. Options opens the dialog from the menu, applies an edit on the UI thread,
 * then closes the dialog with OK or Cancel and waits until the shell is disposed. Tests that
 * change stored settings copy property.txt first. In finally, they stop the emulator, write the
 * copy back and start again, so later tests see the original settings.
 */
using System;
using System.IO;
using System.Linq;
using emulator;
using emulator.ui.swt;
using javax.microedition.io;
using javax.microedition.rms;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.widgets;
using Xunit;
using static Tests.TestEmulator;

namespace Tests
{
	[Collection("Emulator")]
	public class OptionsTests
	{
		/// <summary>
		/// The emulator's property object, cast to the dialog so the static OptionsDialog getters
		/// can reach its widgets.
		/// </summary>
		private static OptionsDialog Dialog
		{
			get { return (OptionsDialog)Emulator.getEmulator().getProperty(); }
		}

		private static string PropertyFile
		{
			get { return Path.Combine(Emulator.getAbsolutePath(), "property.txt"); }
		}

		// Tool > Options..., the edit on the UI thread, then the button (OK or Cancel) and waits until the dialog is gone.
		private static void Options(Action<Shell> edit, string button = "OK")
		{
			Menu("Tool", "Options...");
			Shell shell = Windows.WaitFor("Options & Properties");
			// If the edit throws, button is switched to Cancel before the finally clicks it, so a
			// half-done edit is not kept; the exception is then rethrown.
			On(() =>
			{
				try
				{
					edit(shell);
				}
				catch
				{
					button = "Cancel";
					throw;
				}
				finally
				{
					Windows.Click(Windows.Find<Button>(shell, b => Windows.Text(b) == button));
				}
			});
			// Waits for the shell to be disposed so the next step sees the settings the button
			// applied.
			Until(() => On(() => shell.isDisposed()));
		}

		private static int[] CanvasSize()
		{
			return On(() => { var s = Windows.Find<Canvas>(Windows.Main, c => true).getSize(); return new[] { s.x, s.y }; });
		}

		private static int Green(emulator.graphics2D.IImage image)
		{
			// Counts pixels whose RGB, with alpha masked off, is pure green; a larger font size in
			// the preview should paint more of them.
			return image.getData().Count(p => (p & 0xFFFFFF) == 0x00FF00);
		}

		[Fact]
		public void SettingsChangedInOptionsAreWrittenAndReadBackAtTheNextStart()
		{
			Start();
			string saved = File.ReadAllText(PropertyFile);
			try
			{
				Options(shell =>
				{
					Assert.Equal(new[] { "Custom", "KeyMap", "SysFont", "System", "CoreAPI", "Records", "Network" }, Windows.Items(Windows.Find<CTabFolder>(shell, f => true)));
					Windows.After<Text>(shell, "Screen Width:").setText("200");
					Windows.After<Text>(shell, "Screen Height:").setText("300");
					Combo encoding = Windows.After<Combo>(shell, "Default Encoding:");
					encoding.select(Array.IndexOf(Windows.Items(encoding), "UTF-8"));
					// A key pressed in the left soft key field is captured as its name, so q shows
					// as Q.
					Windows.Press(OptionsDialog.GetKeyMapLskText(Dialog), 'q');
					Assert.Equal("Q", OptionsDialog.GetKeyMapLskText(Dialog).getText());
					Windows.After<Spinner>(shell, "Large Size:").setSelection(10);
					int before = Green(OptionsDialog.GetLargePreviewImage(Dialog));
					Windows.After<Spinner>(shell, "Large Size:").setSelection(30);
					Assert.True(Green(OptionsDialog.GetLargePreviewImage(Dialog)) > before, "the large preview is redrawn bigger");
					Windows.After<Spinner>(shell, "Small Size:").setSelection(9);
					OptionsDialog.GetRmsFolderText(Dialog).setText("/rms_test");
					OptionsDialog.GetProxyHostText(Dialog).setText("127.0.0.1");
					OptionsDialog.GetProxyPortText(Dialog).setText("3128");
				});
				string written = File.ReadAllText(PropertyFile);
				foreach (string line in new[] { "SCREEN_WIDTH=200", "SCREEN_HEIGHT=300", "FileEncoding=UTF-8", "MAP_KEY_LSOFT=Q", "FontLargeSize=30", "FontSmallSize=9", "RMSFolder=/rms_test", "ProxyHost=127.0.0.1", "ProxyPort=3128" })
				{
					Assert.Contains(line, written);
				}
				Assert.Equal(new[] { 240, 320 }, CanvasSize()); // the size applies from the next start
				Exit();
				Start();
				Assert.Equal(new[] { 200, 300 }, CanvasSize());
				Assert.Equal("UTF-8", EmulatorState.fileEncoding);
				Assert.Equal(30, Dialog.getFontLargeSize());
				// The record folder is the chosen folder plus a subfolder named after the device
				// and the 200x300 size.
				Assert.EndsWith("rms_test/SonyEricssonK800_200x300/", Dialog.getRmsFolderPath().Replace('\\', '/'));
				// the captured key now drives the left soft key
				Assert.Equal(17, KeyCodeTable.c('q'));
			}
			finally
			{
				Exit();
				// The saved text is written back while the emulator is stopped, and the Start
				// below reads it, undoing the test's settings. The rms_test folder held the stores
				// created under the test settings.
				File.WriteAllText(PropertyFile, saved);
				Directory.Delete(Path.Combine(Emulator.getAbsolutePath(), "rms_test"), true);
				Start();
			}
		}

		// Ticks (or unticks) a check box of the Options dialog and OK.
		private static void Tick(string check, bool on)
		{
			Options(shell => Windows.Find<Button>(shell, b => Windows.Text(b) == check).setSelection(on));
		}

		[Fact]
		public void WithKeyRepeatedTickedAKeyHeldDownRepeats()
		{
			Start();
			MainWindowTests.KeyCanvas canvas = MainWindowTests.Show();
			Tick("Enable Canvas.keyRepeated(int).", true);
			try
			{
				On(() =>
				{
					Canvas screen = Windows.Find<Canvas>(Windows.Main, c => true);
					screen.notifyListeners(SWT.KeyDown, new Event { keyCode = '2' });
					screen.notifyListeners(SWT.KeyDown, new Event { keyCode = '2' }); // the key held: the window system repeats it
					screen.notifyListeners(SWT.KeyUp, new Event { keyCode = '2' });
				});
				// 50 is the character code of '2'. The expected string holds it once for the
				// press, once for the repeat and once for the release, in that order.
				Until(() => canvas.keys == "+50*50-50");
			}
			finally
			{
				Tick("Enable Canvas.keyRepeated(int).", false);
			}
		}

		[Fact]
		public void WithSetFullScreenModeIgnoredTheCanvasKeepsItsSize()
		{
			Start();
			MainWindowTests.KeyCanvas canvas = MainWindowTests.Show();
			// The height is taken before the tick, so the check compares against the size the
			// canvas had without full screen mode.
			int height = canvas.getHeight();
			Tick("Ignore Canvas.setFullScreenMode(boolean).", true);
			try
			{
				canvas.setFullScreenMode(true);
				Assert.Equal(height, canvas.getHeight());
			}
			finally
			{
				Tick("Ignore Canvas.setFullScreenMode(boolean).", false);
			}
		}

		[Fact]
		public void FileEncodingIsTheMidletsConversionBetweenBytesAndText()
		{
			Start();
			string saved = File.ReadAllText(PropertyFile);
			try
			{
				Options(shell =>
				{
					Combo encoding = Windows.After<Combo>(shell, "Default Encoding:");
					encoding.select(Array.IndexOf(Windows.Items(encoding), "UTF-16BE"));
				});
				Exit();
				Start(GameJad);
				// After the restart with the game's descriptor, the MIDlet's microedition.encoding
				// property must report the chosen encoding.
				Until(() => java.lang.System.getProperty("microedition.encoding") == "UTF-16BE");
				// Big-endian UTF-16 gives two bytes for A, the zero high byte first, with no byte
				// order mark.
				Assert.Equal(new byte[] { 0, 0x41 }, java.lang.String.instancehelper_getBytes("A"));
			}
			finally
			{
				Exit();
				File.WriteAllText(PropertyFile, saved);
				Start(GameJad);
			}
		}

		[Fact]
		public void TheMidletsHttpConnectionsGoThroughTheHttpProxy()
		{
			Start();
			GameServer.Server proxy = new GameServer.Server(); // answers any GET with the server list
			proxy.Start(0, 0);
			try
			{
				Options(shell =>
				{
					// Selects the second proxy type and points it at the local server's HTTP port.
					OptionsDialog.GetProxyTypeCombo(Dialog).select(1);
					OptionsDialog.GetProxyHostText(Dialog).setText("127.0.0.1");
					OptionsDialog.GetProxyPortText(Dialog).setText(proxy.HttpPort.ToString());
				});
				HttpConnection http = (HttpConnection)Connector.open("http://serverlist.example/serverlist.txt"); // only the proxy knows it (loopback addresses bypass a proxy, as in Java)
				Assert.Equal(200, http.getResponseCode());
				http.close();
			}
			finally
			{
				Options(shell => OptionsDialog.GetProxyTypeCombo(Dialog).select(0));
				proxy.Stop();
			}
		}

		[Fact]
		public void AnEmptyOrNonNumericScreenSizeFallsBackTo240x320AtTheNextStart()
		{
			Start();
			string saved = File.ReadAllText(PropertyFile);
			try
			{
				// Two bad inputs are tried: an empty width with a valid height, and a valid width
				// with a non-numeric height. After each restart, both Screen and the canvas must
				// fall back to 240x320.
				foreach (string[] size in new[] { new[] { "", "300" }, new[] { "200", "abc" } })
				{
					Options(shell =>
					{
						Windows.After<Text>(shell, "Screen Width:").setText(size[0]);
						Windows.After<Text>(shell, "Screen Height:").setText(size[1]);
					});
					Exit();
					Start();
					Assert.Equal(new[] { 240, 320 }, new[] { Screen.getWidth(), Screen.getHeight() });
					Assert.Equal(new[] { 240, 320 }, CanvasSize());
				}
			}
			finally
			{
				Exit();
				File.WriteAllText(PropertyFile, saved);
				// Starts with these sizes can leave record folders named from the raw text, such
				// as SonyEricssonK800_x300 for the empty width, so each is removed if present.
				foreach (string made in new[] { "SonyEricssonK800_x300", "SonyEricssonK800_200xabc" })
				{
					string dir = Path.Combine(Emulator.getAbsolutePath(), "rms", made);
					if (Directory.Exists(dir))
					{
						Directory.Delete(dir, true);
					}
				}
				Start();
			}
		}

		[Fact]
		public void KeyCaptureTakesOnlyKeysThatHaveAName()
		{
			Start();
			Options(shell =>
			{
				Text lsk = OptionsDialog.GetKeyMapLskText(Dialog);
				string before = lsk.getText();
				// 0x1234 is a key code with no name, so the field keeps its text; q then shows as
				// Q.
				Windows.Press(lsk, 0x1234);
				Assert.Equal(before, lsk.getText());
				Windows.Press(lsk, 'q');
				Assert.Equal("Q", lsk.getText());
			}, "Cancel");
			Assert.Equal(-1, KeyCodeTable.c('q')); // Cancel: the mapping stays
		}

		[Fact]
		public void CancelKeepsTheSettings()
		{
			Start();
			Options(shell => Windows.After<Text>(shell, "Screen Width:").setText("100"), "Cancel");
			Assert.Equal(240, Screen.getWidth());
			Assert.DoesNotContain("SCREEN_WIDTH=100", File.ReadAllText(PropertyFile));
		}

		[Fact]
		public void RecordsTabListsTheStoresAndClearSelectedDeletesThem()
		{
			Start();
			RecordStore store = RecordStore.openRecordStore("optionsTest", true);
			store.addRecord(new byte[] { 1, 2 }, 0, 2);
			store.closeRecordStore();
			string file = Path.Combine(Dialog.getRmsFolderPath().Replace('\\', '/'), "#optionsTest");
			Assert.True(File.Exists(file));
			string stray = Path.Combine(Path.GetDirectoryName(file), "stray");
			File.WriteAllText(stray, "not a store"); // a file without the store prefix is not listed
			try
			{
				Options(shell =>
				{
					Table table = OptionsDialog.GetRecordsTable(Dialog);
					Assert.DoesNotContain(Windows.Items(table), s => s.Contains("tray"));
					// Ticks the store's row and clears it. The file is gone at once, even though
					// the dialog is then closed with Cancel.
					table.getItem(Array.IndexOf(Windows.Items(table), "optionsTest")).setChecked(true);
					Windows.Click(Windows.Find<Button>(shell, b => Windows.Text(b) == "Clear Selected Records"));
					Assert.DoesNotContain("optionsTest", Windows.Items(table));
				}, "Cancel");
				Assert.False(File.Exists(file));
				// listRecordStores returns null when no stores are left, so null is read as an
				// empty list.
				Assert.DoesNotContain("optionsTest", RecordStore.listRecordStores() ?? new string[0]);
			}
			finally
			{
				File.Delete(stray);
			}
		}
	}
}
