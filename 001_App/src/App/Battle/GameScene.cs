/*
 * Animates a rod casting a curved line, waiting with it in the water, and reeling it back in, all
 * drawn relative to an origin point tied to an Actor. StartSequence moves the scene from idle
 * phase 0 into the cast (3), which settles into waiting (4). ShowMessage, or a 30-second timeout,
 * sets the outcome and starts the bobbing phase 5, which hands over to the reel-in phase 6 and
 * then back to 0. Update advances this state once per tick and Draw renders the rod, line, hook,
 * splashes and caught item from it. The static images are shared by every instance and must be
 * loaded through LoadImages before Draw runs.
 */
using game.platform;
using App.Client;
using App.Dispatch;
using App.Game.Sprites;
using App.Game.Views;
using App.Me.Messaging;
using App.Me.Screens;
using App.Widgets.Animation;
using vn.me.core;

namespace App.Battle
{
	public sealed class GameScene : java.lang.Object
	{
		private static IImage hookImage;

		private static IImage[][] rodImages;

		private static IImage[][] floatImages;

		public static IImage[] dotImages;

		/// <summary>
		/// Five splash slots, each an x,y pair; a slot is free while its entry in splashAges is 0.
		/// </summary>
		private short[][] splashPositions;

		private byte[] splashAges;

		/// <summary>
		/// For each of the three rod frames, the x,y offset of the rod image from the origin;
		/// rodWidths holds each frame's image width once LoadImages has run, and stays 0 before
		/// that.
		/// </summary>
		private static int[][] rodOffsets;

		private static int[] rodWidths;

		private static MenuOption reward;

		public static java.util.Vector pendingMessages;

		private ArcPath castControlPath;

		private ArcPath castEndPath;

		private ArcPath reelPath;

		private ArcPath linePath;

		private ArcPath catchPath;

		private int rodFrame;

		private int rodStep;

		private int tickCount;

		private int lineEndX;

		private int lineEndY;

		private int rodTipX;

		private int rodTipY;

		/// <summary>
		/// 0 idle, 3 casting, 4 waiting, 5 bobbing, 6 reeling; phaseTicks counts Update calls since
		/// the last SetPhase.
		/// </summary>
		private int phase;

		private int phaseTicks;

		private int progress;

		private int hookX;

		private int hookY;

		private int targetX;

		private int targetY;

		private int originX;

		private int originY;

		private int facing;

		private int mirror;

		private int tipX;

		private int tipY;

		private int catchX;

		private int catchY;

		private bool catchVisible;

		private bool catchFlying;

		/// <summary>
		/// Decides when resultText is shown: 0 as the reel starts, 1 when the caught item starts
		/// flying, 2 when the reel finishes; only outcome 1 launches the flying item.
		/// </summary>
		private int outcome;

		private int catchStartTick;

		private string resultText;

		private long castTime;

		public ShopItem pendingTarget;

		private Actor actor;

		public static void ClassInit()
		{
			LoadImages();
		}

		static GameScene()
		{
			rodOffsets = new int[][] { new int[] { -17, -45 }, new int[] { -16, -52 }, new int[] { -15, -58 } };
			rodWidths = new int[3];
			pendingMessages = new java.util.Vector();
		}

		public GameScene(int left, int top, Actor owner) : base()
		{
			splashPositions = (short[][])IKVM.Runtime.ByteCodeHelper.multianewarray(typeof(short[][]).TypeHandle, new int[] { 5, 2 });
			splashAges = new byte[5];
			linePath = new ArcPath();
			catchPath = new ArcPath();
			rodFrame = 0;
			rodStep = 1;
			phase = 0;
			phaseTicks = 0;
			facing = 1;
			outcome = 0;
			resultText = "";
			originX = left;
			originY = top;
			facing = -1;
			actor = owner;
			mirror = 1;
			rodFrame = 1;
			// The cast paths start at the tip of rod frame 1 and the reel path ends at the tip of
			// frame 2; the reel path's start is overwritten with the line end when phase 6 begins.
			UpdateRodTip();
			castControlPath = new ArcPath(tipX, tipY, tipX + -16, tipY - 30, tipX + -38, tipY + 5);
			castEndPath = new ArcPath(tipX, tipY, tipX + -26, tipY - 51, tipX + -60, tipY + 53);
			rodFrame = 2;
			UpdateRodTip();
			reelPath = new ArcPath(0, 0, tipX + -9, tipY + 41, tipX, tipY);
			phase = 0;
			Actor holder = owner;
			ShopItem found;
			// Removes the last ShopItem in the owner's list r whose Category is 5 and keeps it for
			// the end of the reel; pendingTarget is null if there is none.
			for (int index = holder.r.size() - 1; ; index--)
			{
				if (index < 0)
				{
					found = null;
					break;
				}
				ShopItem item = (ShopItem)holder.r.elementAt(index);
				if (item.Category != 5)
				{
					continue;
				}
				holder.r.removeElementAt(index);
				found = item;
				break;
			}
			pendingTarget = found;
		}

