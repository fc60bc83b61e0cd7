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
		public static GameApp n;

		// The IGraphics being painted.
		public static IGraphics o;

		// Screen width and height, centre, soft-key geometry (a third and two thirds of the width), max dialog and option-list heights.
		public static int wc;

		public static int e;

		public static int f;

		public static int g;

		public static int h;

		public static int i;

		public static int j;

		public static int k;

		// The current screen.
		public static IGameScreen l;

		// Frame counter.
		public static int wb;

		// The loop runs while vz; wa is set while the MIDlet is paused (a native screen is shown).
		public static bool vz;

		public static bool wa;

		private const long FrameTime = 50L;

		// The key whose press a text field took: its release is the field's too (a typed 5 is no fire).
		private int typedKey;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BaseCanvas(GameApp app) {
			Instance = this;
			n = app;
			setFullScreenMode(true);
			wc = getWidth();
			e = getHeight();
			f = wc >> 1;
			g = e >> 1;
			h = wc / 3;
			i = (wc << 1) / 3;
			j = e * 3 / 4;
			k = e - (e >> 2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IGameScreen a() {
			return l;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void a(IGameScreen screen) {
			bool changed = l != screen;
			l = screen;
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
			wa = false;
			DriverManager.currentDisplay.setCurrent(this);
			repaint();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void start() {
			if (!vz) {
				vz = true;
				new java.lang.Thread(this).start();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run() {
			while (vz) {
				long frameStart = java.lang.System.currentTimeMillis();
				try {
					IGameScreen screen = l;
					if (!wa && screen != null) {
						screen.Update();
						repaint();
						serviceRepaints();
					}
					wb++;
				} catch (System.Exception ex) {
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
			o = graphics;
			IGameScreen screen = l;
			if (screen == null) {
				graphics.setColor(0);
				graphics.fillRect(0, 0, wc, e);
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
			IGameScreen screen = l;
			typedKey = (screen != null && screen.IsKeyPressed(keyCode)) ? keyCode : 0;
			if (screen != null && typedKey == 0) {
				screen.HandleKey(0, GameKey(keyCode));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void keyReleased(int keyCode) {
			IGameScreen screen = l;
			if (screen != null && keyCode != typedKey) {
				screen.HandleKey(1, GameKey(keyCode));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void pointerPressed(int x, int y) {
			if (n != null) {
				n.q = x;
				n.r = y;
			}
			IGameScreen screen = l;
			if (screen != null) {
				screen.PointerPressed(x, y);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void pointerDragged(int x, int y) {
			IGameScreen screen = l;
			if (screen != null) {
				screen.PointerDragged(x, y);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void pointerReleased(int x, int y) {
			IGameScreen screen = l;
			if (screen != null) {
				screen.PointerReleased(x, y);
			}
		}
	}
}
