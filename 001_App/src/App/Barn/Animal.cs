/*
 * Animates and manages a creature that wanders between pen waypoints, built from stacked sprite
 * layers that can each be switched on or off. Create turns an ImageItem record into an Animal
 * whose layers depend on GetKind (Sequence / 10000) and Record.Status, then sorts them by Slot;
 * SetState later switches those layers by their Kind byte. OnTap advances movement, state timers,
 * growth, frame animation and the expiry of bubbles and effects. DrawImage renders the shadow,
 * layers, effect icon and speech bubble around X, Y. Static helpers walk the shared
 * FarmScene.ActorList to move, count, sum or describe animals, and syncLock serialises some of
 * those scans with the growth swap.
 */
using App.Callbacks;
using App.Client;
using App.Dialogs;
using App.Dispatch;
using App.Effects;
using App.Game.Farm.Messages;
using App.Game.Sprites;
using App.Me.Screens;
using App.Screens;
using App.Widgets.Animation;
using game.platform;
using IKVM.Attributes;
using vn.me.core;
using vn.me.Ui;

namespace App.Barn
{
	/// <summary>
	/// Each instance owns its layer vector and movement state, while the static tables, sheets,
	/// allocator and lock are shared by all instances; record-based instances come from Create or
	/// Transform.
	/// </summary>
	public sealed class Animal : IsoTile
	{
		/// <summary>
		/// The body is empty, so calling it only ensures the static constructor has run, which
		/// fills the tables and loads the sheets.
		/// </summary>
		public static void Warmup()
		{
		}

		/// <summary>
		/// Runs once before first use: fills the pen geometry tables, the slot allocator and the
		/// lock, then loads the shared sheets.
		/// </summary>
		static Animal()
		{
			// Three pens, each a ring of eight (x, y) waypoints; the first index is the pen chosen
			// in the constructor, the second is waypointIndex.
			waypoints = new short[][][] { new short[][] { new short[] { (short)100, (short)190 }, new short[] { (short)170, (short)160 }, new short[] { (short)275, (short)145 }, new short[] { (short)355, (short)170 }, new short[] { (short)390, (short)210 }, new short[] { (short)315, (short)235 }, new short[] { (short)210, (short)240 }, new short[] { (short)130, (short)220 } }, new short[][] { new short[] { (short)200, (short)190 }, new short[] { (short)240, (short)170 }, new short[] { (short)365, (short)150 }, new short[] { (short)460, (short)180 }, new short[] { (short)445, (short)220 }, new short[] { (short)390, (short)240 }, new short[] { (short)275, (short)240 }, new short[] { (short)185, (short)225 } }, new short[][] { new short[] { (short)305, (short)155 }, new short[] { (short)380, (short)170 }, new short[] { (short)480, (short)155 }, new short[] { (short)545, (short)195 }, new short[] { (short)515, (short)235 }, new short[] { (short)460, (short)230 }, new short[] { (short)405, (short)245 }, new short[] { (short)330, (short)210 } } };
			// Undirected edges between waypoint indices 0 to 7; OnTap walks to the other end of a
			// randomly chosen edge. Every index from 0 to 7 appears in at least one pair, so the
			// candidate list built there is never empty for a valid waypointIndex.
			routes = new short[][] { new short[] { (short)0, (short)1 }, new short[] { (short)0, (short)2 }, new short[] { (short)0, (short)3 }, new short[] { (short)1, (short)2 }, new short[] { (short)1, (short)3 }, new short[] { (short)2, (short)3 }, new short[] { (short)3, (short)4 }, new short[] { (short)4, (short)5 }, new short[] { (short)4, (short)6 }, new short[] { (short)4, (short)7 }, new short[] { (short)5, (short)6 }, new short[] { (short)5, (short)7 }, new short[] { (short)6, (short)7 }, new short[] { (short)7, (short)0 } };
			slotAllocator = new SlotAllocator();
			syncLock = new object();
			LoadSheets();
		}

		/// <summary>
		/// Builds an animal with an empty layer vector and no record; it takes no pen slot and sets
		/// no position, so Record must be assigned before GetKind, OnTap or DrawImage read it.
		/// </summary>
		public Animal()
			: base((byte)4)
		{
			this.layers = new global::java.util.Vector();
			LoadSheets();
		}

		/// <summary>
		/// Used by Create: fixes the tile geometry, attaches the record, takes a pen slot and
		/// places the animal on a random waypoint of that pen with its target equal to its
		/// position.
		/// </summary>
		private Animal(ImageItem record)
			: base((byte)4, 0, 0, -26, -17, 57, 28, (IImage)null)
		{
			LoadSheets();
			// The shadow images are static and fetched only on the first record-based
			// construction; later animals reuse them.
			if (shadow == null)
			{
				ImageLoader.a("/barn.dat");
				shadow = ImageLoader.a(69);
				largeShadow = ImageLoader.a(75);
			}
			// A null record becomes an empty ImageItem, although Create never passes null.
			if (record == null)
			{
				record = new ImageItem();
			}
			Record = record;
			this.layers = new global::java.util.Vector();
			if (this.GetKind() == 1 && (sbyte)record.Status == 0)
			{
				Facing = 1;
			}
			// The slot indexes the first dimension of waypoints, which has three pens, so it must
			// be 0, 1 or 2 for the lookups below to succeed.
			pen = slotAllocator.Allocate();
			// The waypoint count of pen 0 is used for every pen, which works because each pen has
			// eight waypoints.
			waypointIndex = Util.NextIndex(waypoints[0].Length);
			X = waypoints[pen][waypointIndex][0];
			Y = waypoints[pen][waypointIndex][1];
			// With the target equal to the current spot, a first pass through state 1 finds
			// nothing to walk to and falls back to state 0.
			targetX = X;
			targetY = Y;
		}

		/// <summary>
		/// Each sheet is requested only while still null, so repeated calls from the constructors
		/// cost one name lookup and three null checks.
		/// </summary>
		private static void LoadSheets()
		{
			ImageLoader.a("/barn.dat");
			if (FlagSheet == null)
			{
				FlagSheet = ImageLoader.a(67);
			}
			if (ActionSheet == null)
			{
				ActionSheet = ImageLoader.a(71);
			}
			if (AlertSheet == null)
			{
				AlertSheet = ImageLoader.a(70);
			}
		}

		/// <summary>
		/// True once ExpiresTicks has reached zero or gone negative.
		/// </summary>
		public bool IsFinished()
		{
			return Record.ExpiresTicks <= 0L;
		}

		/// <summary>
		/// Records an effect icon and its draw offset relative to the animal's origin, chosen by
		/// GetKind and Record.Status; DrawImage shows effect 1 from ActionSheet and effect 2 from
		/// FlagSheet, and OnTap clears it 5000 ms after effectTime. Status 0 does nothing. For a
		/// kind or status with no case, effect and effectTime are still set but effectX and effectY
		/// keep their previous values. Example: kind 3 at status 2 with effect 2 gives (-28, -72).
		/// </summary>
		public void StartEffect(byte kind)
		{
			int effectKind = (sbyte)kind;
			if ((sbyte)Record.Status != 0)
			{
				effect = (byte)effectKind;
				switch ((sbyte)effect)
				{
				case 2:
				{
					switch (this.GetKind())
					{
					case 1:
					{
						if ((sbyte)Record.Status == 1)
						{
							effectX = -15;
							effectY = -40;
						}
						else if ((sbyte)Record.Status == 2)
						{
							effectX = -15;
							effectY = -52;
						}
						break;
					}

					case 2:
					{
						if ((sbyte)Record.Status == 1)
						{
							effectX = -15;
							effectY = -40;
						}
						else if ((sbyte)Record.Status == 2)
						{
							effectX = -25;
							effectY = -74;
						}
						break;
					}

					case 3:
					{
						if ((sbyte)Record.Status == 1)
						{
							effectX = -16;
							effectY = -55;
						}
						else if ((sbyte)Record.Status == 2)
						{
							effectX = -28;
							effectY = -72;
						}
						break;
					}
					}
					break;
				}

				case 1:
				{
					switch (this.GetKind())
					{
					case 1:
					{
						if ((sbyte)Record.Status == 1)
						{
							effectX = -2;
							effectY = -34;
						}
						else if ((sbyte)Record.Status == 2)
						{
							// At status 2 the kind-1 offset also depends on Record.Kind: 0 gives
							// (2, -42), any other value (1, -41).
							if ((sbyte)Record.Kind == 0)
							{
								effectX = 2;
								effectY = -42;
							}
							else
							{
								effectX = 1;
								effectY = -41;
							}
						}
						break;
					}

					case 2:
					{
						if ((sbyte)Record.Status == 1)
						{
							effectX = -2;
							effectY = -30;
						}
						else if ((sbyte)Record.Status == 2)
						{
							effectX = 11;
							effectY = -47;
						}
						break;
					}

					case 3:
					{
						if ((sbyte)Record.Status == 1)
						{
							effectX = -3;
							effectY = -38;
						}
						else if ((sbyte)Record.Status == 2)
						{
							effectX = 0;
							effectY = -55;
						}
						break;
					}
					}
					break;
				}
				}
				// The timestamp is taken on every call, so the 5000 ms expiry restarts each time.
				effectTime = global::java.lang.System.currentTimeMillis();
			}
		}