		/// <summary>
		/// reward is static, so the latest ShowMessage on any scene decides what is queued; the
		/// bobbing phase starts from whatever phase the scene is in.
		/// </summary>
		public void ShowMessage(byte kind, string text, int optionId, string optionName, int optionValue, string optionTitle, string optionDescription)
		{
			sbyte code = (sbyte)kind;
			resultText = text;
			outcome = ((code == 0) ? Util.NextIndex(2) : 2);
			if (code == 1)
			{
				reward = new MenuOption(optionId, optionName, optionValue, optionTitle, optionDescription);
			}
			else
			{
				reward = null;
			}
			SetPhase(5);
		}

		/// <summary>
		/// Ignored unless idle; the recorded time feeds the 30-second timeout checked in phase 4.
		/// </summary>
		public void StartSequence()
		{
			if (phase == 0)
			{
				castTime = java.lang.System.currentTimeMillis();
				catchVisible = true;
				catchFlying = false;
				outcome = 1;
				SetPhase(3);
			}
		}

		private void SetPhase(int value)
		{
			phase = value;
			phaseTicks = 0;
		}

		/// <summary>
		/// Fills the first free slot and drops the splash when all five are busy; a higher start
		/// age makes it appear sooner, because Draw shows a frame once age/3 reaches 1.
		/// </summary>
		private void AddSplash(short x, short y, byte age)
		{
			sbyte startAge = (sbyte)age;
			int splashX = x;
			int splashY = y;
			for (int index = 0; index < splashPositions.Length; index++)
			{
				if ((sbyte)splashAges[index] == 0)
				{
					splashAges[index] = (byte)startAge;
					splashPositions[index][0] = (short)splashX;
					splashPositions[index][1] = (short)splashY;
					break;
				}
			}
		}

		/// <summary>
		/// With facing -1 the x is mirrored: frame 0 with offset -17 and width w gives a tip at 17
		/// - w, the same x where Draw puts the mirrored image's left edge.
		/// </summary>
		private void UpdateRodTip()
		{
			tipX = (rodOffsets[rodFrame][0] + rodWidths[rodFrame]) * facing;
			tipY = rodOffsets[rodFrame][1];
		}

		public static void LoadImages()
		{
			ImageLoader.a("/profile.dat");
			hookImage = ImageLoader.a(61);
			rodImages = (IImage[][])IKVM.Runtime.ByteCodeHelper.multianewarray(typeof(IImage[][]).TypeHandle, new int[] { 3, 2 });
			rodWidths = new int[3];
			// Ids 64 to 66 are the three rod frames; index 1 of each holds the mirrored copy that
			// Draw selects through mirror.
			for (int id = 64; id <= 66; id++)
			{
				int index = id - 64;
				rodImages[index][0] = ImageLoader.a(id);
				rodImages[index][1] = Util.MirrorImage(rodImages[index][0]);
				rodWidths[index] = rodImages[index][0].getWidth();
			}
			floatImages = (IImage[][])IKVM.Runtime.ByteCodeHelper.multianewarray(typeof(IImage[][]).TypeHandle, new int[] { 2, 2 });
			floatImages[0][0] = ImageLoader.a(62);
			floatImages[1][0] = ImageLoader.a(63);
			floatImages[0][1] = Util.MirrorImage(floatImages[0][0]);
			floatImages[1][1] = Util.MirrorImage(floatImages[1][0]);
			dotImages = new IImage[8];
			for (int id = 92; id <= 99; id++)
			{
				dotImages[id - 92] = ImageLoader.a(id);
			}
		}

