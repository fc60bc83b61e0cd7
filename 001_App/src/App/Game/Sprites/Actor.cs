using System.Runtime.CompilerServices;
using App.Battle;
using App.Dispatch;
using App.Game.Views;
using App.Widgets.Animation;
using game.platform;
using IKVM.Attributes;
using java.util;
using vn.me.core;

#pragma warning disable CS0109

namespace App.Game.Sprites {
	// A character on a map (kind 1): the local player (y) or another player. It stands at (L, M), walks towards
	// its target, faces kz (-1 left, 1 right), wears the items of r, shows a speech text for a while and plays
	// an action (emote) sent by a menu or the server. X/Y (the tile) follow L/M.
	[SourceFile(null)]
	public class Actor : IsoTile {
		// The local player's actor.
		public static Actor y;

		public static IImage[] kv;

		public static IImage PageIcon;

		public static IImage[] MarkIcons;

		public static IImage MarkImage;

		// Action frames (g[0]: the frames of the "busy" animation).
		public static IImage[][] g;

		// Spawn points of a scene and wander points per zone.
		public static int[][] kq;

		public static int ks;

		public static int[][][] kr;

		public static bool A;

		// Id, name, flags (gender/look) and face of the actor.
		public int n;

		public string o;

		public byte p;

		public int kz;

		// Position on the map (drawn there) and its resting point.
		public int L;

		public int M;

		public int w;

		public int x;

		// Items worn.
		public Vector r;

		public GameScene C;

		public HintPopup D;

		public bool lb;

		public bool la;

		// Shown on the map (a fight's cloud hides both fighters; FarmScene sets it).
		public bool s;

		public bool E;

		public bool B;

		// 0 a player; an NPC's kind otherwise (3 the one who takes bets).
		public int z;

		public int q;

		public int ku;

		public int kt;

		public int kw;

		// Arena: the advanced skill (0 none), hit points and energy (19/7, 19/8; b and c set the current ones).
		public int F;

		public int Hp;

		public int MaxHp;

		public int Mp;

		public int MaxMp;

		public int u;

		public int v;

		public short[][] t;

		public long ky;

		private int targetX;

		private int targetY;

		private bool engaged;

		private bool walking;

		private int action;

		private int actionTicks;

		private string speech;

		// Points walked by the local player not yet sent to the others (108/9/5), and whether it stepped this frame.
		private short[][] walked = new short[8][];

		private int walkedCount;

		private bool stepped;

		private int speechTicks;

		private SpeechBubble bubble = new SpeechBubble();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Actor(int id, int kind) : base((byte)1, 0, 0, -15, -60, 30, 60, null) {
			n = id;
			z = kind;
			kz = 1;
			r = new Vector();
			q = -1;
			// Only the local player's actor (lb) buffers its steps and sends them to the others in
			// d().
			lb = id == App.Dialogs.GameState.CurrentPlayer.Id;
		}

		// The local player.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void a(Actor actor) {
			y = actor;
			App.Callbacks.MapScreen.focusedActor = actor;
		}

