using System;
using App.Me.Screens;
using emulator;
using Displayable = javax.microedition.lcdui.Displayable;
using vn.me.core;
using static Tests.TestEmulator;

namespace Tests
{
	// Works the running MIDlet as a user does: device keys, taps on the device screen, what the screen shows.
	public static class GameDriver
	{
		public const int Up = -1, Down = -2, Left = -3, Right = -4, Fire = -5, LeftSoft = -6, RightSoft = -7;

		// The game's current screen (BaseCanvas.CurrentScreen).
		public static GameScreen Showing
		{
			get { return BaseCanvas.CurrentScreen as GameScreen; }
		}

		public static Displayable Current
		{
			get { return Emulator.getCurrentDisplay().getCurrent(); }
		}

		// The program started with the game's .jad, its login screen shown and painted.
		// A fresh start of the game, on its login screen.
		public static GameScreen StartGame()
		{
			// A running game is ended first, so each start is fresh.
			if (Running)
			{
				Exit();
			}
			Start(GameJad);
			// Up to 20 s for the login screen, with the canvas (not a native text box) on the
			// display.
			Until(() => Showing != null && Showing.Title == "LOGIN_SCREEN" && Current is BaseCanvas, 20000);
			Settle();
			return Showing;
		}

		// Device keys as the window and keypad send them: default MIDP codes (48..57 digits, -1..-7) through the device's key map.
		public static void Key(params int[] keys)
		{
			foreach (int key in keys)
			{
				// The key map gives the device's code as a string.
				int code = int.Parse(KeyCodeTable.GetKeyCode(key));
				TestEmulator.Screen.KeyPressed(code);
				TestEmulator.Screen.KeyReleased(code);
				Settle();
			}
		}

		public static void Tap(int x, int y)
		{
			Emulator.getEventQueue().sendPointerEvent(0, x, y);
			Emulator.getEventQueue().sendPointerEvent(1, x, y);
			Settle();
		}

		public static void Tap(Widget w)
		{
			Tap(w.GetAbsoluteX() + w.Width / 2, w.GetAbsoluteY() + w.Height / 2);
		}

		public static Widget Focused
		{
			get { return Showing.MainContainer.GetFocusedWidget(true); }
		}

		// The device screen's pixel (0xRRGGBB).
		public static int Pixel(int x, int y)
		{
			int[] rgb = new int[1];
			emulator.graphics2D.IImage img = TestEmulator.Screen.getScreenImg();
			// The screen image is locked while read, so the pixel is not read halfway through a
			// paint.
			lock (img)
			{
				img.getRGB(rgb, 0, 1, x, y, 1, 1);
			}
			// Alpha is dropped, leaving 0xRRGGBB.
			return rgb[0] & 0xFFFFFF;
		}

		// Lets the event queue handle what was sent, then a few game frames run (however slow the machine).
		public static void Settle()
		{
			// Runs after the events queued before it. Then up to 100 sleeps of 20 ms (2 s) wait
			// for four new frames, and 100 ms more follow.
			OnGame(() => 0);
			int frame = BaseCanvas.FrameCount;
			for (int i = 0; i < 100 && BaseCanvas.FrameCount < frame + 4; i++)
			{
				System.Threading.Thread.Sleep(20);
			}
			System.Threading.Thread.Sleep(100);
		}
	}
}