		public void Draw()
		{
			BaseCanvas.Graphics.translate(originX, originY);
			BaseCanvas.Graphics.drawImage(rodImages[rodFrame][mirror], ((facing != 1) ? (rodOffsets[rodFrame][0] * facing - rodWidths[rodFrame]) : rodOffsets[rodFrame][0]), rodOffsets[rodFrame][1], 0);
			// Splashes age one step per Draw call: frames 1 to 8 show at ages 3 to 26, and the
			// slot is freed once the age passes 30.
			for (int index = 0; index < splashPositions.Length; index++)
			{
				if ((sbyte)splashAges[index] > 0)
				{
					int frame = (sbyte)splashAges[index] / 3;
					if (frame > 0 && frame < 9)
					{
						BaseCanvas.Graphics.drawImage(dotImages[frame - 1], splashPositions[index][0], splashPositions[index][1], 3);
					}
					splashAges[index] = (byte)((sbyte)splashAges[index] + 1);
					if ((sbyte)splashAges[index] > 30)
					{
						splashAges[index] = 0;
					}
				}
			}
			BaseCanvas.Graphics.setColor(16777215);
			if (phase >= 3 && phase < 6)
			{
				ArcPath line = linePath;
				int lastX = line.StartX;
				int lastY = line.StartY;
				// Samples a quadratic Bezier at t = step/10, scaled by 100; at step 5 the point is
				// (25*start + 50*control + 25*end)/100, the curve's midpoint.
				for (int step = 0; step < 11; step++)
				{
					int rest = 10 - step;
					int pointX = (rest * rest * line.StartX + rest * 20 * step * line.ControlX / 10 + step * step * line.EndX) / 100;
					int pointY = (rest * rest * line.StartY + rest * 20 * step * line.ControlY / 10 + step * step * line.EndY) / 100;
					BaseCanvas.Graphics.drawLine(lastX, lastY, pointX, pointY);
					lastX = pointX;
					lastY = pointY;
				}
				BaseCanvas.Graphics.drawImage(hookImage, hookX, hookY, 3);
			}
			// While reeling, the line runs straight from the reel point to the tip saved at the
			// last reel step, and the caught item switches between its two frames every two ticks.
			if (phase == 6)
			{
				BaseCanvas.Graphics.drawLine(lineEndX, lineEndY, rodTipX, rodTipY);
				BaseCanvas.Graphics.drawImage(hookImage, hookX, hookY, 3);
				if (outcome != 0 && catchVisible)
				{
					int frame = (tickCount >> 1) % 2;
					BaseCanvas.Graphics.drawImage(floatImages[frame][mirror], ((facing != 1) ? (catchX - 12) : (catchX - 2)), catchY - 2, 0);
				}
			}
			UpdateRodTip();
			BaseCanvas.Graphics.translate(-originX, -originY);
		}

		/// <summary>
		/// Acts only while idle: it shows a notice, then sends message 108 carrying two fixed bytes
		/// through GameClient.Outbox.
		/// </summary>
		public void SubmitResult()
		{
			if (phase == 0)
			{
				AlertBox.ShowNotice();
				MessageWriter message = new MessageWriter(108);
				try
				{
					message.c().writeByte(10);
					message.c().writeByte(7);
				}
				catch (System.Exception ex)
				{
					if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
					{
						throw;
					}
				}
				GameClient.Outbox.a(message);
				message.d();
			}
		}