		/// <summary>
		/// Sets Active on one layer whose Kind matches, scanning from the end and stopping at the
		/// first hit; if two layers share a Kind only the later one changes, and a missing Kind is
		/// silently ignored.
		/// </summary>
		private void SetLayerActive(byte kind, bool active)
		{
			int layerKind = (sbyte)kind;
			for (int index = this.layers.size(); --index >= 0;)
			{
				GameClient layer;
				if ((sbyte)(layer = (GameClient)this.layers.elementAt(index)).Kind == layerKind)
				{
					layer.Active = active;
					return;
				}
			}
		}

		/// <summary>
		/// Reports whether any actor in FarmScene.ActorList has the given kind and a Record.Kind
		/// equal to variant, holding syncLock for the scan. Every entry is cast to Animal, so the
		/// list must hold only animals; a null list gives false.
		/// </summary>
		private static bool HasVariant(int kind, byte variant)
		{
			int wanted = (sbyte)variant;
			if (FarmScene.ActorList != null)
			{
				global::System.Threading.Monitor.Enter(syncLock);
				try
				{
					for (int index = FarmScene.ActorList.size(); --index >= 0;)
					{
						Animal animal = (Animal)FarmScene.ActorList.elementAt(index);
						if (animal.GetKind() == kind && (sbyte)animal.Record.Kind == wanted)
						{
							return true;
						}
					}
				}
				finally
				{
					global::System.Threading.Monitor.Exit(syncLock);
				}
			}
			return false;
		}

		/// <summary>
		/// Returns a static preview image for a kind, status and variant without building an
		/// animal, as ShowInfo needs. Kinds 2 and 3 share one image for statuses 0 and 1; any
		/// higher status falls to the variant choice, and an unknown kind gives null. Example: kind
		/// 2, status 2, variant 1 returns Assets.bm.
		/// </summary>
		public static IImage PickImage(int kind, byte status, byte variant)
		{
			int stage = (sbyte)status;
			int sex = (sbyte)variant;
			switch (kind)
			{
			case 1:
			{
				switch (stage)
				{
				case 0:
				{
					// Matches Create: a negative variant picks U, zero or above picks T.
					if (sex < 0)
					{
						return Assets.U;
					}
					return Assets.T;
				}

				case 1:
				{
					return Assets.Z;
				}

				default:
				{
					if (sex == 0)
					{
						return Assets.ao;
					}
					return Assets.af;
				}
				}
			}

			case 2:
			{
				switch (stage)
				{
				case 0:
				case 1:
				{
					return Assets.bu;
				}

				default:
				{
					if (sex == 0)
					{
						return Assets.aU;
					}
					return Assets.bm;
				}
				}
			}

			case 3:
			{
				switch (stage)
				{
				case 0:
				case 1:
				{
					return Assets.bz;
				}

				default:
				{
					if (sex == 0)
					{
						return Assets.bX;
					}
					return Assets.bQ;
				}
				}
			}

			default:
			{
				return null;
			}
			}
		}

		/// <summary>
		/// destX/destY are where OnTap later checks arrival within 5 px, targetX/targetY drive the
		/// stepping, and state 1 starts the walk. arrivalAction 2 enters state 2 on arrival,
		/// another non-zero value only clears the pending arrival, and 0 means no arrival check. A
		/// status-0 animal never steps, so its walk stays pending.
		/// </summary>
		private void MoveTo(int x, int y, byte arrivalAction)
		{
			int action = (sbyte)arrivalAction;
			destX = x;
			destY = y;
			targetX = x;
			targetY = y;
			SetState((byte)1);
			arrival = (byte)action;
		}

		private void AddLayer(GameClient layer)
		{
			layers.addElement(layer);
		}

