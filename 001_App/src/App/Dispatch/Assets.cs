using System.Runtime.CompilerServices;
using App.Client;
using App.Me.Screens;
using App.Widgets.Animation;
using game.platform;
using IKVM.Attributes;
using java.util;
using Net.Connection;
using vn.me.Ui;

#pragma warning disable CS0109

namespace App.Dispatch {
	// The game's images and fonts. Fonts are native fonts (the bitmap fonts are missing art). Images come from the
	// packs (ImageLoader: /barn.dat for the animals, /common.dat and /bg.dat for the rest) or from the server:
	// item icons and crop stages by id (108/1/90/27, stored by a(id, data) and a(id, stage, data); a missing one is
	// asked for, one request per frame in h()), and images by key over the image socket (a(key, connect)).
	// ot is the 1x1 image standing for one not there yet; an image no wider than os is such a stand-in.
	[SourceFile(null)]
	public sealed class Assets : java.lang.Object {
		public static RichText TextPainter;

		public static RichText MetricsProvider;

		public static RichText OverlayTextPainter;

		public static RichText FocusedFont;

		public static RichText oh;

		public static RichText oj;

		public static RichText ok;

		public static RichText ol;

		public static RichText om;

		public static RichText oo;

		public static RichText op;

		public static IImage ot;

		public static int os;

		// The signs of the market stalls (taken, free).
		public static IImage V;

		public static IImage W;

		// Item icons by id, crop images by id and stage, images by key; ids asked for and not come yet.
		private static Hashtable icons;

		private static Hashtable stages;

		private static Hashtable keyed;

		private static Vector pendingIcons;

		private static Hashtable requested;

		// Animal images (/barn.dat), one group per kind and stage; a second field of a pair is the mirrored image.
		public static IImage T;

		public static IImage @as;

		public static IImage U;

		public static IImage R;

		public static IImage S;

		public static IImage Z;

		public static IImage av;

		public static IImage aa;

		public static IImage aw;

		public static IImage Y;

		public static IImage au;

		public static IImage X;

		public static IImage at;

		public static IImage ai;

		public static IImage aE;

		public static IImage ah;

		public static IImage aD;

		public static IImage al;

		public static IImage aH;

		public static IImage aq;

		public static IImage aM;

		public static IImage ar;

		public static IImage aN;

		public static IImage ap;

		public static IImage aL;

		public static IImage ao;

		public static IImage aK;

		public static IImage an;

		public static IImage aJ;

		public static IImage am;

		public static IImage aI;

		public static IImage ac;

		public static IImage ay;

		public static IImage ab;

		public static IImage ax;

		public static IImage ad;

		public static IImage az;

		public static IImage ak;

		public static IImage aG;

		public static IImage aj;

		public static IImage aF;

		public static IImage ag;

		public static IImage aC;

		public static IImage af;

		public static IImage aB;

		public static IImage ae;

		public static IImage aA;

		public static IImage bw;

		public static IImage bx;

		public static IImage bu;

		public static IImage bv;

		public static IImage bs;

		public static IImage bt;

		public static IImage bq;

		public static IImage br;

		public static IImage bg;

		public static IImage bh;

		public static IImage ba;

		public static IImage bb;

		public static IImage aY;

		public static IImage aZ;

		public static IImage be;

		public static IImage bf;

		public static IImage bc;

		public static IImage bd;

		public static IImage bo;

		public static IImage bp;

		public static IImage bm;

		public static IImage bn;

		public static IImage bi;

		public static IImage bj;

		public static IImage bk;

		public static IImage bl;

		public static IImage aO;

		public static IImage aP;

		public static IImage aU;

		public static IImage aV;

		public static IImage aW;

		public static IImage aX;

		public static IImage aQ;

		public static IImage aR;

		public static IImage aS;

		public static IImage aT;

		public static IImage bD;

		public static IImage bM;

		public static IImage bC;

		public static IImage bL;

		public static IImage bF;

		public static IImage bO;

		public static IImage bE;

		public static IImage bN;

		public static IImage bG;

		public static IImage bP;

		public static IImage bz;

		public static IImage bI;

		public static IImage by;

		public static IImage bH;

