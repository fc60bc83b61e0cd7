/*
 * Drives the client side of a farm battle through static state. Initialize loads the battle images
 * once, SetAttacker and SetDefender resolve actors by id, and BeginAttack and StartEffect stamp
 * start times. Draw, called each frame, plays the animations from those times. Menu commands are
 * built with the shared instance as callback, so a chosen command returns through Receive to
 * HandleMenuAction, which opens dialogs or queues a message of type 108 on GameClient.Outbox.
 * Initialize must run before Draw, BeginAttack or the floating-text calls; Reset discards
 * everything so the next Initialize reloads it.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using game.platform;
using App.Client;
using App.Callbacks;
using App.Dialogs;
using App.Dispatch;
using App.Effects;
using App.Game.Farm.Messages;
using App.Game.Sprites;
using App.Me.Messaging;
using App.Me.Screens;
using App.Widgets.Animation;
using vn.me.Callbacks;
using vn.me.Ui;
using vn.me.core;

namespace App.Battle
{
	[SourceFile(null)]
	public sealed class BattleController : java.lang.Object, IDataCallback
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ClearPending()
		{
		}

		/// <summary>
		/// Runs once, guarded by initialized; Reset clears that flag so the next call reloads all
		/// resources. It also replaces the shared instance, creates the three floating-text slots,
		/// the camera focus tile and the particle system.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Initialize()
		{
			if (!BattleController.initialized)
			{
				BattleController.instance = new BattleController();
				ImageLoader.a("/battle.dat");
				BattleController.BattleBackground = ImageLoader.a(13);
				BattleController.effectImage = ImageLoader.a(0);
				BattleController.hitFrames = new IImage[2];
				BattleController.unitImages = new IImage[][] { new IImage[2], new IImage[2] };
				BattleController.particleImages = new IImage[2];
				BattleController.trailFrames = new IImage[][] { new IImage[2], new IImage[2] };
				BattleController.hitFrames[0] = ImageLoader.a(11);
				BattleController.hitFrames[1] = ImageLoader.a(12);
				BattleController.unitImages[0][0] = ImageLoader.a(6);
				BattleController.unitImages[1][0] = ImageLoader.a(8);
				BattleController.particleImages[0] = ImageLoader.a(5);
				BattleController.particleImages[1] = ImageLoader.a(7);
				BattleController.trailFrames[0][0] = ImageLoader.a(9);
				BattleController.trailFrames[1][0] = ImageLoader.a(10);
				// Column 1 of each image pair is the mirrored copy of column 0. Draw picks column
				// 0 when chargeDirection is positive and column 1 otherwise.
				BattleController.unitImages[0][1] = Util.MirrorImage(BattleController.unitImages[0][0]);
				BattleController.unitImages[1][1] = Util.MirrorImage(BattleController.unitImages[1][0]);
				BattleController.trailFrames[0][1] = Util.MirrorImage(BattleController.trailFrames[0][0]);
				BattleController.trailFrames[1][1] = Util.MirrorImage(BattleController.trailFrames[1][0]);
				BattleController.floatingTexts = new Tooltip[3];
				BattleController.cameraFocus = new IsoTile(0);
				BattleController.particles = new ParticleSystem();
				BattleController.initialized = true;
			}
		}

		/// <summary>
		/// TargetId later decides which extra options the code 5 menu shows. IsLocalTurn chooses
		/// between the code 2 and code 3 command in BuildMainMenu.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetActiveActor(int actorId)
		{
			BattleController.TargetId = actorId;
			BattleController.IsLocalTurn = (GameState.CurrentPlayer.Id == actorId);
		}

		/// <summary>
		/// Starts the attack animation that Draw plays for 2500 ms from attackStartTime. The charge
		/// starts on the far side of X 160 from the defender and ends at the defender's X. A
		/// defender at X 100 gives start 230 and direction −1; one at X 200 gives start 90 and
		/// direction +1. With no defender, the charge values and attackPlaying are left as they
		/// were.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void BeginAttack(int sfxId, int count)
		{
			BattleController.attackKind = sfxId;
			BattleController.attackCount = count;
			BattleController.attackStartTime = java.lang.System.currentTimeMillis();
			if (BattleController.defender != null)
			{
				BattleController.defenderHomeX = BattleController.defender.X;
				BattleController.chargeEndX = BattleController.defender.X;
				BattleController.chargeStartX = ((BattleController.chargeEndX < 160) ? 230 : 90);
				BattleController.chargeDirection = ((BattleController.chargeStartX < 160) ? 1 : -1);
				BattleController.attackPlaying = true;
			}
			// Resetting BurstCount and the first 24 particle ages lets Draw emit fresh bursts for
			// this attack. This loop assumes Ages holds at least 24 entries.
			ParticleSystem system;
			(system = BattleController.particles).BurstCount = 0;
			int i = 0;
			while (i < 24)
			{
				system.Ages[i] = 0;
				i++;
			}
			// The camera starts on the attacker, so SetAttacker must already have resolved an
			// actor.
			BattleController.cameraFocus.X = BattleController.attacker.X;
			BattleController.cameraFocus.Y = BattleController.attacker.Y;
		}

		/// <summary>
		/// An id that FarmScene cannot resolve leaves attacker null, and the two values are then
		/// dropped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetAttacker(int actorId, int firstValue, int secondValue)
		{
			BattleController.attacker = FarmScene.FindFarmEntityById(actorId);
			if (BattleController.attacker != null)
			{
				BattleController.attacker.b(firstValue);
				BattleController.attacker.c(secondValue);
			}
		}

		/// <summary>
		/// A non-zero damage queues a popup text; for example, damage 25 gives "-25 hp". Zero
		/// damage shows no popup, but the two values are still applied to the defender.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetDefender(int actorId, int firstValue, int secondValue, int damage)
		{
			BattleController.defender = FarmScene.FindFarmEntityById(actorId);
			if (BattleController.defender != null)
			{
				if (damage != 0)
				{
					string text = new java.lang.StringBuilder("-").append(damage).append(" hp").toString();
					Tooltip popup = new Tooltip(BattleController.defender, text, Actor.kv[0], null);
					popup.Stop();
					GameScreen.Animations.addElement(popup);
				}
				BattleController.defender.b(firstValue);
				BattleController.defender.c(secondValue);
			}
		}

		/// <summary>
		/// Fills the first empty one of the three slots. When all slots are full, slot 0 is
		/// overwritten. Before Initialize or after Reset the array is null and the call does
		/// nothing.
		/// </summary>
		public static void AddFloatingText(Tooltip ppe)
		{
			if (BattleController.floatingTexts != null)
			{
				for (int i = 0; i < BattleController.floatingTexts.Length; i++)
				{
					if (BattleController.floatingTexts[i] == null)
					{
						BattleController.floatingTexts[i] = ppe;
						return;
					}
				}
				BattleController.floatingTexts[0] = ppe;
			}
		}

		/// <summary>
		/// Closes the game menu whenever the given id is not the current player's.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void StartTurn(int tgtId)
		{
			BattleController.TurnStartTime = java.lang.System.currentTimeMillis();
			BattleController.IsPlayerTurn = (GameState.CurrentPlayer.Id == tgtId);
			BattleController.RefreshSelectCommand();
			if (!BattleController.IsPlayerTurn)
			{
				GameMenu.SetMenuOpen(false);
			}
		}

		/// <summary>
		/// Does nothing until Actor.y exists. The left soft key becomes the code 5 command.
		/// ActiveMenu becomes code 2 for the local actor; otherwise it becomes code 3, whose label
		/// follows Actor.y.E, the flag that HandleMenuAction case 3 toggles.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void BuildMainMenu()
		{
			if (Actor.y != null)
			{
				MenuCommand.StaticInit();
				GameMenu.DefaultLeftCommand = new MenuCommand(5, "Menu", BattleController.instance);
				((GameScreen)BaseCanvas.CurrentScreen).LeftCommand = GameMenu.DefaultLeftCommand;
				BattleController.ActiveMenu = null;
				if (BattleController.IsLocalTurn)
				{
					MenuCommand.StaticInit();
					BattleController.ActiveMenu = new MenuCommand(2, "Bắt đầu", BattleController.instance);
				}
				else
				{
					MenuCommand.StaticInit();
					BattleController.ActiveMenu = new MenuCommand(3, (!Actor.y.E) ? "Sẵn sàng" : "Thôi", BattleController.instance);
				}
			}
		}

		/// <summary>
		/// Builds an arc from 30 px above the target to a point shifted 30·kz px sideways and 10 px
		/// below, for Draw to play over 800 ms. For a target at (100,200) with kz 1: start
		/// (100,170), end (70,210), control (85,170). Because the control point's Y equals the
		/// start's Y, the curve leaves the start horizontally. An unknown id leaves the previous
		/// effect untouched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void StartEffect(int tgtId)
		{
			Actor target = FarmScene.FindFarmEntityById(tgtId);
			if (target != null)
			{
				BattleController.effectStartTime = java.lang.System.currentTimeMillis();
				BattleController.effectPath = new ArcPath(target.X, target.Y - 30, 0, 0, target.X - 30 * target.kz, target.Y + 10);
				// The + binds tighter than >>, so this is (StartX + EndX) / 2, floored.
				BattleController.effectPath.ControlX = BattleController.effectPath.StartX + BattleController.effectPath.EndX >> 1;
				ArcPath path = BattleController.effectPath;
				path.ControlY = path.StartY;
				BattleController.effectPlaying = true;
			}
		}

		/// <summary>
		/// IsSelectingUnit is set before RefreshSelectCommand, so that call always installs the
		/// code 4 select command. MapScreen then follows the shared cameraFocus tile, which is
		/// moved onto Actor.y.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EndTurn()
		{
			BattleController.TurnStartTime = java.lang.System.currentTimeMillis();
			BattleController.IsSelectingUnit = true;
			BattleController.IsPlayerTurn = (BattleController.ActorId == GameState.CurrentPlayer.Id);
			BattleController.effectPlaying = false;
			BattleController.RefreshSelectCommand();
			MapScreen.focusedActor = BattleController.cameraFocus;
			BattleController.cameraFocus.X = Actor.y.X;
			BattleController.cameraFocus.Y = Actor.y.Y;
		}

		/// <summary>
		/// Loads each icon on first use and caches it until Reset. The array always holds firstIcon
		/// and then secondIcon.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IImage[] GetIcons()
		{
			if (BattleController.secondIcon == null)
			{
				BattleController.secondIcon = ImageLoader.a("/battle.dat", 1);
			}
			if (BattleController.firstIcon == null)
			{
				BattleController.firstIcon = ImageLoader.a("/battle.dat", 4);
			}
			return new IImage[]
			{
				BattleController.firstIcon,
				BattleController.secondIcon
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BattleController()
		{
		}

		/// <summary>
		/// Acts only while a unit is being selected. It clears the left soft key and makes
		/// ActiveMenu the code 4 command, which opens the action menu.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void RefreshSelectCommand()
		{
			if (BattleController.IsSelectingUnit)
			{
				BattleController.ActiveMenu = null;
				GameMenu.DefaultLeftCommand = null;
				((GameScreen)BaseCanvas.CurrentScreen).LeftCommand = null;
				MenuCommand.StaticInit();
				BattleController.ActiveMenu = new MenuCommand(4, "Chọn", BattleController.instance);
			}
		}

		/// <summary>
		/// Drops the loaded images, actors, path, particles and slots, and clears the flags.
		/// Because initialized becomes false, Initialize will load everything again.
		/// </summary>
		public static void Reset()
		{
			BattleController.instance = null;
			BattleController.attacker = null;
			BattleController.defender = null;
			BattleController.effectImage = null;
			BattleController.hitFrames = null;
			BattleController.unitImages = null;
			BattleController.particleImages = null;
			BattleController.trailFrames = null;
			BattleController.BattleBackground = null;
			BattleController.effectPath = null;
			BattleController.firstIcon = null;
			BattleController.secondIcon = null;
			BattleController.particles = null;
			BattleController.cameraFocus = null;
			BattleController.floatingTexts = null;
			BattleController.EffectsEnabled = false;
			BattleController.IsSelectingUnit = false;
			BattleController.IsLocalTurn = false;
			BattleController.IsPlayerTurn = false;
			BattleController.initialized = false;
		}

		/// <summary>
		/// Acts only when EffectsEnabled is true and the slots exist; it starts each stored
		/// tooltip.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void UpdateFloatingTexts()
		{
			if (BattleController.EffectsEnabled && BattleController.floatingTexts != null)
			{
				for (int i = 0; i < BattleController.floatingTexts.Length; i++)
				{
					if (BattleController.floatingTexts[i] != null)
					{
						BattleController.floatingTexts[i].Start();
					}
				}
			}
		}

		/// <summary>
		/// Ticks each stored tooltip with 0. A slot is freed when Stopped reads false after the
		/// tick, which makes room for AddFloatingText.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void TickFloatingTexts()
		{
			if (BattleController.EffectsEnabled && BattleController.floatingTexts != null)
			{
				for (int i = 0; i < BattleController.floatingTexts.Length; i++)
				{
					if (BattleController.floatingTexts[i] != null)
					{
						BattleController.floatingTexts[i].Tick(0L);
						if (!BattleController.floatingTexts[i].Stopped)
						{
							BattleController.floatingTexts[i] = null;
						}
					}
				}
			}
		}

		/// <summary>
		/// Called each frame. Everything is drawn in world space by translating by the camera
		/// offset, and the last line undoes that translation, so every inner translate must net to
		/// zero.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Draw()
		{
			long now = java.lang.System.currentTimeMillis();
			int elapsed = (int)(now - BattleController.attackStartTime);
			BaseCanvas.Graphics.translate(FarmScene.CameraX, FarmScene.CameraY);
			if (BattleController.attackPlaying)
			{
				if (elapsed < 2500)
				{
					if (BattleController.attackKind == 10)
					{
						// Linear interpolation over 700 ms that keeps going past chargeEndX. With
						// start 230 and end 100: 350 ms gives 165, 700 ms gives 100, and 1400 ms
						// gives −30. After 700 ms the units are no longer drawn, but x still
						// drives the particles and the camera.
						int x = BattleController.chargeStartX + (BattleController.chargeEndX - BattleController.chargeStartX) * elapsed / 700;
						if (elapsed < 700)
						{
							// A count of 3 or more draws three copies 24 px apart. A count of 2
							// draws two copies 12 px above and below. Any other count draws one.
							// The translates in each branch sum to zero.
							if (BattleController.attackCount >= 3)
							{
								BaseCanvas.Graphics.translate(0, -24);
								// The trail frame alternates every 3 frames and is drawn 56 px
								// behind the unit, opposite to its direction of travel.
								BaseCanvas.Graphics.drawImage(BattleController.trailFrames[BaseCanvas.FrameCount / 3 % 2][(BattleController.chargeDirection <= 0) ? 1 : 0], x - 56 * BattleController.chargeDirection, 145, 3);
								BaseCanvas.Graphics.drawImage(BattleController.unitImages[1][(BattleController.chargeDirection <= 0) ? 1 : 0], x, 145, 3);
								BaseCanvas.Graphics.translate(0, 24);
								BaseCanvas.Graphics.drawImage(BattleController.trailFrames[BaseCanvas.FrameCount / 3 % 2][(BattleController.chargeDirection <= 0) ? 1 : 0], x - 56 * BattleController.chargeDirection, 145, 3);
								BaseCanvas.Graphics.drawImage(BattleController.unitImages[1][(BattleController.chargeDirection <= 0) ? 1 : 0], x, 145, 3);
								BaseCanvas.Graphics.translate(0, 24);
								BaseCanvas.Graphics.drawImage(BattleController.trailFrames[BaseCanvas.FrameCount / 3 % 2][(BattleController.chargeDirection <= 0) ? 1 : 0], x - 56 * BattleController.chargeDirection, 145, 3);
								BaseCanvas.Graphics.drawImage(BattleController.unitImages[1][(BattleController.chargeDirection <= 0) ? 1 : 0], x, 145, 3);
								BaseCanvas.Graphics.translate(0, -24);
							}
							else if (BattleController.attackCount == 2)
							{
								BaseCanvas.Graphics.translate(0, -12);
								BaseCanvas.Graphics.drawImage(BattleController.trailFrames[BaseCanvas.FrameCount / 3 % 2][(BattleController.chargeDirection <= 0) ? 1 : 0], x - 56 * BattleController.chargeDirection, 145, 3);
								BaseCanvas.Graphics.drawImage(BattleController.unitImages[1][(BattleController.chargeDirection <= 0) ? 1 : 0], x, 145, 3);
								BaseCanvas.Graphics.translate(0, 24);
								BaseCanvas.Graphics.drawImage(BattleController.trailFrames[BaseCanvas.FrameCount / 3 % 2][(BattleController.chargeDirection <= 0) ? 1 : 0], x - 56 * BattleController.chargeDirection, 145, 3);
								BaseCanvas.Graphics.drawImage(BattleController.unitImages[1][(BattleController.chargeDirection <= 0) ? 1 : 0], x, 145, 3);
								BaseCanvas.Graphics.translate(0, -12);
							}
							else
							{
								BaseCanvas.Graphics.drawImage(BattleController.trailFrames[BaseCanvas.FrameCount / 3 % 2][(BattleController.chargeDirection <= 0) ? 1 : 0], x - 56 * BattleController.chargeDirection, 145, 3);
								BaseCanvas.Graphics.drawImage(BattleController.unitImages[1][(BattleController.chargeDirection <= 0) ? 1 : 0], x, 145, 3);
							}
						}
						// From 400 ms on, a burst is emitted 30 px ahead of x on every third frame
						// while BurstCount is below 2. The particles are rendered each frame with
						// the kind-specific sprite.
						if (elapsed > 400)
						{
							if (BaseCanvas.FrameCount % 3 == 0 && BattleController.particles.BurstCount < 2)
							{
								BattleController.particles.Emit(x + BattleController.chargeDirection * 30, 145);
							}
							BattleController.particles.Sprite = BattleController.particleImages[1];
							BattleController.particles.Render();
						}
						BattleController.cameraFocus.X = x;
					}
					else if (BattleController.attackKind == 11)
					{
						int x = BattleController.chargeStartX + (BattleController.chargeEndX - BattleController.chargeStartX) * elapsed / 700;
						if (elapsed < 700)
						{
							// Unlike kind 10, only a count of exactly 3 gives three copies; counts
							// above 3 fall to the single-copy branch.
							if (BattleController.attackCount == 3)
							{
								BaseCanvas.Graphics.translate(0, -24);
								BaseCanvas.Graphics.drawImage(BattleController.unitImages[0][(BattleController.chargeDirection <= 0) ? 1 : 0], x, 150, 3);
								BaseCanvas.Graphics.translate(0, 24);
								BaseCanvas.Graphics.drawImage(BattleController.unitImages[0][(BattleController.chargeDirection <= 0) ? 1 : 0], x, 150, 3);
								BaseCanvas.Graphics.translate(0, 24);
								BaseCanvas.Graphics.drawImage(BattleController.unitImages[0][(BattleController.chargeDirection <= 0) ? 1 : 0], x, 150, 3);
								BaseCanvas.Graphics.translate(0, -24);
							}
							else if (BattleController.attackCount == 2)
							{
								BaseCanvas.Graphics.translate(0, -12);
								BaseCanvas.Graphics.drawImage(BattleController.unitImages[0][(BattleController.chargeDirection <= 0) ? 1 : 0], x, 150, 3);
								BaseCanvas.Graphics.translate(0, 24);
								BaseCanvas.Graphics.drawImage(BattleController.unitImages[0][(BattleController.chargeDirection <= 0) ? 1 : 0], x, 150, 3);
								BaseCanvas.Graphics.translate(0, -12);
							}
							else
							{
								BaseCanvas.Graphics.drawImage(BattleController.unitImages[0][(BattleController.chargeDirection <= 0) ? 1 : 0], x, 150, 3);
							}
						}
						if (elapsed > 400)
						{
							if (BaseCanvas.FrameCount % 3 == 0 && BattleController.particles.BurstCount < 2)
							{
								BattleController.particles.Emit(x + BattleController.chargeDirection * 30, 150);
							}
							BattleController.particles.Sprite = BattleController.particleImages[0];
							BattleController.particles.Render();
						}
						BattleController.cameraFocus.X = x;
					}
					else if (elapsed < 800)
					{
						BaseCanvas.Graphics.drawImage(BattleController.hitFrames[(BaseCanvas.FrameCount >> 2) % 2], BattleController.defender.X, BattleController.defender.Y - 20, 3);
						BattleController.defender.X = BattleController.defenderHomeX + Util.NextIndex(3) - 1;
						BattleController.cameraFocus.X = BattleController.defender.X;
					}
				}
				else
				{
					// After 2500 ms the animation stops. The defender returns to its home X,
					// undoing the jitter, and the camera returns to Actor.y.
					BattleController.attackPlaying = false;
					if (BattleController.defender != null)
					{
						BattleController.defender.X = BattleController.defenderHomeX;
					}
					BattleController.cameraFocus.X = Actor.y.X;
				}
			}
			if (BattleController.effectPlaying)
			{
				// elapsed is reused for the effect, measured from effectStartTime. Dividing by 10
				// maps 0 to 799 ms onto arc steps 0 to 79. After 800 ms the image stays at the end
				// point until EndTurn clears effectPlaying.
				if ((elapsed = (int)(now - BattleController.effectStartTime)) < 800)
				{
					BaseCanvas.Graphics.setColor(16711680);
					int[] point = BattleController.effectPath.GetScaledPoint(elapsed / 10);
					BaseCanvas.Graphics.drawImage(BattleController.effectImage, point[0], point[1], 3);
				}
				else
				{
					BaseCanvas.Graphics.drawImage(BattleController.effectImage, BattleController.effectPath.EndX, BattleController.effectPath.EndY, 3);
				}
			}
			BaseCanvas.Graphics.translate(-FarmScene.CameraX, -FarmScene.CameraY);
		}

		/// <summary>
		/// Every MenuCommand built with the shared instance as callback arrives here.
		/// </summary>
		void IDataCallback.Receive(object data)
		{
			this.HandleMenuAction(data);
		}

		/// <summary>
		/// data is an object array whose first element is the chosen MenuCommand, and its Code
		/// selects the branch. Each send writes header bytes 19 and a subcode, then its ints,
		/// queues the writer on GameClient.Outbox and calls d on it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void HandleMenuAction(object data)
		{
			switch (((MenuCommand)((object[])data)[0]).Code)
			{
			case 0:
			{
				MenuCommand.StaticInit();
				// The dialog's OK button carries code 1, so confirming it re-enters this method at
				// case 1.
				AlertBox.OpenDialog("Số tiền cược:", new MenuCommand(1, MenuCommand.OkInstance.Label, BattleController.instance), MenuCommand.CancelInstance, 1).showing = true;
				break;
			}
			case 1:
			{
				// The amount is read from the first option of the active popup. Non-numeric text,
				// a negative value, or a value above CurrentPlayer.Position is rejected with a
				// message. For example, entering 500 with Position 300 is refused; only valid
				// amounts are sent, with subcode 2.
				int amount;
				try
				{
					amount = java.lang.Integer.parseInt(((SelectionPanel)GameScreen.ActivePopup).GetOptionText(0));
				}
				catch (java.lang.NumberFormatException)
				{
					AlertBox.ShowCommandDefault("Số tiền cược không hợp lệ");
					break;
				}
				if (amount < 0)
				{
					AlertBox.ShowCommandDefault("Số tiền cược không được âm");
				}
				else if (amount > GameState.CurrentPlayer.Position)
				{
					AlertBox.ShowCommandDefault("Bạn không đủ tiền để cược");
				}
				else
				{
					int id = GameState.SelectedId;
					MessageWriter writer = new MessageWriter(108);
					try
					{
						writer.c().writeByte(19);
						writer.c().writeByte(2);
						writer.c().writeInt(id);
						writer.c().writeInt(amount);
					}
					catch (java.lang.Exception)
					{
					}
					GameClient.Outbox.a(writer);
					writer.d();
					AlertBox.ShowNotice();
				}
				break;
			}
			case 2:
			{
				// Sends subcode 7 with only the selected id.
				int id = GameState.SelectedId;
				MessageWriter writer = new MessageWriter(108);
				try
				{
					writer.c().writeByte(19);
					writer.c().writeByte(7);
					writer.c().writeInt(id);
				}
				catch (java.lang.Exception)
				{
				}
				GameClient.Outbox.a(writer);
				writer.d();
				AlertBox.ShowNotice();
				break;
			}
			case 3:
			{
				// Toggles the flag and sends it as byte 1 or 0 with subcode 1. Clearing ActiveMenu
				// means BuildMainMenu must run again to show the relabelled button.
				Actor.y.E = !Actor.y.E;
				AlertBox.ShowNotice();
				int id = GameState.SelectedId;
				int ready = Actor.y.E ? 1 : 0;
				MessageWriter writer = new MessageWriter(108);
				try
				{
					writer.c().writeByte(19);
					writer.c().writeByte(1);
					writer.c().writeInt(id);
					writer.c().writeByte(ready);
				}
				catch (java.lang.Exception)
				{
				}
				GameClient.Outbox.a(writer);
				writer.d();
				BattleController.ActiveMenu = null;
				break;
			}
			case 4:
				GameMenu.BuildActionMenu();
				GameMenu.SetMenuOpen(true);
				break;
			case 5:
			{
				// The code 6 and code 0 entries appear only when TargetId is the current player;
				// codes 7 and 8 and the community entry always appear. The community entry is
				// routed to MenuHandler instead of this class.
				java.util.Vector options = new java.util.Vector();
				if (BattleController.TargetId == GameState.CurrentPlayer.Id)
				{
					MenuCommand.StaticInit();
					options.addElement(new MenuCommand(6, "Đuổi", BattleController.instance));
				}
				MenuCommand.StaticInit();
				options.addElement(new MenuCommand(7, "Túi đồ", BattleController.instance));
				if (BattleController.TargetId == GameState.CurrentPlayer.Id)
				{
					MenuCommand.StaticInit();
					options.addElement(new MenuCommand(0, GameMessageHub.GetText(524), BattleController.instance));
				}
				MenuCommand.StaticInit();
				options.addElement(new MenuCommand(8, "Cửa hàng", BattleController.instance));
				MenuCommand.StaticInit();
				options.addElement(new MenuCommand(0, "Cộng đồng", MenuHandler.Instance));
				((GameScreen)BaseCanvas.CurrentScreen).ShowOptions(options, 0);
				break;
			}
			case 6:
			{
				// Sends subcode 9 with the selected id and the found actor's n. When no actor is
				// available, nothing is sent.
				Actor target = FarmScene.FindAvailableFarmEntity();
				if (target != null)
				{
					int id = GameState.SelectedId;
					int targetId = target.n;
					MessageWriter writer = new MessageWriter(108);
					try
					{
						writer.c().writeByte(19);
						writer.c().writeByte(9);
						writer.c().writeInt(id);
						writer.c().writeInt(targetId);
					}
					catch (java.lang.Exception)
					{
					}
					GameClient.Outbox.a(writer);
					writer.d();
				}
				break;
			}
			case 7:
			{
				// On the public map this first tries to dismiss a dialog. The claim request is
				// sent only when not on that map or when nothing was dismissed.
				bool dismissed = ((GameScreen)BaseCanvas.CurrentScreen).Title.Equals(MapScreen.PublicMapName) && ((MapScreen)BaseCanvas.CurrentScreen).TryDismissDialog();
				if (!dismissed)
				{
					GameClient.SendClaimRequest();
					AlertBox.ShowNotice();
				}
				break;
			}
			case 8:
				GameMessageHub.SendSmallAction(6);
				AlertBox.ShowNotice();
				break;
			}
		}

		/// <summary>
		/// Creates a shared instance before Initialize runs, so commands built earlier still have a
		/// callback. Initialize later replaces it.
		/// </summary>
		static BattleController()
		{
			BattleController.PendingCount = 0;
			BattleController.EffectsEnabled = false;
			BattleController.StartingGold = 10000;
			BattleController.IsSelectingUnit = false;
			BattleController.ActiveMenu = null;
			BattleController.instance = new BattleController();
			BattleController.attackPlaying = false;
			BattleController.effectPlaying = false;
			BattleController.initialized = false;
		}

		public static int PendingCount;

		public static bool EffectsEnabled;

		/// <summary>
		/// Set by SetActiveActor and compared with the current player's id in the code 5 menu.
		/// </summary>
		public static int TargetId;

		public static int ActorId;

		public static int StartingGold;

		public static bool IsLocalTurn;

		public static int SpareCounter;

		public static bool IsSelectingUnit;

		public static MenuCommand ActiveMenu;

		/// <summary>
		/// Set by StartTurn and EndTurn. This is separate from IsLocalTurn, which SetActiveActor
		/// sets.
		/// </summary>
		public static bool IsPlayerTurn;

		private static BattleController instance;

		public static long TurnStartTime;

		private static Actor attacker;

		private static Actor defender;

		/// <summary>
		/// Selects the Draw branch: 10 and 11 play a charge, and any other value plays the hit
		/// flash.
		/// </summary>
		private static int attackKind;

		private static int attackCount;

		private static bool attackPlaying;

		private static bool effectPlaying;

		private static long attackStartTime;

		private static long effectStartTime;

		private static IImage effectImage;

		private static IImage[] hitFrames;

		private static IImage[][] unitImages;

		private static IImage[] particleImages;

		private static IImage[][] trailFrames;

		public static IImage BattleBackground;

		/// <summary>
		/// The defender's X saved by BeginAttack, so the jitter in Draw can be undone.
		/// </summary>
		private static int defenderHomeX;

		private static int chargeStartX;

		private static int chargeEndX;

		private static int chargeDirection;

		private static ArcPath effectPath;

		private static IImage firstIcon;

		private static IImage secondIcon;

		private static ParticleSystem particles;

		/// <summary>
		/// A shared tile that Draw and BeginAttack move, and that MapScreen follows after EndTurn.
		/// </summary>
		private static IsoTile cameraFocus;

		/// <summary>
		/// Three slots, filled by AddFloatingText and freed by TickFloatingTexts.
		/// </summary>
		private static Tooltip[] floatingTexts;

		private static bool initialized;
	}
}