		/// <summary>
		/// Orders the layers by ascending Slot in place: each outer pass moves the largest
		/// remaining Slot to position outer. The draw loops run from the last index down, so higher
		/// slots are drawn first and the lowest ends on top. Example: slots [7, 1, 15] become [1,
		/// 7, 15] and are drawn 15, 7, 1. A null vector is ignored.
		/// </summary>
		private static void SortLayers(global::java.util.Vector list)
		{
			if (list != null)
			{
				for (int outer = list.size(); --outer > 0;)
				{
					for (int inner = outer; --inner >= 0;)
					{
						// Both elements are re-read on every inner step because an earlier swap
						// may have changed what sits at outer.
						GameClient first = (GameClient)list.elementAt(outer);
						GameClient second = (GameClient)list.elementAt(inner);
						if (first.Slot < second.Slot)
						{
							list.setElementAt(second, outer);
							list.setElementAt(first, inner);
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds a fully layered animal for a record, or null for a null record. The outer switch
		/// picks on GetKind, the inner on Record.Status, and at status 2 Record.Kind picks between
		/// two sprite sets. Each GameClient gets a layer Kind (the byte SetState toggles), a frame
		/// list and a Slot that fixes draw order after SortLayers. A kind or status with no case
		/// yields an animal with no layers. The record is shared, not copied, so rewriting its
		/// status here changes the caller's record.
		/// </summary>
		public static Animal Create(ImageItem record)
		{
			if (record == null)
			{
				return null;
			}
			Animal animal = new Animal(record);
			GameMessageHub frame;
			GameMessageHub frame2;
			GameClient layerA;
			GameClient layerB;
			GameClient layerC;
			GameClient layerD;
			GameClient layerE;
			GameClient layerF;
			switch (animal.GetKind())
			{
			case 1:
			{
				switch ((sbyte)record.Status)
				{
				case 0:
				{
					// Each branch calls an Assets method before reading the image fields it uses.
					Assets.y();
					frame = new GameMessageHub(0, 0);
					// Same rule as PickImage: a non-negative Record.Kind selects T, a negative one
					// U. Only a Kind-0 layer exists here, so SetState's lookups for Kinds 1 to 4
					// find nothing.
					if ((sbyte)record.Kind >= 0)
					{
						frame.image = Assets.T;
					}
					else
					{
						frame.image = Assets.U;
					}
					layerF = new GameClient((byte)0, new GameMessageHub[] { frame }, 1);
					animal.AddLayer(layerF);
					break;
				}

				case 1:
				{
					Assets.v();
					frame = new GameMessageHub(-16, -26);
					frame.image = Assets.Z;
					frame.mirroredImage = Assets.av;
					frame2 = new GameMessageHub(-17, -26);
					frame2.image = Assets.aa;
					frame2.mirroredImage = Assets.aw;
					layerA = new GameClient((byte)0, new GameMessageHub[] { frame, frame2 }, 1);
					// Only some layers get an explicit frame interval; the rest keep GameClient's
					// default.
					layerA.FrameIntervalMs = 100L;
					frame = new GameMessageHub(-15, -20);
					frame.image = Assets.Y;
					frame.mirroredImage = Assets.au;
					frame2 = new GameMessageHub(-15, -18);
					frame2.image = Assets.X;
					frame2.mirroredImage = Assets.at;
					// Layer Kinds 0 and 1 are a pair that SetState keeps opposite, so Kind 1
					// starts inactive.
					layerF = new GameClient((byte)1, new GameMessageHub[] { frame, frame2 }, 1);
					layerF.Active = false;
					animal.AddLayer(layerA);
					animal.AddLayer(layerF);
					break;
				}

				case 2:
				{
					if ((sbyte)record.Kind == 0)
					{
						Assets.z();
						frame = new GameMessageHub(-7, -9);
						frame.image = Assets.ai;
						frame.mirroredImage = Assets.aE;
						frame2 = new GameMessageHub(-9, -9);
						frame2.image = Assets.ah;
						frame2.mirroredImage = Assets.aD;
						// The first argument is the layer Kind and the third the Slot; a lower
						// Slot is drawn later and so sits above a higher one.
						layerA = new GameClient((byte)4, new GameMessageHub[] { frame, frame2 }, 9);
						frame = new GameMessageHub(-11, -23);
						frame.image = Assets.al;
						frame.mirroredImage = Assets.aH;
						layerB = new GameClient((byte)2, new GameMessageHub[] { frame }, 8);
						frame = new GameMessageHub(-11, -23);
						frame.image = Assets.al;
						frame.mirroredImage = Assets.aH;
						layerC = new GameClient((byte)3, new GameMessageHub[] { frame }, 8);
						// Kinds 2 and 3 form a second pair toggled by SetState; Kind 3 starts
						// inactive.
						layerC.Active = false;
						frame = new GameMessageHub(6, -29);
						frame.image = Assets.aq;
						frame.mirroredImage = Assets.aM;
						frame2 = new GameMessageHub(6, -29);
						frame2.image = Assets.ar;
						frame2.mirroredImage = Assets.aN;
						layerD = new GameClient((byte)5, new GameMessageHub[] { frame, frame2 }, 15);
						frame = new GameMessageHub(-14, -35);
						frame.image = Assets.ap;
						frame.mirroredImage = Assets.aL;
						frame2 = new GameMessageHub(-14, -36);
						frame2.image = Assets.ao;
						frame2.mirroredImage = Assets.aK;
						layerE = new GameClient((byte)0, new GameMessageHub[] { frame, frame2 }, 7);
						layerE.FrameIntervalMs = 600L;
						frame = new GameMessageHub(-20, -28);
						frame.image = Assets.an;
						frame.mirroredImage = Assets.aJ;
						frame2 = new GameMessageHub(-20, -29);
						frame2.image = Assets.am;
						frame2.mirroredImage = Assets.aI;
						layerF = new GameClient((byte)1, new GameMessageHub[] { frame, frame2 }, 1);
						layerF.Active = false;
					}
					else
					{
						Assets.w();
						frame = new GameMessageHub(-8, -10);
						frame.image = Assets.ai;
						frame.mirroredImage = Assets.aE;
						frame2 = new GameMessageHub(-10, -10);
						frame2.image = Assets.ah;
						frame2.mirroredImage = Assets.aD;
						layerA = new GameClient((byte)4, new GameMessageHub[] { frame, frame2 }, 8);
						frame = new GameMessageHub(-13, -30);
						frame.image = Assets.ac;
						frame.mirroredImage = Assets.ay;
						frame2 = new GameMessageHub(-13, -29);
						frame2.image = Assets.ab;
						frame2.mirroredImage = Assets.ax;
						layerB = new GameClient((byte)2, new GameMessageHub[] { frame, frame2 }, 6);
						frame = new GameMessageHub(-17, -28);
						frame.image = Assets.ad;
						frame.mirroredImage = Assets.az;
						layerC = new GameClient((byte)3, new GameMessageHub[] { frame }, 4);
						frame = new GameMessageHub(3, -30);
						frame.image = Assets.ak;
						frame.mirroredImage = Assets.aG;
						frame2 = new GameMessageHub(3, -35);
						frame2.image = Assets.aj;
						frame2.mirroredImage = Assets.aF;
						layerD = new GameClient((byte)5, new GameMessageHub[] { frame, frame2 }, 11);
						layerD.FrameIntervalMs = 400L;
						frame = new GameMessageHub(-16, -38);
						frame.image = Assets.ag;
						frame.mirroredImage = Assets.aC;
						frame2 = new GameMessageHub(-15, -39);
						frame2.image = Assets.af;
						frame2.mirroredImage = Assets.aB;
						layerE = new GameClient((byte)0, new GameMessageHub[] { frame, frame2 }, 2);
						layerE.FrameIntervalMs = 450L;
						frame = new GameMessageHub(-23, -23);
						frame.image = Assets.ae;
						frame.mirroredImage = Assets.aA;
						frame2 = new GameMessageHub(-23, -22);
						frame2.image = Assets.ae;
						frame2.mirroredImage = Assets.aA;
						layerF = new GameClient((byte)1, new GameMessageHub[] { frame, frame2 }, 2);
					}
					animal.AddLayer(layerA);
					animal.AddLayer(layerB);
					animal.AddLayer(layerC);
					animal.AddLayer(layerD);
					animal.AddLayer(layerE);
					animal.AddLayer(layerF);
					break;
				}
				}
				break;
			}

			case 2:
			{
				switch ((sbyte)record.Status)
				{
				case 0:
				case 1:
				{
					// For kind 2, statuses 0 and 1 share one sprite set, and status 0 is rewritten
					// to 1 on the shared record, so later checks such as StartEffect and Transform
					// see status 1.
					animal.Record.Status = 1;
					Assets.r();
					frame = new GameMessageHub(-19, -22);
					frame.image = Assets.bw;
					frame.mirroredImage = Assets.bx;
					frame2 = new GameMessageHub(-19, -22);
					frame2.image = Assets.bu;
					frame2.mirroredImage = Assets.bv;
					layerA = new GameClient((byte)0, new GameMessageHub[] { frame, frame2 }, 1);
					layerA.FrameIntervalMs = 400L;
					animal.AddLayer(layerA);
					frame = new GameMessageHub(-19, -24);
					frame.image = Assets.bs;
					frame.mirroredImage = Assets.bt;
					frame2 = new GameMessageHub(-19, -22);
					frame2.image = Assets.bq;
					frame2.mirroredImage = Assets.br;
					layerF = new GameClient((byte)1, new GameMessageHub[] { frame, frame2 }, 1);
					layerF.Active = false;
					layerF.FrameIntervalMs = 300L;
					animal.AddLayer(layerF);
					break;
				}

				case 2:
				{
					if ((sbyte)record.Kind != 0)
					{
						Assets.p();
						frame = new GameMessageHub(-28, -44);
						frame.image = Assets.bg;
						frame.mirroredImage = Assets.bh;
						layerA = new GameClient((byte)2, new GameMessageHub[] { frame }, 7);
						animal.AddLayer(layerA);
						// The Kind-3 partner reuses the Kind-2 layer's frame array and Slot, so
						// both members of the pair SetState toggles exist and show the same
						// frames.
						layerF = new GameClient();
						layerF.Kind = 3;
						layerF.Frames = layerA.Frames;
						layerF.Slot = 7;
						layerF.Active = false;
						animal.AddLayer(layerF);
						frame = new GameMessageHub(-23, -17);
						frame.image = Assets.ba;
						frame.mirroredImage = Assets.bb;
						frame2 = new GameMessageHub(-21, -17);
						frame2.image = Assets.aY;
						frame2.mirroredImage = Assets.aZ;
						layerA = new GameClient((byte)4, new GameMessageHub[] { frame, frame2 }, 1);
						layerA.FrameIntervalMs = 350L;
						animal.AddLayer(layerA);
						frame = new GameMessageHub(22, -31);
						frame.image = Assets.be;
						frame.mirroredImage = Assets.bf;
						frame2 = new GameMessageHub(22, -32);
						frame2.image = Assets.bc;
						frame2.mirroredImage = Assets.bd;
						layerB = new GameClient((byte)5, new GameMessageHub[] { frame, frame2 }, 13);
						layerB.FrameIntervalMs = 500L;
						animal.AddLayer(layerB);
						frame = new GameMessageHub(-40, -54);
						frame.image = Assets.bo;
						frame.mirroredImage = Assets.bp;
						frame2 = new GameMessageHub(-41, -52);
						frame2.image = Assets.bm;
						frame2.mirroredImage = Assets.bn;
						animal.AddLayer(new GameClient((byte)0, new GameMessageHub[] { frame, frame2 }, 1));
						frame = new GameMessageHub(-38, -49);
						frame.image = Assets.bi;
						frame.mirroredImage = Assets.bj;
						frame2 = new GameMessageHub(-38, -50);
						frame2.image = Assets.bk;
						frame2.mirroredImage = Assets.bl;
						layerC = new GameClient((byte)1, new GameMessageHub[] { frame, frame2 }, 1);
						layerC.FrameIntervalMs = 400L;
						animal.AddLayer(layerC);
					}
					else
					{
						Assets.q();
						frame = new GameMessageHub(-23, -43);
						frame.image = Assets.aO;
						frame.mirroredImage = Assets.aP;
						layerA = new GameClient((byte)2, new GameMessageHub[] { frame }, 3);
						animal.AddLayer(layerA);
						layerF = new GameClient();
						layerF.Kind = 3;
						layerF.Frames = layerA.Frames;
						layerF.Slot = 3;
						layerF.Active = false;
						animal.AddLayer(layerF);
						frame = new GameMessageHub(-20, -17);
						frame.image = Assets.aY;
						frame.mirroredImage = Assets.aZ;
						frame2 = new GameMessageHub(-20, -17);
						frame2.image = Assets.ba;
						frame2.mirroredImage = Assets.bb;
						layerA = new GameClient((byte)4, new GameMessageHub[] { frame, frame2 }, 1);
						layerA.FrameIntervalMs = 350L;
						animal.AddLayer(layerA);
						frame = new GameMessageHub(23, -28);
						frame.image = Assets.be;
						frame.mirroredImage = Assets.bf;
						frame2 = new GameMessageHub(23, -28);
						frame2.image = Assets.bc;
						frame2.mirroredImage = Assets.bd;
						layerB = new GameClient((byte)5, new GameMessageHub[] { frame, frame2 }, 14);
						layerB.FrameIntervalMs = 500L;
						animal.AddLayer(layerB);
						frame = new GameMessageHub(-35, -50);
						frame.image = Assets.aU;
						frame.mirroredImage = Assets.aV;
						frame2 = new GameMessageHub(-36, -50);
						frame2.image = Assets.aW;
						frame2.mirroredImage = Assets.aX;
						animal.AddLayer(new GameClient((byte)0, new GameMessageHub[] { frame, frame2 }, 1));
						frame = new GameMessageHub(-36, -48);
						frame.image = Assets.aQ;
						frame.mirroredImage = Assets.aR;
						frame2 = new GameMessageHub(-36, -48);
						frame2.image = Assets.aS;
						frame2.mirroredImage = Assets.aT;
						layerC = new GameClient((byte)1, new GameMessageHub[] { frame, frame2 }, 1);
						layerC.FrameIntervalMs = 500L;
						animal.AddLayer(layerC);
					}
					break;
				}
				}
				break;
			}

			case 3:
			{
				switch ((sbyte)record.Status)
				{
				case 0:
				case 1:
				{
					// Same normalisation as kind 2, written through record, which is the same
					// object as animal.Record.
					record.Status = 1;
					Assets.i();
					frame = new GameMessageHub(-14, -9);
					frame.image = Assets.bD;
					frame.mirroredImage = Assets.bM;
					frame2 = new GameMessageHub(-14, -9);
					frame2.image = Assets.bC;
					frame2.mirroredImage = Assets.bL;
					layerA = new GameClient((byte)4, new GameMessageHub[] { frame, frame2 }, 5);
					layerA.FrameIntervalMs = 200L;
					animal.AddLayer(layerA);
					frame = new GameMessageHub(9, -19);
					frame.image = Assets.bF;
					frame.mirroredImage = Assets.bO;
					frame2 = new GameMessageHub(9, -19);
					frame2.image = Assets.bE;
					frame2.mirroredImage = Assets.bN;
					animal.AddLayer(new GameClient((byte)5, new GameMessageHub[] { frame, frame2 }, 10));
					frame = new GameMessageHub(-13, -27);
					frame.image = Assets.bG;
					frame.mirroredImage = Assets.bP;
					// Both entries of the 2/3 pair are built from the same frame object.
					animal.AddLayer(new GameClient((byte)2, new GameMessageHub[] { frame }, 9));
					animal.AddLayer(new GameClient((byte)3, new GameMessageHub[] { frame }, 9));
					frame = new GameMessageHub(-26, -35);
					frame.image = Assets.bz;
					frame.mirroredImage = Assets.bI;
					frame2 = new GameMessageHub(-26, -35);
					frame2.image = Assets.by;
					frame2.mirroredImage = Assets.bH;
					animal.AddLayer(new GameClient((byte)0, new GameMessageHub[] { frame, frame2 }, 1));
					frame = new GameMessageHub(-27, -34);
					frame.image = Assets.bB;
					frame.mirroredImage = Assets.bK;
					frame2 = new GameMessageHub(-27, -33);
					frame2.image = Assets.bA;
					frame2.mirroredImage = Assets.bJ;
					animal.AddLayer(new GameClient((byte)1, new GameMessageHub[] { frame, frame2 }, 1));
					break;
				}

				case 2:
				{
					if ((sbyte)record.Kind == 0)
					{
						Assets.k();
						frame = new GameMessageHub(20, -37);
						frame.image = Assets.cf;
						frame.mirroredImage = Assets.cv;
						frame2 = new GameMessageHub(19, -36);
						frame2.image = Assets.ce;
						frame2.mirroredImage = Assets.cu;
						animal.AddLayer(new GameClient((byte)5, new GameMessageHub[] { frame, frame2 }, 8));
						frame = new GameMessageHub(-19, -24);
						frame.image = Assets.cc;
						frame.mirroredImage = Assets.cs;
						frame2 = new GameMessageHub(-19, -24);
						frame2.image = Assets.cb;
						frame2.mirroredImage = Assets.cr;
						animal.AddLayer(new GameClient((byte)4, new GameMessageHub[] { frame, frame2 }, 6));
						frame = new GameMessageHub(-21, -46);
						frame.image = Assets.cd;
						frame.mirroredImage = Assets.ct;
						animal.AddLayer(new GameClient((byte)3, new GameMessageHub[] { frame }, 5));
						animal.AddLayer(new GameClient((byte)2, new GameMessageHub[] { frame }, 5));
						frame = new GameMessageHub(-41, -58);
						frame.image = Assets.bY;
						frame.mirroredImage = Assets.co;
						frame2 = new GameMessageHub(-39, -59);
						frame2.image = Assets.bX;
						frame2.mirroredImage = Assets.cn;
						animal.AddLayer(new GameClient((byte)0, new GameMessageHub[] { frame, frame2 }, 1));
						frame = new GameMessageHub(-39, -54);
						frame.image = Assets.ca;
						frame.mirroredImage = Assets.cq;
						frame2 = new GameMessageHub(-43, -52);
						frame2.image = Assets.bZ;
						frame2.mirroredImage = Assets.cp;
						animal.AddLayer(new GameClient((byte)1, new GameMessageHub[] { frame, frame2 }, 1));
					}
					else
					{
						Assets.j();
						frame = new GameMessageHub(21, -38);
						frame.image = Assets.cf;
						frame.mirroredImage = Assets.cv;
						frame2 = new GameMessageHub(22, -37);
						frame2.image = Assets.ce;
						frame2.mirroredImage = Assets.cu;
						animal.AddLayer(new GameClient((byte)5, new GameMessageHub[] { frame, frame2 }, 8));
						frame = new GameMessageHub(-19, -24);
						frame.image = Assets.bV;
						frame.mirroredImage = Assets.cl;
						frame2 = new GameMessageHub(-19, -24);
						frame2.image = Assets.bU;
						frame2.mirroredImage = Assets.ck;
						animal.AddLayer(new GameClient((byte)4, new GameMessageHub[] { frame, frame2 }, 6));
						frame = new GameMessageHub(-22, -45);
						frame.image = Assets.bW;
						frame.mirroredImage = Assets.cm;
						animal.AddLayer(new GameClient((byte)3, new GameMessageHub[] { frame }, 5));
						animal.AddLayer(new GameClient((byte)2, new GameMessageHub[] { frame }, 5));
						frame = new GameMessageHub(-39, -59);
						frame.image = Assets.bR;
						frame.mirroredImage = Assets.ch;
						frame2 = new GameMessageHub(-39, -58);
						frame2.image = Assets.bQ;
						frame2.mirroredImage = Assets.cg;
						animal.AddLayer(new GameClient((byte)0, new GameMessageHub[] { frame, frame2 }, 1));
						frame = new GameMessageHub(-39, -54);
						frame.image = Assets.bT;
						frame.mirroredImage = Assets.cj;
						frame2 = new GameMessageHub(-43, -51);
						frame2.image = Assets.bS;
						frame2.mirroredImage = Assets.ci;
						animal.AddLayer(new GameClient((byte)1, new GameMessageHub[] { frame, frame2 }, 1));
					}
					break;
				}
				}
				break;
			}
			}
			// Sorting last means the add order above does not affect drawing; only each Slot does.
			SortLayers(animal.layers);
			return animal;
		}

		/// <summary>
		/// Entering idle forces state 0 and makes OnTap skip movement; leaving idle does not change
		/// state. OnTap clears idle on its own once FarmScene.HoveredEntity is null.
		/// </summary>
		public void SetIdle(bool value)
		{
			idle = value;
			if (value)
			{
				SetState((byte)0);
			}
		}

		/// <summary>
		/// Applies one of three layer setups by layer Kind. States 0 and 1 show Kinds 0 and 2 and
		/// hide 1 and 3, differing only in whether Kinds 4, 0 and 2 are Enabled; state 2 swaps to
		/// Kinds 1 and 3, disables 4 and enables 1. Kind 5 is never touched. Entering state 2
		/// restarts lastMoveTime, which OnTap uses to leave it after 10000 ms. Any other value is
		/// stored with no layer change.
		/// </summary>
		private void SetState(byte newState)
		{
			state = newState;
			switch ((sbyte)state)
			{
			case 0:
			{
				SetLayerActive((byte)0, true);
				SetLayerActive((byte)2, true);
				SetLayerActive((byte)1, false);
				SetLayerActive((byte)3, false);
				SetLayerEnabled((byte)4, false);
				SetLayerEnabled((byte)0, false);
				SetLayerEnabled((byte)2, false);
				break;
			}

			case 1:
			{
				SetLayerActive((byte)0, true);
				SetLayerActive((byte)2, true);
				SetLayerActive((byte)1, false);
				SetLayerActive((byte)3, false);
				SetLayerEnabled((byte)4, true);
				SetLayerEnabled((byte)2, true);
				SetLayerEnabled((byte)0, true);
				break;
			}

			case 2:
			{
				SetLayerActive((byte)0, false);
				SetLayerActive((byte)1, true);
				SetLayerActive((byte)2, false);
				SetLayerActive((byte)3, true);
				SetLayerEnabled((byte)4, false);
				SetLayerEnabled((byte)1, true);
				lastMoveTime = global::java.lang.System.currentTimeMillis();
				break;
			}
			}
		}

		/// <summary>
		/// Same first-match-from-the-end lookup as SetLayerActive, but sets the separate Enabled
		/// flag.
		/// </summary>
		private void SetLayerEnabled(byte kind, bool enabled)
		{
			int layerKind = (sbyte)kind;
			for (int index = layers.size(); --index >= 0;)
			{
				GameClient layer;
				if ((sbyte)(layer = (GameClient)layers.elementAt(index)).Kind == layerKind)
				{
					layer.Enabled = enabled;
					break;
				}
			}
		}

		/// <summary>
		/// The kind is the ten-thousands part of Record.Sequence by integer division: 20034 gives
		/// 2, 9999 gives 0. Only kinds 1, 2 and 3 have sprite sets.
		/// </summary>
		public int GetKind()
		{
			return Record.Sequence / 10000;
		}

		/// <summary>
		/// Updates the animal once per call: movement and state timers unless idle, then growth,
		/// layer frames and the expiry of bubble and effect. Most timers compare against now, read
		/// once at the start.
		/// </summary>
		public sealed override void OnTap()
		{
			base.OnTap();
			// Bottom is set from Y before this call's movement step, so it reflects the position
			// left by the previous call.
			Bottom = Y - HalfWidth + 14;
			long now = global::java.lang.System.currentTimeMillis();
			if (!idle)
			{
				switch ((sbyte)state)
				{
				case 0:
				{
					// A new route is picked only for a non-zero status, with no pending MoveTo
					// arrival and more than 5000 ms since the last step, route choice or state-2
					// entry.
					if ((sbyte)Record.Status != 0 && (sbyte)arrival == 0 && now - lastMoveTime > 5000L)
					{
						global::java.util.Vector options = new global::java.util.Vector();
						// Collects every route that touches the current waypoint; the walk then
						// goes to that route's other end.
						for (int route = 0; route < routes.Length; route++)
						{
							if (routes[route][0] == waypointIndex || routes[route][1] == waypointIndex)
							{
								options.addElement(global::java.lang.Integer.valueOf(route));
							}
						}
						int chosen = ((global::java.lang.Integer)options.elementAt(Util.NextIndex(options.size()))).intValue();
						if (routes[chosen][0] == waypointIndex)
						{
							waypointIndex = routes[chosen][1];
						}
						else
						{
							waypointIndex = routes[chosen][0];
						}
						// The target is the pen's waypoint shifted by Util.NextIndex(20) - 10 on
						// each axis. Example: waypoint (275, 145) in pen 0 with draws 3 and 15
						// gives (268, 150).
						targetX = (short)(waypoints[pen][waypointIndex][0] - 10 + Util.NextIndex(20));
						targetY = (short)(waypoints[pen][waypointIndex][1] - 10 + Util.NextIndex(20));
						lastMoveTime = now;
						// Facing 0 means the target lies to the right; equal or left gives 1.
						if (targetX > X)
						{
							Facing = 0;
						}
						else
						{
							Facing = 1;
						}
						SetState((byte)1);
					}
					break;
				}

				case 1:
				{
					if ((sbyte)Record.Status != 0)
					{
						bool arrived = true;
						// A target of (0, 0) means none, so this branch is skipped and the animal
						// counts as arrived; the screen origin therefore cannot serve as a real
						// target.
						if ((targetX != 0 || targetY != 0) && (X != targetX || Y != targetY))
						{
							lastMoveTime = global::java.lang.System.currentTimeMillis();
							if (targetX - X > 0)
							{
								Facing = 0;
							}
							else
							{
								Facing = 1;
							}
							// Moves 2 px along the axis with the larger gap and scales the other
							// axis by the ratio of the remaining gaps, using integer division that
							// truncates toward zero. Example: from (100, 100) to (120, 110), X
							// becomes 102 and Y gains 2*10/18 = 1, giving 101. Equal gaps take the
							// Y branch.
							if (Util.Abs(targetX - X) > Util.Abs(targetY - Y))
							{
								if (targetX > X)
								{
									X += 2;
								}
								else
								{
									X -= 2;
								}
								// Skipping the cross step once the main axis is aligned avoids
								// dividing by zero.
								if (targetX != X)
								{
									if (targetX > X)
									{
										Y += 2 * (targetY - Y) / (targetX - X);
									}
									else
									{
										// Dividing (Y - targetY) by the negative gap targetX - X
										// gives the same proportional step toward targetY: from
										// (120, 110) to (100, 100), X becomes 118 and Y changes by
										// 20 / -18 = -1.
										Y += 2 * (Y - targetY) / (targetX - X);
									}
								}
							}
							else
							{
								if (targetY > Y)
								{
									Y += 2;
								}
								else
								{
									Y -= 2;
								}
								if (targetY != Y)
								{
									if (targetY > Y)
									{
										X += 2 * (targetX - X) / (targetY - Y);
									}
									else
									{
										X += 2 * (X - targetX) / (targetY - Y);
									}
								}
							}
							// Within 2 px on both axes the animal snaps onto the target and the
							// target resets to the (0, 0) sentinel; otherwise it keeps walking on
							// the next call.
							if (Util.Abs(targetY - Y) > 2 || Util.Abs(targetX - X) > 2)
							{
								arrived = false;
							}
							else
							{
								X = targetX;
								Y = targetY;
								targetX = 0;
								targetY = 0;
							}
						}
						if (arrived)
						{
							SetState((byte)0);
						}
					}
					break;
				}

				// State 2 lasts 10000 ms from its start, then returns to state 1; with no target
				// pending, that state drops straight back to 0 on the next call.
				case 2:
				{
					if (now - lastMoveTime > 10000L)
					{
						lastMoveTime = now;
						SetState((byte)1);
					}
					break;
				}
				}
				// A MoveTo arrival is detected within 5 px of destX/destY, looser than the 2 px
				// snap, and is checked after the state switch. Action 2 enters state 2, and the
				// flag is cleared either way so route picking in state 0 can resume.
				if ((sbyte)arrival != 0 && Util.Abs(X - destX) < 5 && Util.Abs(Y - destY) < 5)
				{
					if ((sbyte)arrival == 2)
					{
						SetState((byte)2);
					}
					arrival = 0;
				}
			}
			else if (FarmScene.HoveredEntity == null)
			{
				SetIdle(false);
			}
			// Growth starts in Transform and advances only while the status is still 0, one step
			// per 6000 ms: the first step switches the egg layers through state 2, the second
			// hatches.
			if (growing)
			{
				if ((sbyte)Record.Status == 0 && now - growTime > 6000L)
				{
					growTime = now;
					switch ((sbyte)growStage)
					{
					case 0:
					{
						growStage = 1;
						SetState((byte)2);
						break;
					}

					case 1:
					{
						// The hatch runs under syncLock, the lock HasVariant holds while scanning,
						// and ends with notifyAll, which wakes threads waiting on that lock.
						global::System.Threading.Monitor.Enter(syncLock);
						try
						{
							Record.Status = 1;
							// A second animal is built only to take its status-1 layer set; this
							// instance keeps its identity and only its layers are replaced.
							// Building it goes through the constructor, which takes a slot from
							// slotAllocator.
							Animal grown = Create(Record);
							layers = grown.layers;
							// The actor entry named by Record.Text is removed and this instance
							// queued, then placed near FarmScene.Actors: X offset by
							// Util.NextIndex(70) - 35 and Y raised by 10 + Util.NextIndex(10).
							FarmScene.Actors.RemoveByName(Record.Text);
							FarmScene.QueueActor(this);
							X = FarmScene.Actors.X + Util.NextIndex(70) - 35;
							Y = FarmScene.Actors.Y - 10 - Util.NextIndex(10);
							growing = false;
							global::java.lang.Object.instancehelper_notifyAll(syncLock);
						}
						finally
						{
							global::System.Threading.Monitor.Exit(syncLock);
						}
						break;
					}
					}
				}
			}
			// Every layer's frame is advanced in reverse order; layers is null-checked here, while
			// DrawImage assumes it is set.
			if (this.layers != null)
			{
				for (int index = this.layers.size(); --index >= 0;)
				{
					((GameClient)this.layers.elementAt(index)).AdvanceFrame();
				}
			}
			// Speech bubbles last 10000 ms from the latest ShowMessage, effect icons 5000 ms from
			// StartEffect.
			if (bubble != null && now - messageTime > 10000L)
			{
				bubble = null;
			}
			if ((sbyte)effect != 0 && now - effectTime > 5000L)
			{
				effect = 0;
			}
		}

		/// <summary>
		/// Kind 1 pushes a stopped Tooltip anchored to this animal into GameScreen.Animations; kind
		/// 2 drops any bubble and starts effect 2, drawn from FlagSheet. Other kinds do nothing.
		/// </summary>
		public void ShowDialog(int kind, string text)
		{
			switch (kind)
			{
			case 1:
			{
				Tooltip tooltip = new Tooltip(this, text, Actor.kv[0], (SpriteStrip)null);
				tooltip.Stop();
				GameScreen.Animations.addElement(tooltip);
				break;
			}

			case 2:
			{
				bubble = null;
				StartEffect((byte)kind);
				break;
			}
			}
		}

		/// <summary>
		/// Draws in coordinates translated to X, Y and undoes the translation at the end, so every
		/// offset below is relative to the animal. Order: shadow, layers, effect icon, then the
		/// speech bubble on top.
		/// </summary>
		public sealed override void DrawImage()
		{
			BaseCanvas.Graphics.translate(X, Y);
			// Status 0 gets no shadow; kinds 2 and 3 at status 2 use the larger shadow, raised 5
			// px.
			if ((sbyte)Record.Status != 0)
			{
				int kind = this.GetKind();
				if ((kind == 3 || kind == 2) && (sbyte)Record.Status == 2)
				{
					BaseCanvas.Graphics.drawImage(largeShadow, 0, (largeShadow.getHeight() >> 1) - 5, 33);
				}
				else
				{
					BaseCanvas.Graphics.drawImage(shadow, 0, shadow.getHeight() >> 1, 33);
				}
			}
			// Each layer is passed Facing; layers is read without a null check here.
			for (int index = this.layers.size(); --index >= 0;)
			{
				((GameClient)this.layers.elementAt(index)).ForwardToFrame(Facing);
			}
			if ((sbyte)effect != 0)
			{
				// The icon alternates between cells 0 and 1 every four canvas frames: FrameCount 9
				// gives (9 >> 2) % 2 = 0, 13 gives 1.
				int frame = (BaseCanvas.FrameCount >> 2) % 2;
				switch ((sbyte)effect)
				{
				case 1:
				{
					// ActionSheet cells are 28 by 27 px laid out horizontally.
					BaseCanvas.Graphics.drawRegion(ActionSheet, frame * 28, 0, 28, 27, 0, effectX, effectY, 0);
					break;
				}
				case 2:
				{
					// Effect 2 clears the speech bubble on every draw, so a message shown while it
					// is up is discarded.
					bubble = null;
					if (Facing != 0)
					{
						BaseCanvas.Graphics.drawRegion(FlagSheet, frame * 18, 0, 18, 18, 0, effectX, effectY, 0);
					}
					else
					{
						// When Facing is 0 the x offset is mirrored: effectX -15 draws at 15 - 7 =
						// 8.
						BaseCanvas.Graphics.drawRegion(FlagSheet, frame * 18, 0, 18, 18, 0, -effectX - 7, effectY, 0);
					}
					break;
				}
				}
			}
			if (bubble != null)
			{
				// Bubble height depends on kind and status: statuses 0 and 1 of kinds 1 and 2 at
				// -20, kind 1 status 2 at -35, kind 2 status 2 at -45, and everything else,
				// including all of kind 3, at -50.
				int kind = this.GetKind();
				int status = (sbyte)Record.Status;
				int offsetY;
				if (kind == 1)
				{
					offsetY = (status == 0 || status == 1) ? -20 : ((status == 2) ? -35 : -50);
				}
				else if (kind == 2)
				{
					offsetY = (status == 0 || status == 1) ? -20 : ((status == 2) ? -45 : -50);
				}
				else
				{
					offsetY = -50;
				}
				bubble.DrawAt(0, offsetY, true);
			}
			BaseCanvas.Graphics.translate(-X, -Y);
		}

		/// <summary>
		/// Restarts the 10000 ms display window and reuses any existing bubble, so a new message
		/// replaces the text instead of stacking.
		/// </summary>
		public void ShowMessage(string text)
		{
			messageTime = global::java.lang.System.currentTimeMillis();
			if (bubble == null)
			{
				bubble = new SpeechBubble();
			}
			bubble.SetText(text);
		}

		/// <summary>
		/// Returns null when the status already matches. A kind-1 animal at status 0 is not
		/// rebuilt: the first call starts its growth and swaps in two-frame egg layers, later calls
		/// do nothing, both return null, and the requested status is ignored because the hatch in
		/// OnTap sets status 1 itself. Every other case writes the status into the shared record,
		/// builds a new animal through Create and returns it at the old position.
		/// </summary>
		public static Animal Transform(Animal animal, byte status)
		{
			int newStatus = (sbyte)status;
			if (!((sbyte)animal.Record.Status == newStatus))
			{
				int oldX = animal.X;
				int oldY = animal.Y;
				if (animal.GetKind() == 1 && (sbyte)animal.Record.Status == 0)
				{
					if (!(animal.growing))
					{
						animal.growing = true;
						animal.growStage = 0;
						animal.growTime = global::java.lang.System.currentTimeMillis();
						Assets.x();
						Assets.y();
						global::java.util.Vector eggLayers = new global::java.util.Vector();
						GameMessageHub frame = new GameMessageHub(0, 0);
						GameMessageHub frame2 = new GameMessageHub(0, 0);
						frame.image = Assets.T;
						frame2.image = Assets.@as;
						eggLayers.addElement(new GameClient((byte)0, new GameMessageHub[] { frame, frame2 }, 1));
						frame = new GameMessageHub(0, 0);
						frame2 = new GameMessageHub(0, 0);
						frame.image = Assets.R;
						frame2.image = Assets.S;
						eggLayers.addElement(new GameClient((byte)1, new GameMessageHub[] { frame, frame2 }, 1));
						((GameClient)eggLayers.elementAt(1)).Active = false;
						animal.layers = eggLayers;
					}
					return null;
				}
				else
				{
					// The record is shared, so the old instance's status changes too.
					animal.Record.Status = (byte)newStatus;
					Animal replaced = Create(animal.Record);
					// Copying the old position into both X/Y and the target overrides the random
					// waypoint the constructor chose, so the replacement stays put.
					replaced.targetX = replaced.X = oldX;
					replaced.targetY = replaced.Y = oldY;
					return replaced;
				}
			}
			return null;
		}

		/// <summary>
		/// Sends animals toward one of two gathering spots with arrival action 2, then updates
		/// screen state. The argument is inverted first: 0 moves every kind-1 animal around Actor.y
		/// and shows FarmScene's hint overlay; any other value moves all other kinds around (224,
		/// 286) and calls MapScreen.SetLastActorImage(false).
		/// </summary>
		public static void RefreshPens(int mode)
		{
			global::java.util.Vector actors = FarmScene.ActorList;
			if (actors != null)
			{
				mode = ((mode == 0) ? 1 : 0);
				for (int index = actors.size(); --index >= 0;)
				{
					Animal animal = (Animal)actors.elementAt(index);
					if (mode != 0 && animal.GetKind() == 1)
					{
						// X lands Util.NextIndex(40) px from Actor.y.X on a side chosen by the
						// parity of Util.NextIndex(10), and Y lands 10 px plus Util.NextIndex(40)
						// below Actor.y.Y.
						animal.MoveTo(Actor.y.X + Util.NextIndex(40) * ((Util.NextIndex(10) % 2 != 0) ? -1 : 1), Actor.y.Y + Util.NextIndex(40) + 10, (byte)2);
					}
					else if (mode == 0 && animal.GetKind() != 1)
					{
						// Example: draws 30, 7 (odd) and 15 give (224 - 30, 286 - 15 - 10) = (194,
						// 261).
						animal.MoveTo(224 + Util.NextIndex(50) * ((Util.NextIndex(10) % 2 != 0) ? -1 : 1), 286 - Util.NextIndex(40) - 10, (byte)2);
					}
				}
				// CurrentScreen is cast to GameScreen unconditionally, and to MapScreen when its
				// title equals MapScreen.PublicMapName, in which case a pending timeout is started
				// from now.
				if (global::java.lang.String.instancehelper_equals(((GameScreen)BaseCanvas.CurrentScreen).Title, (object)MapScreen.PublicMapName))
				{
					((MapScreen)BaseCanvas.CurrentScreen).hasPendingTimeout = true;
					((MapScreen)BaseCanvas.CurrentScreen).pendingTimeoutStart = global::java.lang.System.currentTimeMillis();
				}
				if (mode != 0)
				{
					FarmScene.ShowHintOverlay();
				}
				else
				{
					MapScreen.SetLastActorImage(false);
				}
			}
		}

		/// <summary>
		/// Moves only the current player's animals of one kind (Record.Priority equal to the
		/// player's Id) around Actor.y, offset by Util.NextIndex(120) - 60 horizontally and
		/// Util.NextIndex(60) - 30 vertically. Arrival action 1 means no switch to state 2 on
		/// arrival.
		/// </summary>
		public static void ScatterKind(int kind)
		{
			global::java.util.Vector actors = FarmScene.ActorList;
			if (actors != null)
			{
				for (int index = actors.size(); --index >= 0;)
				{
					Animal animal;
					if ((animal = (Animal)actors.elementAt(index)).Record.Priority == GameState.CurrentPlayer.Id && animal.GetKind() == kind)
					{
						animal.MoveTo(Actor.y.X + Util.NextIndex(120) - 60, Actor.y.Y + Util.NextIndex(60) - 30, (byte)1);
					}
				}
			}
		}

		/// <summary>
		/// Opens an eight-line info dialog with the preview image from PickImage; a null animal or
		/// record does nothing. Lines combine GameMessageHub text ids with record fields.
		/// </summary>
		public static void ShowInfo(Animal animal)
		{
			if (animal != null && animal.Record != null)
			{
				string[] lines = new string[8];
				lines[0] = new global::java.lang.StringBuilder().append(GameMessageHub.GetText(16)).append(": ").append(animal.Record.Subtitle).toString();
				if ((sbyte)animal.Record.Kind >= 0)
				{
					lines[1] = new global::java.lang.StringBuilder().append(GameMessageHub.GetText(557)).append(": ").append((sbyte)animal.Record.Kind != 0 ? GameMessageHub.GetText(559) : GameMessageHub.GetText(558)).toString();
				}
				else
				{
					lines[1] = new global::java.lang.StringBuilder().append(GameMessageHub.GetText(557)).append(": ?").toString();
				}
				// Only bytes 3 and 0 of the time breakdown are shown, each with its own label
				// text; if neither is positive the text falls back to the literal 0h.
				byte[] time = Util.ToTimeBytes(animal.Record.ExpiresTicks);
				string remaining = "";
				if ((sbyte)time[3] > 0)
				{
					remaining = new global::java.lang.StringBuilder().append(remaining).append((int)(sbyte)time[3]).append(GameMessageHub.GetText(165)).toString();
				}
				if ((sbyte)time[0] > 0)
				{
					remaining = new global::java.lang.StringBuilder().append(remaining).append((int)(sbyte)time[0]).append(GameMessageHub.GetText(141)).toString();
				}
				else if (global::java.lang.String.instancehelper_length(remaining) == 0)
				{
					remaining = new global::java.lang.StringBuilder().append(remaining).append("0h").toString();
				}
				lines[2] = new global::java.lang.StringBuilder().append(GameMessageHub.GetText(91)).append(animal.Record.Page).append("/1000").toString();
				lines[3] = new global::java.lang.StringBuilder().append(GameMessageHub.GetText(560)).append(": ").append(animal.Record.PageSize).append("/1000").toString();
				if (animal.GetKind() == 1)
				{
					lines[4] = new global::java.lang.StringBuilder().append(GameMessageHub.GetText(0)).append(": ").append(Util.FormatGrouped((long)animal.Record.Index)).append(" ").append(GameMessageHub.GetText(84)).append("/g").toString();
				}
				else
				{
					lines[4] = new global::java.lang.StringBuilder().append(GameMessageHub.GetText(0)).append(": ").append(Util.FormatGrouped((long)animal.Record.Index)).append(" ").append(GameMessageHub.GetText(84)).append("/Kg").toString();
				}
				// Values of 10000 and above are shown in whole Kg by integer division, smaller
				// ones in g: 12500 shows 12Kg, 9999 shows 9999g.
				if (animal.Record.Offset >= 10000)
				{
					lines[5] = new global::java.lang.StringBuilder().append(GameMessageHub.GetText(561)).append(": ").append(Util.FormatGrouped((long)(animal.Record.Offset / 1000))).append("Kg").toString();
				}
				else
				{
					lines[5] = new global::java.lang.StringBuilder().append(GameMessageHub.GetText(561)).append(": ").append(Util.FormatGrouped((long)animal.Record.Offset)).append("g").toString();
				}
				if (animal.Record.Hint != null && global::java.lang.String.instancehelper_length(animal.Record.Hint) > 0)
				{
					lines[6] = animal.Record.Hint;
				}
				else
				{
					lines[6] = "?";
				}
				lines[7] = new global::java.lang.StringBuilder().append(GameMessageHub.GetText(562)).append(": ").append(remaining).toString();
				MenuHandler.Instance.OpenImageDialog(PickImage(animal.GetKind(), (byte)(sbyte)animal.Record.Status, (byte)(sbyte)animal.Record.Kind), GameMessageHub.GetText(63), lines, (MenuCommand)null, (MenuCommand)null, (MenuCommand)null, false);
			}
		}

		/// <summary>
		/// After the base outline, a non-empty Hint draws a 20 px high label box centred on X,
		/// spanning Y to Y + 20, and clears the speech bubble. Width is the text width plus twice
		/// Theme.IconPadding. The clip is narrowed to the box and restored afterwards so later
		/// drawing is unaffected.
		/// </summary>
		public sealed override void DrawOutline(bool highlighted)
		{
			base.DrawOutline(highlighted);
			if (Record.Hint != null && global::java.lang.String.instancehelper_length(Record.Hint) > 0)
			{
				bubble = null;
				int width = Assets.MetricsProvider.MeasureWidth(Record.Hint) + (Theme.IconPadding << 1);
				int labelY = Y + 10;
				int clipX = BaseCanvas.Graphics.getClipX();
				int clipY = BaseCanvas.Graphics.getClipY();
				int clipWidth = BaseCanvas.Graphics.getClipWidth();
				int clipHeight = BaseCanvas.Graphics.getClipHeight();
				BaseCanvas.Graphics.clipRect(X - (width >> 1), labelY - 10, width, 20);
				BorderPainter.DrawRepeatedStrip(X - (width >> 1) + 2, labelY - 10 + 2, width - 2, 20, BaseCanvas.Graphics);
				// A black outer border, then a white one 1 px inside it.
				BaseCanvas.Graphics.setColor(0);
				BorderPainter.DrawFrameBorder(X - (width >> 1), labelY - 10, width, 20, BaseCanvas.Graphics);
				BaseCanvas.Graphics.setColor(16777215);
				BorderPainter.DrawFrameBorder(X - (width >> 1) + 1, labelY - 9, width - 2, 18, BaseCanvas.Graphics);
				Assets.MetricsProvider.Draw(BaseCanvas.Graphics, Record.Hint, X, labelY - (Assets.MetricsProvider.GetHeight() >> 1), 17);
				BaseCanvas.Graphics.setClip(clipX, clipY, clipWidth, clipHeight);
			}
		}

		/// <summary>
		/// Sums Index times Offset per kind into three slots (kinds 1, 2, 3). Kind 1 uses Offset as
		/// is, kinds 2 and 3 use its whole thousands: Index 3 with Offset 2500 adds 7500 for kind 1
		/// but 6 for kind 2. Other kinds and a null list add nothing.
		/// </summary>
		public static int[] SumWeights()
		{
			int[] totals = new int[3];
			if (FarmScene.ActorList != null)
			{
				for (int index = FarmScene.ActorList.size(); --index >= 0;)
				{
					Animal animal;
					if ((animal = (Animal)FarmScene.ActorList.elementAt(index)).GetKind() == 1)
					{
						totals[0] = totals[0] + animal.Record.Index * animal.Record.Offset;
					}
					else if (animal.GetKind() == 2)
					{
						totals[1] = totals[1] + animal.Record.Index * (animal.Record.Offset / 1000);
					}
					else if (animal.GetKind() == 3)
					{
						totals[2] = totals[2] + animal.Record.Index * (animal.Record.Offset / 1000);
					}
				}
			}
			return totals;
		}

		/// <summary>
		/// Counts animals per kind in the same slot order; the first slot also adds the size of
		/// FarmScene.Actors.items when present.
		/// </summary>
		public static int[] CountByKind()
		{
			int[] counts = new int[3];
			if (FarmScene.ActorList != null)
			{
				for (int index = FarmScene.ActorList.size(); --index >= 0;)
				{
					Animal animal;
					if ((animal = (Animal)FarmScene.ActorList.elementAt(index)).GetKind() == 1)
					{
						counts[0] = counts[0] + 1;
					}
					else if (animal.GetKind() == 2)
					{
						counts[1] = counts[1] + 1;
					}
					else if (animal.GetKind() == 3)
					{
						counts[2] = counts[2] + 1;
					}
				}
			}
			if (FarmScene.Actors != null && FarmScene.Actors.items != null)
			{
				counts[0] = counts[0] + FarmScene.Actors.items.size();
			}
			return counts;
		}

		/// <summary>
		/// Calls kind- and status-specific Assets methods only when no animal in the list matches
		/// yet. At status 0 or 1 any animal of the kind matches; at status 2 one matches when its
		/// Record.Kind equals variant, whatever its own status. With no match at status 2, a second
		/// method also runs if an animal of the kind has the other variant (0 checks for 1,
		/// anything else checks for 0). Example: kind 2, status 2, variant 0 calls Assets.t(), then
		/// Assets.E() if a kind-2 animal with Kind 1 exists.
		/// </summary>
		public static void ApplyCare(int kind, byte status, byte variant)
		{
			int stage = (sbyte)status;
			int sex = (sbyte)variant;
			if (FarmScene.ActorList != null)
			{
				int matches = 0;
				for (int index = FarmScene.ActorList.size(); --index >= 0;)
				{
					Animal animal;
					if ((animal = (Animal)FarmScene.ActorList.elementAt(index)).GetKind() == kind)
					{
						if (stage != 2 || sex != (sbyte)animal.Record.Kind)
						{
							if (stage != 0 && stage != 1)
							{
								continue;
							}
						}
						matches++;
					}
				}
				if (matches == 0)
				{
					switch (kind)
					{
					case 1:
					{
						switch (stage)
						{
						case 0:
						{
							Assets.A();
							return;
						}

						case 1:
						{
							Assets.B();
							return;
						}

						case 2:
						{
							if (sex == 0)
							{
								Assets.D();
								if (HasVariant(1, (byte)1))
								{
									Assets.F();
								}
							}
							else
							{
								Assets.C();
								if (HasVariant(1, (byte)0))
								{
									Assets.F();
								}
							}
							return;
						}
						}
						return;
					}

					case 2:
					{
						switch (stage)
						{
						case 0:
						case 1:
						{
							Assets.u();
							return;
						}

						case 2:
						{
							if (sex == 0)
							{
								Assets.t();
								if (HasVariant(2, (byte)1))
								{
									Assets.E();
								}
							}
							else
							{
								Assets.s();
								if (HasVariant(2, (byte)0))
								{
									Assets.E();
								}
							}
							return;
						}
						}
						return;
					}

					case 3:
					{
						switch (stage)
						{
						case 0:
						case 1:
						{
							Assets.l();
							return;
						}

						case 2:
						{
							if (sex == 0)
							{
								Assets.n();
								if (HasVariant(3, (byte)1))
								{
									Assets.o();
								}
							}
							else
							{
								Assets.m();
								if (HasVariant(3, (byte)0))
								{
									Assets.o();
								}
							}
							return;
						}
						}
						return;
					}
					}
				}
			}
		}

		/// <summary>
		/// Exposes syncLock so other classes can lock the same monitor.
		/// </summary>
		public static object SyncRoot
		{
			[HideFromJava]
			get
			{
				return syncLock;
			}
		}

		/// <summary>
		/// Shared sheets loaded by LoadSheets; DrawImage cuts ActionSheet into 28 x 27 cells and
		/// FlagSheet into 18 x 18 cells.
		/// </summary>
		public static IImage ActionSheet;

		public static IImage AlertSheet;

		public static IImage FlagSheet;

		/// <summary>
		/// Indexed [pen][waypoint][0 = x, 1 = y].
		/// </summary>
		private static short[][][] waypoints;

		private static short[][] routes;

		/// <summary>
		/// GameClient layers sorted by ascending Slot by Create; replaced wholesale by Transform
		/// and the hatch step.
		/// </summary>
		private global::java.util.Vector layers;

		/// <summary>
		/// Current step target; (0, 0) means none.
		/// </summary>
		private int targetX;

		private int targetY;

		/// <summary>
		/// Millisecond time of the last step, route choice or state-2 entry; drives the 5000 ms
		/// wander delay and the 10000 ms state-2 timeout.
		/// </summary>
		private long lastMoveTime;

		/// <summary>
		/// 0, 1 or 2 as applied by SetState; state 1 is the only one that steps toward the target.
		/// </summary>
		private byte state;

		private bool idle;

		private long messageTime;

		private SpeechBubble bubble;

		/// <summary>
		/// Shared by all instances; each record-based construction takes one slot as its pen.
		/// </summary>
		private static SlotAllocator slotAllocator;

		private int pen;

		/// <summary>
		/// Current waypoint within the pen, 0 to 7; the route graph is walked from here.
		/// </summary>
		private int waypointIndex;

		/// <summary>
		/// Set by Transform for a kind-1 status-0 animal; growStage 0 waits for the egg switch, 1
		/// for the hatch.
		/// </summary>
		private bool growing;

		private byte growStage;

		private long growTime;

		private static IImage shadow;

		private static IImage largeShadow;

		/// <summary>
		/// Action for the pending MoveTo: 0 none, 2 enter state 2 on arrival, other values only
		/// clear.
		/// </summary>
		private byte arrival;

		/// <summary>
		/// MoveTo destination, kept apart from the step target, which resets to (0, 0) on arrival.
		/// </summary>
		private int destX;

		private int destY;

		/// <summary>
		/// Current effect icon: 0 none, 1 ActionSheet, 2 FlagSheet.
		/// </summary>
		private byte effect;

		private int effectX;

		private int effectY;

		private long effectTime;

		/// <summary>
		/// Shared by reference with any animal Create or Transform builds from it.
		/// </summary>
		public ImageItem Record;

		/// <summary>
		/// Monitor for HasVariant's scan and the hatch step; exposed through SyncRoot.
		/// </summary>
		internal static object syncLock;

		/// <summary>
		/// 0 while the last target lay to the right, 1 otherwise; passed to every layer on draw and
		/// used to mirror the flag icon.
		/// </summary>
		public int Facing;
	}
}
