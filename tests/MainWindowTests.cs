/*
 * Tests the emulator's SWT main window and its tool windows. Each test starts the emulator and,
 * when it needs input, shows a KeyCanvas as the current MIDlet screen. It then drives menus and
 * widgets on the UI thread through On, Post and the Windows helpers, or sends real X input with
 * xdotool. Results are read back from the canvas's recorded keys, the screen image, widget text
 * and the Running and Thrown state.
 */
using System.Linq;
using emulator;
using emulator.ui.swt;
using Canvas = javax.microedition.lcdui.Canvas;
using Graphics = javax.microedition.lcdui.Graphics;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using Xunit;
using static Tests.TestEmulator;
using SwtCanvas = org.eclipse.swt.widgets.Canvas;
using SwtEvent = org.eclipse.swt.widgets.Event;
using Button = org.eclipse.swt.widgets.Button;
using Point = org.eclipse.swt.graphics.Point;
using Shell = org.eclipse.swt.widgets.Shell;
using Text = org.eclipse.swt.widgets.Text;

namespace Tests
{
	/// <summary>
	/// xUnit runs tests in one collection one at a time, and all of these drive the one global
	/// emulator and display.
	/// </summary>
	[Collection("Emulator")]
	public class MainWindowTests
	{
		// A MIDlet's canvas: paints its colour (red), remembers its keys.
		internal sealed class KeyCanvas : Canvas
		{
			/// <summary>
			/// Events are appended in order, + for press, - for release and * for repeat, each
			/// followed by the key code, so a press and release of code 50 reads "+50-50".
			/// </summary>
			public string keys = "";

			/// <summary>
			/// Fills the whole canvas; Show waits for this red to reach the screen image, and one
			/// test switches it to blue to watch the screen redraw.
			/// </summary>
			public int color = 0xFF0000;

			protected override void paint(Graphics g)
			{
				g.setColor(color);
				g.fillRect(0, 0, getWidth(), getHeight());
			}

			protected override void keyPressed(int keyCode)
			{
				keys += "+" + keyCode;
			}

			protected override void keyReleased(int keyCode)
			{
				keys += "-" + keyCode;
			}

			protected override void keyRepeated(int keyCode)
			{
				keys += "*" + keyCode;
			}
		}

		/// <summary>
		/// Makes a new canvas current and repaints it until the screen image's first pixel, with
		/// alpha masked off, is red, so input sent afterwards reaches a canvas that is on screen.
		/// </summary>
		internal static KeyCanvas Show()
		{
			KeyCanvas canvas = new KeyCanvas();
			Emulator.getCurrentDisplay().setCurrent(canvas);
			Until(() =>
			{
				canvas.repaint();
				return (Screen.getScreenImg().getData()[0] & 0xFFFFFF) == 0xFF0000;
			});
			return canvas;
		}

		[Fact]
		public void MainWindowOpensWithItsMenuAtTheDeviceSize()
		{
			Start();
			string[] items = On(() => Windows.MenuItems(Windows.Main).Select(i => i.Text).ToArray());
			// Superset rather than equality lets the menu hold more items than these.
			Assert.Superset(new[] { "Exit", "Options...", "Keypad", "Log", "Info", "M3G View", "Watcher", "About" }.ToHashSet(), items.ToHashSet());
			// the device screen at its size, at the window's top left corner
			Assert.Equal(new[] { 0, 0, 240, 320 }, On(() => { var b = Windows.Find<SwtCanvas>(Windows.Main, c => true).getBounds(); return new[] { b.x, b.y, b.width, b.height }; }));
		}

		[Fact]
		public void KeypadOpensDockedAndItsButtonsPressAndReleaseKeys()
		{
			Start();
			KeyCanvas canvas = Show();
			Menu("Tool", "Keypad");
			var keypad = Windows.WaitFor("Keypad");
			On(() =>
			{
				// The keypad is docked to the main window's right edge: its x is the main window's
				// x plus its width, at the same y.
				Assert.Equal(Windows.Main.getLocation().x + Windows.Main.getSize().x, keypad.getLocation().x);
				Assert.Equal(Windows.Main.getLocation().y, keypad.getLocation().y);
				// The down arrow is picked out by its private style bits, which must include both
				// ARROW and DOWN.
				var down = Windows.Find<org.eclipse.swt.widgets.Button>(keypad, b => (GameSession.Private<int>(b, "style") & (SWT.ARROW | SWT.DOWN)) == (SWT.ARROW | SWT.DOWN));
				// A left-button down and up must give the canvas one press and one release of code
				// -2, which is what "+-2--2" below spells.
				down.notifyListeners(SWT.MouseDown, new SwtEvent { button = 1 });
				down.notifyListeners(SWT.MouseUp, new SwtEvent { button = 1 });
			});
			Until(() => canvas.keys == "+-2--2");
			Menu("Tool", "Keypad");
			// The same menu item toggles the keypad, so choosing it again must close it.
			Until(() => On(() => Windows.Find("Keypad") == null));
		}