		public void Update()
		{
			// tickCount never resets and drives the catch flight and the float animation.
			tickCount++;
			phaseTicks++;
			if (phase == 0)
			{
				rodFrame = 2;
				return;
			}
			int[] point;
			switch (phase)
			{
			case 2:
				SetPhase(3);
				break;
			// Over 20 ticks progress runs from 2 to 40 along both cast paths, which move the
			// line's control and end points, while the rod steps from frame 2 down to 0 every 5
			// ticks.
			case 3:
				if (phase == 3)
				{
					progress = phaseTicks << 1;
					point = castControlPath.GetPoint(progress);
					linePath.ControlX = point[0];
					linePath.ControlY = point[1];
					point = castEndPath.GetPoint(progress);
					linePath.EndX = point[0];
					linePath.EndY = point[1];
					if (phaseTicks % 5 == 0)
					{
						rodFrame--;
						if (rodFrame < 0)
						{
							rodFrame = 0;
						}
					}
					UpdateRodTip();
					linePath.StartX = tipX;
					linePath.StartY = tipY;
					if (phaseTicks == 20)
					{
						SetPhase(4);
					}
				}
				break;
			case 4:
				// The line sags for 20 ticks, and its end drifts against facing after tick 10; the
				// splash at tick 20 marks the landing.
				if (phaseTicks < 20)
				{
					linePath.ControlX -= facing;
					linePath.ControlY += 2;
					if (phaseTicks > 10)
					{
						if (phaseTicks % 2 == 0)
						{
							linePath.ControlX -= facing;
							linePath.EndX -= facing;
						}
					}
				}
				else if (phaseTicks == 20)
				{
					AddSplash((short)linePath.EndX, (short)linePath.EndY, 1);
				}
				// Setting castTime to long.MaxValue makes the difference negative, so the timeout
				// cannot fire a second time.
				if (java.lang.System.currentTimeMillis() - castTime > 30000L)
				{
					castTime = long.MaxValue;
					outcome = 0;
					resultText = "";
					SetPhase(5);
				}
				break;
			case 5:
				// Every 3 ticks the rod frame moves by rodStep, bouncing between 0 and 2, while
				// the line end creeps against facing.
				if (phaseTicks % 3 == 0)
				{
					rodFrame += rodStep;
					if (rodFrame > 2)
					{
						rodFrame = 2;
						rodStep = -1;
						linePath.EndX -= facing;
					}
					if (rodFrame < 0)
					{
						rodFrame = 0;
						rodStep = 1;
					}
					if (phaseTicks % 2 == 0)
					{
						linePath.EndX -= facing;
					}
				}
				UpdateRodTip();
				linePath.StartX = tipX;
				linePath.StartY = tipY;
				// The control point closes half its gap to the target each tick: starting at 0
				// with a target of 20, it goes 10, 15, 17.
				if (rodFrame == 2)
				{
					targetX = linePath.StartX + linePath.EndX >> 1;
					targetY = linePath.StartY + linePath.EndY >> 1;
				}
				if (rodFrame == 0)
				{
					targetX = (linePath.StartX + linePath.EndX >> 1) - 10 * facing;
					targetY = (linePath.StartY + linePath.EndY >> 1) + 14;
				}
				linePath.ControlX += targetX - linePath.ControlX >> 1;
				linePath.ControlY += targetY - linePath.ControlY >> 1;
				// The reel starts once the rod is back at frame 2 after more than 40 ticks,
				// beginning from the current line end.
				if (rodFrame == 2 && phaseTicks > 40)
				{
					UpdateRodTip();
					linePath.StartX = tipX;
					linePath.StartY = tipY;
					reelPath.StartX = linePath.EndX;
					reelPath.StartY = linePath.EndY;
					if (outcome == 0)
					{
						actor.a(0, resultText);
					}
					SetPhase(6);
				}
				break;
			case 6:
				// Over ticks 1 to 13, the line end follows reelPath at progress 3 to 39, with the
				// caught item 2 px ahead in facing and 5 px below.
				if (phaseTicks <= 13)
				{
					point = reelPath.GetPoint(phaseTicks * 3);
					lineEndX = point[0];
					lineEndY = point[1];
					UpdateRodTip();
					rodTipX = tipX;
					rodTipY = tipY;
					catchX = lineEndX + 2 * facing;
					catchY = lineEndY + 5;
				}
				// The item is launched on an arc that ends 40 px ahead and at the cast end path's
				// y.
				if (phaseTicks > 4 && outcome == 1 && !catchFlying)
				{
					catchPath.StartX = catchX;
					catchPath.StartY = catchY;
					catchPath.ControlX = catchX + 20 * facing;
					catchPath.ControlY = catchY - 20;
					catchPath.EndX = catchX + 40 * facing;
					catchPath.EndY = castEndPath.EndY;
					actor.a(0, resultText);
					catchFlying = true;
					catchStartTick = tickCount;
				}
				// At tick 26 the scene returns to idle; pendingTarget is handed to the actor only
				// when lb is false.
				if (phaseTicks >= 26)
				{
					if (reward != null && actor.lb)
					{
						pendingMessages.addElement(reward);
					}
					SetPhase(0);
					if (outcome == 2)
					{
						actor.a(0, resultText);
					}
					if (actor.lb)
					{
						GameMenu.ShowCastMenu();
					}
					else
					{
						if (pendingTarget != null)
						{
							actor.a(pendingTarget);
						}
						actor.a(false);
						actor.C = null;
					}
				}
				break;
			}
			// While waiting or bobbing, a splash appears at the line end every 10 phase ticks.
			if (phase >= 4 && phase < 6)
			{
				if (phaseTicks % 10 == 0)
				{
					AddSplash((short)linePath.EndX, (short)linePath.EndY, 1);
				}
			}
			if (catchVisible && catchFlying)
			{
				// The flight lasts 20 ticks (progress doubles the elapsed ticks up to 40); on
				// landing, two splashes with ages 1 and 6 overlap, staggered.
				progress = tickCount - catchStartTick << 1;
				if (progress < 40)
				{
					point = catchPath.GetPoint(progress);
					catchX = point[0];
					catchY = point[1];
				}
				else
				{
					AddSplash((short)catchPath.EndX, (short)catchPath.EndY, 1);
					AddSplash((short)catchPath.EndX, (short)catchPath.EndY, 6);
					catchVisible = false;
				}
			}
			// The hook follows the line end except while reeling, when it follows the reel point.
			if (phase != 6)
			{
				hookX = linePath.EndX;
				hookY = linePath.EndY;
				return;
			}
			hookX = lineEndX;
			hookY = lineEndY;
		}
	}
}
