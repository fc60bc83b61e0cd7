/*
 * Lets the player aim a dotted arc from an Actor toward an entity, then shows an image flying
 * along that arc together with a message. In mode 1, Update moves the arc's end from the direction
 * flags and picks the entity under it, Draw shows crawling dots, and Confirm sends the chosen id
 * and aim point through GameClient. OpenFor or Open switch to mode 2. There Tick posts a tooltip
 * when the image first arrives and closes the popup after 15 seconds, while Draw replays the
 * flight.
 */
using game.platform;
using App.Client;
using App.Dispatch;
using App.Effects;
using App.Game.Sprites;
using App.Game.Views;
using App.Me.Screens;
using App.Widgets.Animation;
using vn.me.Ui;
using vn.me.core;

namespace App.Battle
{
	public sealed class HintPopup : java.lang.Object
	{
		private ArcPath aimPath;

		private Actor actor;

		private IsoTile target;

		private int mode;

		private int tick;

		private IImage[] images;

		private string message;

		private long openedAt;

		private int style;

		private int loadedStyle;

		public static int selectedId;

		public HintPopup(Actor owner) : base()
		{
			mode = 1;
			images = new IImage[4];
			style = 1;
			loadedStyle = 1;
			actor = owner;
			// The arc starts 10 px ahead of the owner (ahead taken from the sign of kz) and 25 px
			// above it; the control point is set later by Update or OpenFor.
			aimPath = new ArcPath(owner.X + 10 * owner.kz, owner.Y - 25, 0, 0, owner.X + 70 * owner.kz, owner.Y - 10);
			tick = 0;
		}

		public void OpenFor(int targetId, int popupStyle, string text)
		{
			// Looks for the last entity whose ShopId (Kind 2) or n (Kind 1) matches; if none
			// matches, actor.D is cleared and the popup is left unchanged. Indexes that fall
			// outside the list are skipped.
			for (int index = FarmScene.Entities.size() - 1; ; index--)
			{
				if (index < 0)
				{
					actor.D = null;
					return;
				}
				try
				{
					IsoTile entity = (IsoTile)FarmScene.Entities.elementAt(index);
					if ((entity.Kind == 2 && ((ShopItem)entity).ShopId == targetId) || (entity.Kind == 1 && ((Actor)entity).n == targetId))
					{
						target = entity;
						aimPath.EndX = entity.X;
						aimPath.EndY = entity.Bottom;
						actor.a(aimPath.EndX);
						aimPath.StartX = actor.X + 10 * actor.kz;
						aimPath.ControlX = aimPath.StartX + aimPath.EndX >> 1;
						// This raises the control point above the midpoint: StartY 100 and EndY
						// 200 give (245)>>1 = 122, 28 px above 150.
						aimPath.ControlY = aimPath.StartY + aimPath.EndY - 55 >> 1;
						actor.a(true);
						Open(popupStyle, text);
						return;
					}
				}
				catch (System.Exception ex)
				{
					if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.ArrayIndexOutOfBoundsException>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
					{
						throw;
					}
				}
			}
		}

		public void Open(int popupStyle, string text)
		{
			style = popupStyle;
			ImageLoader.a("/profile.dat");
			// Style 2 reloads its four frames whenever the style changes; the other styles choose
			// one image from the arc's slope.
			if (popupStyle == 2)
			{
				if (images[0] == null || popupStyle != loadedStyle)
				{
					images[0] = ImageLoader.a(3);
					images[1] = ImageLoader.a(4);
					images[2] = ImageLoader.a(5);
					images[3] = ImageLoader.a(6);
				}
			}
			else
			{
				int distance = Util.Abs(aimPath.EndX - actor.X);
				int rise;
				// A positive rise means the target is lower than the start. Image 2 is used when
				// it is steeper than a quarter of the horizontal distance (distance 80, rise 30 >
				// 20), image 1 for the upward case, otherwise image 0.
				if ((rise = aimPath.EndY - (actor.Y - 25)) > 0)
				{
					if (rise > distance >> 2)
					{
						images[0] = ImageLoader.a(2);
					}
					else
					{
						images[0] = ImageLoader.a(0);
					}
				}
				else
				{
					if (-rise > distance >> 2)
					{
						images[0] = ImageLoader.a(1);
					}
					else
					{
						images[0] = ImageLoader.a(0);
					}
				}
				if (aimPath.EndX < actor.X)
				{
					images[0] = Util.MirrorImage(images[0]);
				}
			}
			loadedStyle = popupStyle;
			message = text;
			mode = 2;
			tick = 0;
			openedAt = java.lang.System.currentTimeMillis();
		}

		public void Reset()
		{
			mode = 1;
			target = null;
		}