		// Called before actors of a scene are made (the local player's, the NPCs of 4/10 and 8/8): the class and its
		// images are ready then; the local player stays the one the scene follows.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void lc() {
			A = false;
		}

		// Stops where the tile was put: position and target are the tile's point.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a() {
			L = X;
			M = Y;
			targetX = X;
			targetY = Y;
			Bottom = Y;
			walking = false;
		}

		// One step by (dx, dy) if the map lets it; face is the direction (0 keeps it).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool a(int dx, int dy, int face) {
			int nx = L + dx;
			int ny = M + dy;
			if (Bootstrap.IsBlocked(nx, ny) || FarmScene.IsBlockedAt(nx, ny)) {
				return false;
			}
			L = nx;
			M = ny;
			targetX = nx;
			targetY = ny;
			if (face != 0) {
				kz = face;
			}
			walking = true;
			stepped = true;
			// Buffers the point for the next batch. d() sends the batch once all 8 slots are full,
			// so the next step starts again at slot 0.
			walked[walkedCount++] = new short[] { (short)nx, (short)ny };
			Follow();
			return true;
		}

		// Walks to x on its line.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a(int x) {
			targetX = x;
			targetY = M;
			// A target equal to L faces right.
			kz = (x >= L) ? 1 : -1;
		}

		// Busy in a mini-game (fishing, archery) or free again.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a(bool busy) {
			engaged = busy;
			if (!busy) {
				C = null;
			}
		}

		// Plays an action (emote) for a while; the local player's is shown to the others too (108/9/16).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a(int id, bool local) {
			action = id;
			actionTicks = 40;
			if (local) {
				App.Me.Messaging.MessageWriter message = new App.Me.Messaging.MessageWriter(108);
				message.a(9);
				message.a(16);
				message.a(id);
				App.Client.GameClient.Outbox.a(message);
				message.d();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a(int kind, string text) {
			a(text);
		}

		// Says something: the text shows above the head for a while, in a bubble that wraps it.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a(string text) {
			speech = text;
			speechTicks = 80;
			bubble.SetText(text);
		}

		// Puts on an item (or takes it off when worn).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a(ShopItem item) {
			HomeScreen.AddOrToggleItem(r, item, true);
		}

		// Wears these items (the list the server sent).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void a(Vector items) {
			r = items;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool b(string key) {
			for (int i = 0; i < r.size(); i++) {
				if (java.lang.String.instancehelper_equals(((ShopItem)r.elementAt(i)).Key, key)) {
					return true;
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void b(int value) {
			Hp = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void c(int value) {
			Mp = value;
		}

		// The item with this key is gone (discarded, 8/9; sold from a stall, 9/28): it is worn no more.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void c(string key) {
			// Walks backwards so a removal doesn't shift an unchecked item into the current index.
			// Every worn copy with the key goes.
			for (int i = r.size() - 1; i >= 0; i--) {
				if (java.lang.String.instancehelper_equals(((ShopItem)r.elementAt(i)).Key, key)) {
					r.removeElementAt(i);
				}
			}
		}

		// The boat's tick (BoardCursor): the boat moves the actor (L, M), which walks only a path sent (9/5);
		// moving tells whether the walk animation runs.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void c(bool moving) {
			// With no path sent, the target follows the position the boat set, so d() doesn't walk
			// the actor back.
			if (t == null) {
				targetX = L;
				targetY = M;
			}
			walking = moving;
			d();
		}

		// Per frame: walk towards the target, count down the speech and the action.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void d() {
			// Flushes the batch on the first frame with no step, or when the buffer is full.
			// stepped is cleared after this check, so a frame without a call to a(dx, dy, face)
			// triggers the send.
			if (lb && walkedCount > 0 && (!stepped || walkedCount == walked.Length)) {
				App.Client.GameClient.SendBlockCells(App.Dialogs.GameState.SelectedId, n, (byte)kz, walkedCount, walked);
				walkedCount = 0;
			}
			stepped = false;
			if (t != null && !engaged) {
				// The path another player walked (9/5): each point in turn, then its face u.
				if (v < 0 || (L == targetX && M == targetY && ++v < t.Length)) {
					v = (v < 0) ? 0 : v;
					// a(x) sets the face from the direction and resets targetY to M, so targetY is
					// set after it.
					a(t[v][0]);
					targetY = t[v][1];
				} else if (v >= t.Length) {
					// A u of 0 keeps the current face.
					kz = (u != 0) ? u : kz;
					t = null;
				}
			}
			if (!engaged) {
				int dx = targetX - L;
				int dy = targetY - M;
				if (dx != 0 || dy != 0) {
					// Moves at most 4 px across and 2 px down or up per frame. A target 10 right
					// and 5 down takes steps (4,2), (4,2), (2,1).
					L += (dx > 4) ? 4 : ((dx < -4) ? -4 : dx);
					M += (dy > 2) ? 2 : ((dy < -2) ? -2 : dy);
					walking = true;
				} else {
					walking = false;
				}
			}
			// The speech lasts 80 frames and the action 40. Checking > 0 before counting down
			// keeps them from going negative, and reaching 0 clears them.
			if (speechTicks > 0 && --speechTicks == 0) {
				speech = null;
			}
			if (actionTicks > 0 && --actionTicks == 0) {
				action = 0;
			}
			// The bow's aim and shot under way (archery; the fishing rod is driven by the boat, BoardCursor).
			if (D != null) {
				D.Update();
				D.Tick();
			}
			Follow();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Follow() {
			X = L;
			Y = M;
			Bottom = M;
		}

		// Draws the actor at (L, M): its items, its name and what it says.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void c() {
			IGraphics gr = BaseCanvas.Graphics;
			// While walking, the body rises 1 px for 2 frames out of every 4.
			int bob = (walking && (BaseCanvas.FrameCount & 2) != 0) ? 1 : 0;
			// The plain figure is drawn when nothing is worn or any item image isn't ready yet.
			// Its body colour follows bit 1 of p.
			if (r == null || r.size() == 0 || !a(r, p, L, M - bob, 1, kz < 0, action, 0, this)) {
				gr.setColor((p & 1) != 0 ? 0x3A6FD8 : 0xE05A8A);
				gr.fillRoundRect(L - 8, M - 40 - bob, 16, 26, 6, 6);
				gr.setColor(0xF2C9A0);
				gr.fillArc(L - 8, M - 56 - bob, 16, 16, 0, 360);
				gr.setColor(0x3A2A10);
				gr.fillRect(L - 6, M - 14, 4, 14 - bob);
				gr.fillRect(L + 2, M - 14, 4, 14 - bob);
			}
			int top = M - 60;
			if (o != null) {
				Assets.MetricsProvider.Draw(gr, o, L, top - Assets.MetricsProvider.GetHeight(), 17);
				// Moves top above the name, so the bubble and action frames sit over it.
				top -= Assets.MetricsProvider.GetHeight();
			}
			if (speech != null) {
				bubble.DrawAt(L, top, true);
			}
			if (actionTicks > 0 && g != null && g.Length > 0 && g[0] != null && g[0].Length > 0) {
				// Each action frame stays for 2 frames. With 3 frames, the cycle is 6 frames long.
				gr.drawImage(g[0][(BaseCanvas.FrameCount >> 1) % g[0].Length], L, top - 2, 33);
			}
			if (D != null) {
				D.Draw();
			}
		}

		// Per frame (the scene ticks its entities).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnTap() {
			d();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void DrawImage() {
			if (s) {
				c();
			}
		}

		// Gets the images of the items ready (the look depends on the player's flags).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void a(Vector items, sbyte flags) {
			for (int i = 0; i < items.size(); i++) {
				ShopItem item = (ShopItem)items.elementAt(i);
				Assets.a(item.IconKey, true);
			}
		}

		// Lets the images of the items go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void b(Vector items) {
			for (int i = 0; i < items.size(); i++) {
				((ShopItem)items.elementAt(i)).Preview = null;
			}
		}

		// Draws a figure wearing the items, feet at (x, y), mirrored when facing left;
		// true when every image was there to draw.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool a(Vector items, byte flags, int x, int y, int scale, bool mirror, int frame, int extra, Actor owner) {
			return a(items, x, y, scale, mirror, frame, owner);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool a(Vector items, int x, int y, int scale, bool mirror, int frame, Actor owner) {
			bool complete = true;
			for (int i = 0; i < items.size(); i++) {
				ShopItem item = (ShopItem)items.elementAt(i);
				IImage image = Assets.a(item.IconKey, false);
				// The placeholder Assets.ot counts as a missing image, so the caller draws the
				// fallback figure.
				if (image == null || image == Assets.ot) {
					complete = false;
				} else {
					// In MIDP, transform 2 mirrors the image, and anchor 33 (HCENTER | BOTTOM)
					// puts its bottom centre at (x, y).
					BaseCanvas.Graphics.drawRegion(image, 0, 0, image.getWidth(), image.getHeight(), mirror ? 2 : 0, x, y, 33);
				}
			}
			return complete;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Actor() {
			kv = new IImage[] { ImageLoader.a("/profile.dat", 11), ImageLoader.a("/profile.dat", 12) };
			PageIcon = ImageLoader.a("/profile.dat", 13);
			MarkIcons = new IImage[] { ImageLoader.a("/profile.dat", 14), ImageLoader.a("/profile.dat", 15) };
			MarkImage = ImageLoader.a("/profile.dat", 14);
			g = new IImage[][] { new IImage[] { ImageLoader.a("/profile.dat", 17), ImageLoader.a("/profile.dat", 18), ImageLoader.a("/profile.dat", 19) } };
			kq = new int[][] { new int[] { 160, 200 }, new int[] { 240, 220 }, new int[] { 320, 190 }, new int[] { 400, 230 } };
			kr = new int[][][] {
				new int[][] { new int[] { 140, 180 }, new int[] { 220, 210 }, new int[] { 300, 190 } },
				new int[][] { new int[] { 420, 200 }, new int[] { 500, 220 }, new int[] { 580, 190 } }
			};
		}
	}
}