		public static IImage bB;

		public static IImage bK;

		public static IImage bA;

		public static IImage bJ;

		public static IImage cf;

		public static IImage cv;

		public static IImage ce;

		public static IImage cu;

		public static IImage cc;

		public static IImage cs;

		public static IImage cb;

		public static IImage cr;

		public static IImage cd;

		public static IImage ct;

		public static IImage bY;

		public static IImage co;

		public static IImage bX;

		public static IImage cn;

		public static IImage ca;

		public static IImage cq;

		public static IImage bZ;

		public static IImage cp;

		public static IImage bV;

		public static IImage cl;

		public static IImage bU;

		public static IImage ck;

		public static IImage bW;

		public static IImage cm;

		public static IImage bR;

		public static IImage ch;

		public static IImage bQ;

		public static IImage cg;

		public static IImage bT;

		public static IImage cj;

		public static IImage bS;

		public static IImage ci;


		// The icon of an item by id; asked for when it is not there (ot meanwhile).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IImage a(int id) {
			IImage image = (IImage)icons.get(java.lang.Integer.valueOf(id));
			if (image == null) {
				Request(id);
				return ot;
			}
			return image;
		}

		// The image of a crop by id at a stage of its growth.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IImage a(int id, int stage) {
			IImage image = (IImage)stages.get(new java.lang.StringBuilder().append(id).append("/").append(stage).toString());
			if (image == null) {
				Request(id);
				return ot;
			}
			return image;
		}

		// The image of a crop when grown: its last stage there is.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IImage b(int id) {
			for (int stage = 5; stage >= 0; stage--) {
				IImage image = (IImage)stages.get(new java.lang.StringBuilder().append(id).append("/").append(stage).toString());
				if (image != null) {
					return image;
				}
			}
			return a(id);
		}

		// An icon came from the server.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IImage a(int id, byte[] data) {
			IImage image = DriverManager.imageFactory.createImage(data, 0, data.Length);
			icons.put(java.lang.Integer.valueOf(id), image);
			requested.remove(java.lang.Integer.valueOf(id));
			return image;
		}

		// A crop stage image came from the server.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void a(int id, byte stage, byte[] data) {
			stages.put(new java.lang.StringBuilder().append(id).append("/").append((sbyte)stage).toString(), DriverManager.imageFactory.createImage(data, 0, data.Length));
			requested.remove(java.lang.Integer.valueOf(id));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void Request(int id) {
			java.lang.Integer key = java.lang.Integer.valueOf(id);
			if (id != 0 && requested.get(key) == null) {
				requested.put(key, key);
				pendingIcons.addElement(key);
			}
		}

		// Per frame: asks the server for one missing icon.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void h() {
			if (!pendingIcons.isEmpty() && GameClient.Outbox != null) {
				java.lang.Integer id = (java.lang.Integer)pendingIcons.elementAt(0);
				pendingIcons.removeElementAt(0);
				GameClient.SendNodeRequest(id.intValue());
			}
		}

		// An image by key (an avatar, a shop picture); asked for on the image socket when not there,
		// connecting it first when connect (not from painting: the connection waits for its answer).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IImage a(string key, bool connect) {
			if (key == null) {
				return ot;
			}
			IImage image = (IImage)keyed.get(key);
			if (image != null) {
				return image;
			}
			if (requested.get(key) == null && (connect || ConnectionManager.Client != null)) {
				requested.put(key, key);
				if (connect) {
					ConnectionManager.Connect();
				}
				if (ConnectionManager.Client != null) {
					ServerConnection.GetInstance().RegisterHandler(key, new ShowHandler());
					ServerConnection.GetInstance().SendMessage(0, key);
				}
			}
			return ot;
		}

		// An image by key came ({ key, PNG bytes }).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void a(object data) {
			object[] pair = (object[])data;
			string key = (string)pair[0];
			byte[] bytes = (byte[])pair[1];
			IImage image = DriverManager.imageFactory.createImage(bytes, 0, bytes.Length);
			keyed.put(key, image.getWidth() <= os ? ot : image);
			requested.remove(key);
		}

		// Lets the item icons go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void a() {
			icons.clear();
			pendingIcons.removeAllElements();
			requested.clear();
		}

		// Lets the crop images go (grown ones included).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void b() {
			stages.clear();
		}

		// Lets the images of the farm's things go before the farm screen loads its own.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void pt() {
			FreeAnimals();
		}

		// Lets what the last screen asked for go: requests not answered are asked again.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void d() {
			pendingIcons.removeAllElements();
			requested.clear();
		}

		// Lets the images by key go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void g() {
			keyed.clear();
		}

		// Lets the images of the map go (animals and stall signs are loaded again when needed).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void G() {
			FreeAnimals();
		}

		// Loads the image of a hatching egg.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void x() {
			if (@as == null) {
				@as = ImageLoader.a("/barn.dat", 165);
			}
		}

		// Lets every animal image go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void FreeAnimals() {
			@as = null;
			A();
			B();
			D();
			C();
			F();
			u();
			t();
			s();
			E();
			l();
			n();
			m();
			o();
		}

		// Loads the images of the animals of kind 1, stage 0.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void y() {
			ImageLoader.a("/barn.dat");
			if (T == null) {
				T = ImageLoader.a(100);
			}
			if (U == null) {
				U = ImageLoader.a(101);
			}
			if (R == null) {
				R = ImageLoader.a(102);
			}
			if (S == null) {
				S = ImageLoader.a(103);
			}
		}

		// Loads the images of the animals of kind 1, stage 1.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void v() {
			ImageLoader.a("/barn.dat");
			if (Z == null) {
				Z = ImageLoader.a(45);
			}
			if (aa == null) {
				aa = ImageLoader.a(104);
			}
			if (Y == null) {
				Y = ImageLoader.a(105);
			}
			if (X == null) {
				X = ImageLoader.a(106);
			}
			if (av == null) {
				av = Util.MirrorImage(Z);
			}
			if (aw == null) {
				aw = Util.MirrorImage(aa);
			}
			if (au == null) {
				au = Util.MirrorImage(Y);
			}
			if (at == null) {
				at = Util.MirrorImage(X);
			}
		}

		// Loads the images of the animals of kind 1 grown, sex 0.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void z() {
			ImageLoader.a("/barn.dat");
			if (ai == null) {
				ai = ImageLoader.a(107);
			}
			if (ah == null) {
				ah = ImageLoader.a(108);
			}
			if (al == null) {
				al = ImageLoader.a(109);
			}
			if (aq == null) {
				aq = ImageLoader.a(110);
			}
			if (ar == null) {
				ar = ImageLoader.a(111);
			}
			if (ap == null) {
				ap = ImageLoader.a(112);
			}
			if (ao == null) {
				ao = ImageLoader.a(113);
			}
			if (an == null) {
				an = ImageLoader.a(114);
			}
			if (am == null) {
				am = ImageLoader.a(115);
			}
			if (aE == null) {
				aE = Util.MirrorImage(ai);
			}
			if (aD == null) {
				aD = Util.MirrorImage(ah);
			}
			if (aH == null) {
				aH = Util.MirrorImage(al);
			}
			if (aM == null) {
				aM = Util.MirrorImage(aq);
			}
			if (aN == null) {
				aN = Util.MirrorImage(ar);
			}
			if (aL == null) {
				aL = Util.MirrorImage(ap);
			}
			if (aK == null) {
				aK = Util.MirrorImage(ao);
			}
			if (aJ == null) {
				aJ = Util.MirrorImage(an);
			}
			if (aI == null) {
				aI = Util.MirrorImage(am);
			}
		}

		// Loads the images of the animals of kind 1 grown, sex 1.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void w() {
			ImageLoader.a("/barn.dat");
			if (ai == null) {
				ai = ImageLoader.a(107);
			}
			if (ah == null) {
				ah = ImageLoader.a(108);
			}
			if (ac == null) {
				ac = ImageLoader.a(116);
			}
			if (ab == null) {
				ab = ImageLoader.a(117);
			}
			if (ad == null) {
				ad = ImageLoader.a(118);
			}
			if (ak == null) {
				ak = ImageLoader.a(119);
			}
			if (aj == null) {
				aj = ImageLoader.a(120);
			}
			if (ag == null) {
				ag = ImageLoader.a(121);
			}
			if (af == null) {
				af = ImageLoader.a(122);
			}
			if (ae == null) {
				ae = ImageLoader.a(123);
			}
			if (aE == null) {
				aE = Util.MirrorImage(ai);
			}
			if (aD == null) {
				aD = Util.MirrorImage(ah);
			}
			if (ay == null) {
				ay = Util.MirrorImage(ac);
			}
			if (ax == null) {
				ax = Util.MirrorImage(ab);
			}
			if (az == null) {
				az = Util.MirrorImage(ad);
			}
			if (aG == null) {
				aG = Util.MirrorImage(ak);
			}
			if (aF == null) {
				aF = Util.MirrorImage(aj);
			}
			if (aC == null) {
				aC = Util.MirrorImage(ag);
			}
			if (aB == null) {
				aB = Util.MirrorImage(af);
			}
			if (aA == null) {
				aA = Util.MirrorImage(ae);
			}
		}

		// Loads the images of the animals of kind 2, stages 0-1.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void r() {
			ImageLoader.a("/barn.dat");
			if (bw == null) {
				bw = ImageLoader.a(124);
			}
			if (bu == null) {
				bu = ImageLoader.a(51);
			}
			if (bs == null) {
				bs = ImageLoader.a(125);
			}
			if (bq == null) {
				bq = ImageLoader.a(126);
			}
			if (bx == null) {
				bx = Util.MirrorImage(bw);
			}
			if (bv == null) {
				bv = Util.MirrorImage(bu);
			}
			if (bt == null) {
				bt = Util.MirrorImage(bs);
			}
			if (br == null) {
				br = Util.MirrorImage(bq);
			}
		}

		// Loads the images of the animals of kind 2 grown, sex 0.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void p() {
			ImageLoader.a("/barn.dat");
			if (bg == null) {
				bg = ImageLoader.a(127);
			}
			if (ba == null) {
				ba = ImageLoader.a(128);
			}
			if (aY == null) {
				aY = ImageLoader.a(129);
			}
			if (be == null) {
				be = ImageLoader.a(130);
			}
			if (bc == null) {
				bc = ImageLoader.a(131);
			}
			if (bo == null) {
				bo = ImageLoader.a(132);
			}
			if (bm == null) {
				bm = ImageLoader.a(133);
			}
			if (bi == null) {
				bi = ImageLoader.a(134);
			}
			if (bk == null) {
				bk = ImageLoader.a(135);
			}
			if (bh == null) {
				bh = Util.MirrorImage(bg);
			}
			if (bb == null) {
				bb = Util.MirrorImage(ba);
			}
			if (aZ == null) {
				aZ = Util.MirrorImage(aY);
			}
			if (bf == null) {
				bf = Util.MirrorImage(be);
			}
			if (bd == null) {
				bd = Util.MirrorImage(bc);
			}
			if (bp == null) {
				bp = Util.MirrorImage(bo);
			}
			if (bn == null) {
				bn = Util.MirrorImage(bm);
			}
			if (bj == null) {
				bj = Util.MirrorImage(bi);
			}
			if (bl == null) {
				bl = Util.MirrorImage(bk);
			}
		}

		// Loads the images of the animals of kind 2 grown, sex 1.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void q() {
			ImageLoader.a("/barn.dat");
			if (aO == null) {
				aO = ImageLoader.a(136);
			}
			if (aY == null) {
				aY = ImageLoader.a(129);
			}
			if (ba == null) {
				ba = ImageLoader.a(128);
			}
			if (be == null) {
				be = ImageLoader.a(130);
			}
			if (bc == null) {
				bc = ImageLoader.a(131);
			}
			if (aU == null) {
				aU = ImageLoader.a(137);
			}
			if (aW == null) {
				aW = ImageLoader.a(138);
			}
			if (aQ == null) {
				aQ = ImageLoader.a(139);
			}
			if (aS == null) {
				aS = ImageLoader.a(140);
			}
			if (aP == null) {
				aP = Util.MirrorImage(aO);
			}
			if (aZ == null) {
				aZ = Util.MirrorImage(aY);
			}
			if (bb == null) {
				bb = Util.MirrorImage(ba);
			}
			if (bf == null) {
				bf = Util.MirrorImage(be);
			}
			if (bd == null) {
				bd = Util.MirrorImage(bc);
			}
			if (aV == null) {
				aV = Util.MirrorImage(aU);
			}
			if (aX == null) {
				aX = Util.MirrorImage(aW);
			}
			if (aR == null) {
				aR = Util.MirrorImage(aQ);
			}
			if (aT == null) {
				aT = Util.MirrorImage(aS);
			}
		}

		// Loads the images of the animals of kind 3, stages 0-1.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void i() {
			ImageLoader.a("/barn.dat");
			if (bD == null) {
				bD = ImageLoader.a(141);
			}
			if (bC == null) {
				bC = ImageLoader.a(142);
			}
			if (bF == null) {
				bF = ImageLoader.a(143);
			}
			if (bE == null) {
				bE = ImageLoader.a(144);
			}
			if (bG == null) {
				bG = ImageLoader.a(145);
			}
			if (bz == null) {
				bz = ImageLoader.a(10);
			}
			if (by == null) {
				by = ImageLoader.a(146);
			}
			if (bB == null) {
				bB = ImageLoader.a(147);
			}
			if (bA == null) {
				bA = ImageLoader.a(148);
			}
			if (bM == null) {
				bM = Util.MirrorImage(bD);
			}
			if (bL == null) {
				bL = Util.MirrorImage(bC);
			}
			if (bO == null) {
				bO = Util.MirrorImage(bF);
			}
			if (bN == null) {
				bN = Util.MirrorImage(bE);
			}
			if (bP == null) {
				bP = Util.MirrorImage(bG);
			}
			if (bI == null) {
				bI = Util.MirrorImage(bz);
			}
			if (bH == null) {
				bH = Util.MirrorImage(by);
			}
			if (bK == null) {
				bK = Util.MirrorImage(bB);
			}
			if (bJ == null) {
				bJ = Util.MirrorImage(bA);
			}
		}

		// Loads the images of the animals of kind 3 grown, sex 0.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void k() {
			ImageLoader.a("/barn.dat");
			if (cf == null) {
				cf = ImageLoader.a(149);
			}
			if (ce == null) {
				ce = ImageLoader.a(150);
			}
			if (cc == null) {
				cc = ImageLoader.a(151);
			}
			if (cb == null) {
				cb = ImageLoader.a(152);
			}
			if (cd == null) {
				cd = ImageLoader.a(153);
			}
			if (bY == null) {
				bY = ImageLoader.a(154);
			}
			if (bX == null) {
				bX = ImageLoader.a(155);
			}
			if (ca == null) {
				ca = ImageLoader.a(156);
			}
			if (bZ == null) {
				bZ = ImageLoader.a(157);
			}
			if (cv == null) {
				cv = Util.MirrorImage(cf);
			}
			if (cu == null) {
				cu = Util.MirrorImage(ce);
			}
			if (cs == null) {
				cs = Util.MirrorImage(cc);
			}
			if (cr == null) {
				cr = Util.MirrorImage(cb);
			}
			if (ct == null) {
				ct = Util.MirrorImage(cd);
			}
			if (co == null) {
				co = Util.MirrorImage(bY);
			}
			if (cn == null) {
				cn = Util.MirrorImage(bX);
			}
			if (cq == null) {
				cq = Util.MirrorImage(ca);
			}
			if (cp == null) {
				cp = Util.MirrorImage(bZ);
			}
		}

		// Loads the images of the animals of kind 3 grown, sex 1.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void j() {
			ImageLoader.a("/barn.dat");
			if (cf == null) {
				cf = ImageLoader.a(149);
			}
			if (ce == null) {
				ce = ImageLoader.a(150);
			}
			if (bV == null) {
				bV = ImageLoader.a(158);
			}
			if (bU == null) {
				bU = ImageLoader.a(159);
			}
			if (bW == null) {
				bW = ImageLoader.a(160);
			}
			if (bR == null) {
				bR = ImageLoader.a(161);
			}
			if (bQ == null) {
				bQ = ImageLoader.a(162);
			}
			if (bT == null) {
				bT = ImageLoader.a(163);
			}
			if (bS == null) {
				bS = ImageLoader.a(164);
			}
			if (cv == null) {
				cv = Util.MirrorImage(cf);
			}
			if (cu == null) {
				cu = Util.MirrorImage(ce);
			}
			if (cl == null) {
				cl = Util.MirrorImage(bV);
			}
			if (ck == null) {
				ck = Util.MirrorImage(bU);
			}
			if (cm == null) {
				cm = Util.MirrorImage(bW);
			}
			if (ch == null) {
				ch = Util.MirrorImage(bR);
			}
			if (cg == null) {
				cg = Util.MirrorImage(bQ);
			}
			if (cj == null) {
				cj = Util.MirrorImage(bT);
			}
			if (ci == null) {
				ci = Util.MirrorImage(bS);
			}
		}

		// Lets the images of the animals of kind 1, stage 0 go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void A() {
			T = null;
			U = null;
			R = null;
			S = null;
		}

		// Lets the images of the animals of kind 1, stage 1 go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void B() {
			Z = null;
			av = null;
			aa = null;
			aw = null;
			Y = null;
			au = null;
			X = null;
			at = null;
		}

		// Lets the images of the grown animals of kind 1, sex 0 go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void D() {
			al = null;
			aH = null;
			aq = null;
			aM = null;
			ar = null;
			aN = null;
			ap = null;
			aL = null;
			ao = null;
			aK = null;
			an = null;
			aJ = null;
			am = null;
			aI = null;
		}

		// Lets the images of the grown animals of kind 1, sex 1 go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void C() {
			ac = null;
			ay = null;
			ab = null;
			ax = null;
			ad = null;
			az = null;
			ak = null;
			aG = null;
			aj = null;
			aF = null;
			ag = null;
			aC = null;
			af = null;
			aB = null;
			ae = null;
			aA = null;
		}

		// Lets the images of the grown animals of kind 1, both go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void F() {
			ai = null;
			aE = null;
			ah = null;
			aD = null;
		}

		// Lets the images of the animals of kind 2, stages 0-1 go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void u() {
			bw = null;
			bx = null;
			bu = null;
			bv = null;
			bs = null;
			bt = null;
			bq = null;
			br = null;
		}

		// Lets the images of the grown animals of kind 2, sex 0 go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void t() {
			bg = null;
			bh = null;
			bo = null;
			bp = null;
			bm = null;
			bn = null;
			bi = null;
			bj = null;
			bk = null;
			bl = null;
		}

		// Lets the images of the grown animals of kind 2, sex 1 go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void s() {
			aO = null;
			aP = null;
			aU = null;
			aV = null;
			aW = null;
			aX = null;
			aQ = null;
			aR = null;
			aS = null;
			aT = null;
		}

		// Lets the images of the grown animals of kind 2, both go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void E() {
			ba = null;
			bb = null;
			aY = null;
			aZ = null;
			be = null;
			bf = null;
			bc = null;
			bd = null;
		}

		// Lets the images of the animals of kind 3, stages 0-1 go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void l() {
			bD = null;
			bM = null;
			bC = null;
			bL = null;
			bF = null;
			bO = null;
			bE = null;
			bN = null;
			bG = null;
			bP = null;
			bz = null;
			bI = null;
			by = null;
			bH = null;
			bB = null;
			bK = null;
			bA = null;
			bJ = null;
		}

		// Lets the images of the grown animals of kind 3, sex 0 go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void n() {
			cc = null;
			cs = null;
			cb = null;
			cr = null;
			cd = null;
			ct = null;
			bY = null;
			co = null;
			bX = null;
			cn = null;
			ca = null;
			cq = null;
			bZ = null;
			cp = null;
		}

		// Lets the images of the grown animals of kind 3, sex 1 go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void m() {
			bV = null;
			cl = null;
			bU = null;
			ck = null;
			bW = null;
			cm = null;
			bR = null;
			ch = null;
			bQ = null;
			cg = null;
			bT = null;
			cj = null;
			bS = null;
			ci = null;
		}

		// Lets the images of the grown animals of kind 3, both go.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void o() {
			cf = null;
			cv = null;
			ce = null;
			cu = null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static Assets() {
			TextPainter = new RichText(new MidpFont(0, 1, 8), 0xFFFFFF);
			MetricsProvider = new RichText(new MidpFont(0, 0, 8), 0x3A2A10);
			OverlayTextPainter = new RichText(new MidpFont(0, 1, 8), 0xFFFFFF);
			FocusedFont = new RichText(new MidpFont(0, 1, 8), 0x7A3E00);
			oh = new RichText(new MidpFont(0, 1, 8), 0x3A2A10);
			oj = new RichText(new MidpFont(0, 1, 8), 0x3A2A10);
			ok = new RichText(new MidpFont(0, 0, 8), 0x5A4A30);
			ol = new RichText(new MidpFont(0, 0, 8), 0x3A2A10);
			om = new RichText(new MidpFont(0, 0, 8), 0x5A4A30);
			oo = new RichText(new MidpFont(0, 0, 8), 0x5A4A30);
			op = new RichText(new MidpFont(0, 1, 8), 0x3F7A1C);
			ot = DriverManager.imageFactory.createRGBImage(new int[1], 1, 1, true);
			os = 1;
			V = ImageLoader.a("/bg.dat", 44);
			W = ImageLoader.a("/bg.dat", 45);
			icons = new Hashtable();
			stages = new Hashtable();
			keyed = new Hashtable();
			pendingIcons = new Vector();
			requested = new Hashtable();
		}


		// More images of /common.dat (from index 30 on, in this order) and a strip of frames.
		[SourceFile(null)]
		public sealed class Images : java.lang.Object {
			public static IImage StripImage;

			public static IImage oy;

			public static IImage pa;

			public static IImage pb;

			public static IImage Q;

			public static IImage PanelTexture;

			public static IImage pf;

			public static IImage J;

			public static IImage ox;

			public static IImage N;

			public static IImage O;

			public static IImage P;

			public static IImage K;

			public static IImage pr;

			public static IImage pc;

			public static IImage CoinIcon;

			public static IImage GemFrames;

			public static IImage IconFrames;

			public static IImage pg;

			public static IImage ph;

			public static IImage pi;

			public static IImage pj;

			public static IImage pk;

			public static IImage pl;

			public static IImage pm;

			public static IImage pn;

			public static IImage po;

			public static IImage pq;

			public static IImage pp;

			public static IImage pd;

			public static IImage ou;

			public static IImage ov;

			public static IImage ow;

			public static SpriteStrip oz;

			[MethodImpl(MethodImplOptions.NoInlining)]
			static Images() {
				ImageLoader.a("/common.dat");
				StripImage = ImageLoader.a(30);
				oy = ImageLoader.a(31);
				pa = ImageLoader.a(32);
				pb = ImageLoader.a(33);
				Q = ImageLoader.a(34);
				PanelTexture = ImageLoader.a(35);
				pf = ImageLoader.a(36);
				J = ImageLoader.a(37);
				ox = ImageLoader.a(38);
				N = ImageLoader.a(39);
				O = ImageLoader.a(40);
				P = ImageLoader.a(41);
				K = ImageLoader.a(42);
				pr = ImageLoader.a(43);
				pc = ImageLoader.a(44);
				CoinIcon = ImageLoader.a(45);
				GemFrames = ImageLoader.a(46);
				IconFrames = ImageLoader.a(47);
				pg = ImageLoader.a(48);
				ph = ImageLoader.a(49);
				pi = ImageLoader.a(50);
				pj = ImageLoader.a(51);
				pk = ImageLoader.a(52);
				pl = ImageLoader.a(53);
				pm = ImageLoader.a(54);
				pn = ImageLoader.a(55);
				po = ImageLoader.a(56);
				pq = ImageLoader.a(57);
				pp = ImageLoader.a(58);
				pd = ImageLoader.a(59);
				ou = ImageLoader.a(60);
				ov = ImageLoader.a(61);
				ow = ImageLoader.a(62);
				IImage strip = ImageLoader.a(63);
				oz = new SpriteStrip(strip, strip.getWidth() / 4, strip.getHeight(), true);
			}
		}
	}
}