		public void Draw()
		{
			if (mode == 1)
			{
				vn.me.core.BaseCanvas.Graphics.setColor(16777215);
				for (int dot = 0; dot < 10; dot++)
				{
					// Ten dots sit at positions 0, 8, ..., 72, plus a shift of 0 to 7 that
					// advances every two ticks, so the dots crawl along the arc.
					int[] point = aimPath.GetScaledPoint((dot << 3) + (tick >> 1) % 8);
					vn.me.core.BaseCanvas.Graphics.fillRect(point[0] - 1, point[1] - 1, 2, 2);
				}
				vn.me.core.BaseCanvas.Graphics.fillRect(aimPath.EndX - 1, aimPath.EndY - 1, 3, 3);
				return;
			}
			// Ticks 0 to 13 give progress 0 to 39 along the arc, ticks 14 to 16 give 42 to 48 at
			// the end, and tick 17 starts again at 1; style 2 shows frames 0 to 2 in flight and
			// frame 3 at the end.
			int progress = tick * 3 % 50;
			if (progress < 40)
			{
				int[] point = aimPath.GetPoint(progress);
				if (style == 1)
				{
					vn.me.core.BaseCanvas.Graphics.drawImage(images[0], point[0], point[1], 3);
					return;
				}
				vn.me.core.BaseCanvas.Graphics.drawImage(images[Util.Clamp(progress / 10, 0, 2)], point[0], point[1], 3);
				return;
			}
			else
			{
				if (style == 1)
				{
					vn.me.core.BaseCanvas.Graphics.drawImage(images[0], aimPath.EndX, aimPath.EndY, 3);
					return;
				}
				vn.me.core.BaseCanvas.Graphics.drawImage(images[3], aimPath.EndX, aimPath.EndY, 3);
				return;
			}
		}

		public void Update()
		{
			if (mode == 1)
			{
				// EndY moves in 4 px steps and stops once it is past actor.Y - 245 or actor.Y +
				// 205; EndX is kept within 240 px of the actor.
				if (GameMenu.DirectionFlags[GameMenu.DirSlotOne] && aimPath.EndY > actor.Y - 220 - 25)
				{
					aimPath.EndY -= 4;
				}
				if (GameMenu.DirectionFlags[GameMenu.DirSlotTwo] && aimPath.EndY < actor.Y + 230 - 25)
				{
					aimPath.EndY += 4;
				}
				if (GameMenu.DirectionFlags[GameMenu.DirSlotThree])
				{
					if (aimPath.EndX > actor.X - 240)
					{
						aimPath.EndX -= 4;
					}
					// Pulling the aim back to within 40 px of the start flips kz and restarts the
					// arc 40 px out on the other side.
					if (actor.kz == 1 && aimPath.EndX < aimPath.StartX + 40)
					{
						actor.kz = -1;
						aimPath.StartX = actor.X - 10;
						aimPath.EndX = aimPath.StartX - 40;
					}
				}
				if (GameMenu.DirectionFlags[GameMenu.DirSlotFour])
				{
					if (aimPath.EndX < actor.X + 240)
					{
						aimPath.EndX += 4;
					}
					if (actor.kz == -1 && aimPath.EndX > aimPath.StartX - 40)
					{
						actor.kz = 1;
						aimPath.StartX = actor.X + 10;
						aimPath.EndX = aimPath.StartX + 40;
					}
				}
				aimPath.ControlX = aimPath.StartX + aimPath.EndX >> 1;
				aimPath.ControlY = aimPath.StartY + aimPath.EndY - 55 >> 1;
				if (mode == 1)
				{
					// Each tick, the last listed Kind 1 or 2 entity containing the aim point
					// becomes both the target and FarmScene.PendingEntity and enables
					// ShootCommand; with no hit, all three are cleared.
					for (int index = FarmScene.Entities.size() - 1; ; index--)
					{
						if (index < 0)
						{
							target = null;
							FarmScene.PendingEntity = null;
							GameMenu.CurrentScreen.MiddleCommand = null;
							return;
						}
						try
						{
							IsoTile entity = (IsoTile)FarmScene.Entities.elementAt(index);
							if ((entity.Kind == 2 || entity.Kind == 1) && entity.Contains(aimPath.EndX, aimPath.EndY))
							{
								target = entity;
								FarmScene.PendingEntity = entity;
								GameMenu.CurrentScreen.MiddleCommand = GameMenu.ShootCommand;
								return;
							}
						}
						catch (System.Exception ex)
						{
							if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.ArrayIndexOutOfBoundsException>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
							{
								throw;
							}
						}
					}
				}
			}
		}

		public void Tick()
		{
			tick++;
			if (mode == 2)
			{
				// Tick 14 is when Draw's progress first reaches the end (42), so a non-empty
				// message appears as the image arrives.
				if (tick == 14 && message != null && java.lang.String.instancehelper_length(message) > 0)
				{
					Tooltip tooltip;
					(tooltip = new Tooltip(target, message, (IImage)null, (SpriteStrip)null)).Stop();
					GameScreen.Animations.addElement(tooltip);
				}
				// After 15 seconds the popup either returns to aiming with the shoot menu or, when
				// actor.lb is false, clears actor.D.
				if (java.lang.System.currentTimeMillis() - openedAt > 15000L)
				{
					if (actor.lb)
					{
						Reset();
						GameMenu.ShowShootMenu();
					}
					else
					{
						actor.a(false);
						actor.D = null;
					}
				}
			}
		}

		public void Confirm()
		{
			// With no target nothing is sent; the target's id is kept in the static selectedId.
			if (target != null)
			{
				AlertBox.ShowNotice();
				if (target.Kind == 1)
				{
					int actorId = ((Actor)target).n;
					selectedId = actorId;
					GameClient.SendTripleRequest(actorId, aimPath.EndX, aimPath.EndY);
					return;
				}
				int shopId = ((ShopItem)target).ShopId;
				selectedId = shopId;
				GameClient.SendTripleRequest(shopId, aimPath.EndX, aimPath.EndY);
			}
		}
	}
}
