using System.Runtime.CompilerServices;
using game.platform;
using IKVM.Attributes;
using IKVM.Runtime;
using vn.me.Input;

#pragma warning disable CS0109

namespace vn.me.core {
	// The game's canvas and loop: a thread updates the current screen and repaints it each frame;
	// paint hands the IGraphics to the screen's Render; keys and pointer events go to the screen.
	[SourceFile(null)]
	public class BaseCanvas : MidpCanvas, java.lang.Runnable {
		public static BaseCanvas Instance;

		// The application object (MIDlet m, socket client p).
		public static GameApp Application;

		// The IGraphics being painted.
		public static IGraphics Graphics;

		// Screen width and height, centre, soft-key geometry (a third and two thirds of the width), max dialog and option-list heights.
		public static int ScreenWidth;

		public static int ScreenHeight;

		public static int CenterX;

		public static int CenterY;

		public static int ThirdWidth;

		public static int TwoThirdsWidth;

		public static int DialogMaxHeight;

		public static int ListMaxHeight;

		// The current screen.
		public static IGameScreen CurrentScreen;

		// Frame counter.
		public static int FrameCount;

		// The loop runs while Running; Paused is set while the MIDlet is paused (a native screen is shown).
		public static bool Running;

		public static bool Paused;

		private const long FrameTime = 50L;

		// The key whose press a text field took: its release is the field's too (a typed 5 is no fire).
		private int typedKey;

		/// <summary>
		/// Metrics are read after full-screen mode is set and never again. For example, 240 x 320
		/// gives CenterX 120, ThirdWidth 80, TwoThirdsWidth 160 and both max heights 240.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BaseCanvas(GameApp app) {
			Instance = this;
			Application = app;
			setFullScreenMode(true);
			ScreenWidth = getWidth();
			ScreenHeight = getHeight();
			CenterX = ScreenWidth >> 1;
			CenterY = ScreenHeight >> 1;
			ThirdWidth = ScreenWidth / 3;
			TwoThirdsWidth = (ScreenWidth << 1) / 3;
			DialogMaxHeight = ScreenHeight * 3 / 4;
			ListMaxHeight = ScreenHeight - (ScreenHeight >> 2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IGameScreen GetScreen() {
			return CurrentScreen;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetScreen(IGameScreen screen) {
			// Show runs on every call, but Hide only on a change of screen. A null screen makes
			// paint fill black.
			bool changed = CurrentScreen != screen;
			CurrentScreen = screen;
			if (screen != null) {
				screen.Show();
				// The screens' Hide is what they do on becoming current (LoginScreen starts its animation, MapScreen takes the game menu).
				if (changed) {
					screen.Hide();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ShowCanvas() {
			Paused = false;
			DriverManager.currentDisplay.setCurrent(this);
			repaint();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void start() {
			// Only one loop thread: a second start while Running does nothing.
			if (!Running) {
				Running = true;
				new java.lang.Thread(this).start();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run() {
			while (Running) {
				// Frames are paced to 50 ms. A 30 ms frame sleeps 20; one of 50 ms or more still
				// sleeps 1.
				long frameStart = java.lang.System.currentTimeMillis();
				try {
					// A local copy keeps a SetScreen from another thread from swapping the screen
					// mid-frame.
					IGameScreen screen = CurrentScreen;
					if (!Paused && screen != null) {
						screen.Update();
						repaint();
						serviceRepaints();
					}
					// FrameCount counts even while paused or with no screen.
					FrameCount++;
				} catch (System.Exception ex) {
					// Java exceptions are printed and the loop goes on. Any other exception is
					// rethrown and ends the thread.
					if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null) {
						throw;
					}
					java.lang.System.@out.println(ex.ToString());
				}
				long elapsed = java.lang.System.currentTimeMillis() - frameStart;
				try {
					java.lang.Thread.sleep((elapsed >= FrameTime) ? 1L : (FrameTime - elapsed));
				} catch (java.lang.InterruptedException) {
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void paint(IGraphics graphics) {
			// Painters read Graphics from here, so it is only meaningful during paint.
			Graphics = graphics;
			IGameScreen screen = CurrentScreen;
			if (screen == null) {
				graphics.setColor(0);
				graphics.fillRect(0, 0, ScreenWidth, ScreenHeight);
				return;
			}
			try {
				screen.Render();
			} catch (System.Exception ex) {
				if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null) {
					throw;
				}
				java.lang.System.@out.println(ex.ToString());
			}
		}

		// MIDP key codes to the game's: -1 up, -2 down, -3 left, -4 right, -5 fire, -6/-7 soft keys, -8 clear; other keys as typed.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GameKey(int keyCode) {
			// Only positive codes are mapped, using MIDP UP 1, DOWN 6, LEFT 2, RIGHT 5 and FIRE 8.
			// Negative codes pass through, and a failed getGameAction counts as no action.
			if (keyCode > 0) {
				int action;
				try {
					action = getGameAction(keyCode);
				} catch (System.Exception) {
					action = 0;
				}
				switch (action) {
				case 1:
					return -1;
				case 6:
					return -2;
				case 2:
					return -3;
				case 5:
					return -4;
				case 8:
					return -5;
				}
			}
			return keyCode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void keyPressed(int keyCode) {
			IGameScreen screen = CurrentScreen;
			// A key the screen takes as typed text is not sent as a press, and its release is
			// dropped too.
			typedKey = (screen != null && screen.IsKeyPressed(keyCode)) ? keyCode : 0;
			if (screen != null && typedKey == 0) {
				screen.HandleKey(0, GameKey(keyCode));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void keyReleased(int keyCode) {
			IGameScreen screen = CurrentScreen;
			if (screen != null && keyCode != typedKey) {
				screen.HandleKey(1, GameKey(keyCode));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void pointerPressed(int x, int y) {
			if (Application != null) {
				// The press position is stored before the screen sees the press.
				Application.q = x;
				Application.r = y;
			}
			IGameScreen screen = CurrentScreen;
			if (screen != null) {
				screen.PointerPressed(x, y);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void pointerDragged(int x, int y) {
			IGameScreen screen = CurrentScreen;
			if (screen != null) {
				screen.PointerDragged(x, y);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void pointerReleased(int x, int y) {
			IGameScreen screen = CurrentScreen;
			if (screen != null) {
				screen.PointerReleased(x, y);
			}
		}
	}
}