		[Fact]
		public void LogShowsSystemOutWithItsPrefixAndClearEmptiesIt()
		{
			Start();
			Menu("Tool", "Log");
			var log = Windows.WaitFor("Log");
			// A line printed to Java's System.out must show in the log console behind the ">>"
			// prefix.
			java.lang.System.@out.println("hello log");
			var text = LogConsole.GetLogText((LogConsole)Emulator.getEmulator().getLogStream());
			Until(() => On(() => text.getText()).Contains(">>hello log"));
			On(() => Windows.Click(Windows.Find<org.eclipse.swt.widgets.Button>(log, b => Windows.Text(b) == "Clear")));
			// Checked straight after the click, with no polling.
			Assert.Equal("", On(() => text.getText()));
			Menu("Tool", "Log");
			Until(() => On(() => Windows.Find("Log") == null));
		}

		[Fact]
		public void InfoWindowFollowsTheMouseWithPositionAndColourAndTheScreenGoesOnDrawing()
		{
			Start();
			KeyCanvas canvas = Show();
			Menu("Tool", "Info");
			CLabel info = null;
			// Searches every shell for a label starting with "Pos(", polling until the Info window
			// exists.
			Until(() => (info = On(() => Windows.Shells().Select(s => Windows.Find<CLabel>(s, l => Windows.Text(l).StartsWith("Pos("))).FirstOrDefault(l => l != null))) != null);
			SwtCanvas screen = On(() => Windows.Find<SwtCanvas>(Windows.Main, c => true));
			On(() => screen.notifyListeners(SWT.MouseMove, new SwtEvent { x = 12, y = 34 }));
			// A move to (12, 34) over the screen reports that position and the red under it as
			// 0xff0000.
			Assert.StartsWith("Pos(12,34)\nColr(0xff0000)", On(() => Windows.Text(info)));
			// the MIDlet draws blue; the window shows it (it paints), and the next move reads it
			canvas.color = 0x0000FF;
			canvas.repaint();
			Until(() => GameDriver.Pixel(12, 34) == 0x0000FF);
			// Redrawing and updating the SWT canvas makes the window paint the new image; the next
			// move then reads blue, printed as 0xff because no leading zeros are kept.
			On(() => { screen.redraw(); screen.handle.Update(); screen.notifyListeners(SWT.MouseMove, new SwtEvent { x = 12, y = 34 }); });
			Assert.StartsWith("Pos(12,34)\nColr(0xff)", On(() => Windows.Text(info)));
			Menu("Tool", "Info");
			Until(() => On(() => info.isDisposed()));
		}

		[Fact]
		public void KeysReachTheScreenWithoutAClickWhenTheWindowOpensAndAfterADialogCloses()
		{
			// This test needs a fresh start, so a running emulator is closed first.
			if (Running)
			{
				Exit();
			}
			Start();
			KeyCanvas canvas = Show();
			// With the pointer at (600, 450), off the windows, xdotool's 2 key goes to the focused
			// window and must reach the canvas as press and release of code 50.
			Windows.Xdotool("mousemove 600 450 key 2"); // the pointer off the windows: the key goes where the focus is
			Until(() => canvas.keys == "+50-50");
			Menu("Tool", "Options...");
			Shell options = Windows.WaitFor("Options & Properties");
			On(() => Windows.Click(Windows.Find<Button>(options, b => Windows.Text(b) == "Cancel")));
			Until(() => On(() => options.isDisposed()));
			// After the dialog closes the same key must reach the canvas again without a click,
			// adding a second "+50-50".
			Windows.Xdotool("key 2");
			Until(() => canvas.keys == "+50-50+50-50");
		}

		[Fact]
		public void AnExceptionOutOfAListenerEndsTheProgramWithIt()
		{
			Start();
			Menu("Tool", "M3G View");
			Shell view = Windows.WaitFor("M3G View");
			// Opens the Field of View dialog from the M3G view's Camera menu.
			Post(() => Windows.MenuItems(view, "Camera").Single(i => i.Text == "Field of View...").PerformClick());
			Shell dialog = Windows.WaitFor("Field of View");
			Point ok = On(() =>
			{
				// "abc" is not a number, so pressing OK must end the program with a
				// NumberFormatException out of the listener.
				Windows.Find<Text>(dialog, t => true).setText("abc");
				Button b = Windows.Find<Button>(dialog, c => Windows.Text(c) == "OK");
				// The OK button's centre is converted to screen coordinates so xdotool can move
				// the real pointer there and click.
				System.Drawing.Point p = b.handle.PointToScreen(new System.Drawing.Point(b.getSize().x / 2, b.getSize().y / 2));
				return new Point(p.X, p.Y);
			});
			Windows.Xdotool("mousemove " + ok.x + " " + ok.y + " click 1");
			Until(() => !Running);
			Assert.IsType<java.lang.NumberFormatException>(Thrown);
		}

		[Fact]
		public void ExitClosesTheProgramAndItStartsAgain()
		{
			Start();
			Exit();
			Start();
			// After a restart the emulator's shell must be visible again.
			Assert.True(On(() => EmulatorScreen.GetShell(Screen).isVisible()));
			Exit();
		}
	}
}
