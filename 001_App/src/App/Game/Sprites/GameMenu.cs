/*
 * Runs the four-slot context menu drawn around the player or a hovered farm object, and turns the
 * player's choices into outgoing client messages, emotes, new screens and the fishing and shooting
 * modes. Receive is the IDataCallback for every MenuCommand built here and switches on the command
 * Code. Its menu-building branches fill CommandSlots with labels or icons, call
 * MovingSprite.ApplyOffsets and then SetMenuOpen(true), which swaps the screen's soft commands and
 * picks a starting slot; its action branches mostly end with SetMenuOpen(false), which restores
 * DefaultLeftCommand and DefaultRightCommand. Direction input comes either as key codes through
 * SetDirectionState or as touch drags through SetTouchOrigin and UpdateDirection, and
 * ProcessDirectionKeys reads the shared DirectionFlags each tick. Initialize must run before any
 * menu is built, since it creates the shared instance, the commands, the icons and the slot
 * sprites.
 */
using System;
using System.Runtime.CompilerServices;
using App.Barn;
using App.Battle;
using App.Bet.Screens;
using App.Buddy.Screens;
using App.Callbacks;
using App.Client;
using App.Contacts.Items;
using App.Dialogs;
using App.Dispatch;
using App.Game.Farm.Messages;
using App.Game.Views;
using App.Me.Messaging;
using App.Me.Screens;
using App.Screens;
using App.Widgets.Animation;
using vn.me.Callbacks;
using vn.me.core;
using vn.me.Ui;

namespace App.Game.Sprites
{
	public sealed class GameMenu : java.lang.Object, IDataCallback
	{
		/// <summary>
		/// Five held-direction flags, indexed through the DirSlot bytes. With the default slot
		/// values 1 to 4, SetDirectionState never writes index 0, but ResetDirectionFlags clears
		/// all five.
		/// </summary>
		public static bool[] DirectionFlags;

		/// <summary>
		/// Touch-drag origin set by SetTouchOrigin. When touchStartX is -100, both UpdateDirection
		/// and ResetDirectionFlags do nothing.
		/// </summary>
		private static int touchStartX;

		private static int touchStartY;

		/// <summary>
		/// Key code (-1 to -4) last derived by UpdateDirection. It starts at 0, so the first drag
		/// "releases" key 0, which no branch of SetDirectionState matches.
		/// </summary>
		private static int lastDirection;

		/// <summary>
		/// Maps key codes to DirectionFlags indices: -1 to DirSlotOne, -2 to DirSlotTwo, -3 to
		/// DirSlotThree, -4 to DirSlotFour. The mapping is public, so other code can remap it.
		/// </summary>
		public static byte DirSlotOne;

		public static byte DirSlotTwo;

		public static byte DirSlotThree;

		public static byte DirSlotFour;

		/// <summary>
		/// Code 22: Receive opens the context menu for FarmScene.HoveredEntity.
		/// </summary>
		public static MenuCommand ItemMenuCommand;

		/// <summary>
		/// Code 6: Receive opens the player's own four-icon menu.
		/// </summary>
		public static MenuCommand ProfileMenuCommand;

		/// <summary>
		/// Each command below is created once by Initialize. The integer passed to its constructor
		/// is the Code that Receive switches on, so renumbering a constructor call moves the
		/// command to another case.
		/// </summary>
		private static MenuCommand mainScreenCommand;

		private static MenuCommand pingCommand;

		private static MenuCommand storeHouseMenuCommand;

		private static MenuCommand messagesCommand;

		private static MenuCommand emotionCommand;

		private static MenuCommand playerActionsCommand;

		private static MenuCommand othersCommand;

		private static MenuCommand ownTargetCommand;

		private static MenuCommand nameLookupCommand;

		private static MenuCommand helpNoticeCommand;

		private static MenuCommand targetVisitCommand;

		private static MenuCommand homeVisitCommand;

		/// <summary>
		/// Code 17: sends the store-house request packet.
		/// </summary>
		internal static MenuCommand StoreHouseCommand;

		private static MenuCommand emoteOneCommand;

		private static MenuCommand emoteTwoCommand;

		private static MenuCommand emoteThreeCommand;

		private static MenuCommand moreEmotesCommand;

		private static MenuCommand extraEmotesCommand;

		private static MenuCommand puzzledCommand;

		private static MenuCommand winkCommand;

		private static MenuCommand confusedCommand;

		private static MenuCommand sparkleCommand;

		private static MenuCommand cheerCommand;

		private static MenuCommand sleepCommand;

		private static MenuCommand painCommand;

		private static MenuCommand firstTargetCommand;

		private static MenuCommand secondTargetCommand;

		private static MenuCommand thirdTargetCommand;

		private static MenuCommand itemActionOneCommand;

		private static MenuCommand itemActionTwoCommand;

		private static MenuCommand itemActionFourCommand;

		private static MenuCommand itemActionEightCommand;

		/// <summary>
		/// Code 68: starts fishing by creating a GameScene on the player actor.
		/// </summary>
		internal static MenuCommand FishingCommand;

		private static MenuCommand castLineCommand;

		private static MenuCommand stopFishingCommand;

		private static MenuCommand fishListCommand;

		/// <summary>
		/// Code 72: starts shooting by giving the player actor a HintPopup.
		/// </summary>
		internal static MenuCommand ShootBowCommand;

		/// <summary>
		/// Code 73: while shooting, forwards the press to the popup's Confirm.
		/// </summary>
		public static MenuCommand ShootCommand;

		private static MenuCommand stopShootingCommand;

		/// <summary>
		/// The four menu slots, indices 0 to 3. When the menu is open, key -1 selects slot 0, -4
		/// selects slot 1, -3 selects slot 3 and -2 selects slot 2.
		/// </summary>
		internal static MovingSprite[] CommandSlots;

		/// <summary>
		/// Thirteen images loaded by Initialize. Menus pick them by array position.
		/// </summary>
		private static game.platform.IImage[] icons;

		/// <summary>
		/// A plain GameScreen placeholder from the static constructor. Every menu state is
		/// expressed by swapping its Left, Middle and Right commands.
		/// </summary>
		public static GameScreen CurrentScreen;

		/// <summary>
		/// ChatMessage entries, merged per sender by AddMessage.
		/// </summary>
		public static java.util.Vector MessageHistory;

		/// <summary>
		/// Soft commands restored whenever a menu or minigame closes.
		/// </summary>
		public static MenuCommand DefaultLeftCommand;

		public static MenuCommand DefaultRightCommand;

		/// <summary>
		/// Shared callback target, because the static builders have no this to pass to MenuCommand.
		/// </summary>
		private static GameMenu instance;

		/// <summary>
		/// Switches SetDirectionState between selecting slots and setting movement flags, and gates
		/// DrawCommandSlots.
		/// </summary>
		public static bool IsMenuOpen;

		/// <summary>
		/// ProcessDirectionKeys does nothing while this is false.
		/// </summary>
		public static bool IsActive;

		public static BoardCursor ActiveOverlay;

		/// <summary>
		/// Set true by code 10 and false by code 18, each just before SendTick.
		/// </summary>
		public static bool ProfileOpen;

		/// <summary>
		/// True from the start of fishing (68) or shooting (72) until StopFishing or code 74.
		/// </summary>
		public static bool IsMinigameActive;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ResetStatics()
		{
		}

		/// <summary>
		/// Stores the value as the current player's Depth and marks the player visible. ResetTarget
		/// undoes both with -1 and false; codes 33 and 40 branch on IsVisible.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetPendingSelection(int a)
		{
			GameState.CurrentPlayer.Depth = a;
			GameState.CurrentPlayer.IsVisible = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RenameItem(int a, string text)
		{
			// Continues only when the found entity's n equals the requested id, so a miss or a
			// mismatched result changes nothing.
			Actor actor = FarmScene.FindFarmEntityById(a);
			if (actor != null && actor.n == a)
			{
				actor.a(text);
				// Records the text in the chat history under the entity's o as sender, as
				// SendMessage does for the local player.
				GameMenu.AddMessage(actor.o, text);
				GameScreen screen = (GameScreen)BaseCanvas.CurrentScreen;
				// C# string == compares values. The cast to GameScreen runs before the title
				// check, and the list refresh assumes a screen with this title is a MainScreen.
				if (screen.Title == "CLASSIC_VIEW")
				{
					((MainScreen)screen).RefreshList();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetMenuOpen(bool flag)
		{
			bool flag2 = flag;
			GameMenu.IsMenuOpen = flag2;
			if (flag2)
			{
				// The right soft key becomes a new code-7 command, whose handler releases the
				// focused actor and HeroActor before closing. The left key is cleared, so only the
				// slots and close stay reachable.
				MenuCommand.StaticInit();
				GameMenu.CurrentScreen.RightCommand = new MenuCommand(7, GameMessageHub.GetText(46), GameMenu.instance);
				GameMenu.CurrentScreen.LeftCommand = null;
			}
			else
			{
				GameMenu.CurrentScreen.RightCommand = GameMenu.DefaultRightCommand;
				GameMenu.CurrentScreen.LeftCommand = GameMenu.DefaultLeftCommand;
				// Closing drops the focused actor, hover item and HeroActor so the next menu
				// starts without stale targets. Code 7 reads FocusedEntity and HeroActor before
				// calling here for this reason.
				FarmScene.FocusedEntity = null;
				FarmScene.HoverItem = null;
				FarmScene.HeroActor = null;
			}
			for (int i = 0; i < 4; i++)
			{
				// State 1 makes DrawCommandSlots ease each slot toward its extent; state 0 holds
				// it still. Every selection mark is cleared, so SelectSlot below starts fresh.
				GameMenu.CommandSlots[i].state = ((!flag2) ? ((byte)0) : ((byte)1));
				GameMenu.CommandSlots[i].isSelected = false;
			}
			// Slot 2 is preferred when active, otherwise slot 0. SelectSlot ignores an inactive
			// slot, so with both inactive nothing is selected; BuildSkillMenu then selects slot 3
			// itself.
			if (GameMenu.CommandSlots[2].isActive)
			{
				GameMenu.SelectSlot(2);
				return;
			}
			GameMenu.SelectSlot(0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void StopFishing()
		{
			// If the fishing scene holds a pendingTarget, it is handed to the player actor before
			// the scene reference is dropped. MiddleCommand is left as it was.
			GameMenu.IsMinigameActive = false;
			if (Actor.y.C != null && Actor.y.C.pendingTarget != null)
			{
				Actor actor = Actor.y;
				actor.a(actor.C.pendingTarget);
			}
			Actor.y.C = null;
			GameMenu.CurrentScreen.RightCommand = GameMenu.DefaultRightCommand;
			GameMenu.CurrentScreen.LeftCommand = GameMenu.DefaultLeftCommand;
		}

		public static void ClearCenter()
		{
			// Removes the centre action and restores only the right soft key; the left soft key is
			// untouched.
			GameMenu.CurrentScreen.MiddleCommand = null;
			GameMenu.CurrentScreen.RightCommand = GameMenu.DefaultRightCommand;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowShootMenu()
		{
			// Puts the shooting commands back on the soft keys and forgets the pending entity.
			GameMenu.CurrentScreen.MiddleCommand = GameMenu.ShootCommand;
			GameMenu.CurrentScreen.RightCommand = GameMenu.stopShootingCommand;
			FarmScene.PendingEntity = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ResetTarget()
		{
			GameState.CurrentPlayer.IsVisible = false;
			GameState.CurrentPlayer.Depth = -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ResetSession()
		{
			// SetMenuOpen dereferences CurrentScreen, so it is skipped when there is none.
			// History, entities and actors are cleared either way.
			if (GameMenu.CurrentScreen != null)
			{
				GameMenu.SetMenuOpen(false);
			}
			GameMenu.MessageHistory.removeAllElements();
			FarmScene.Entities.removeAllElements();
			FarmScene.ClearActors();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void BuildActionMenu()
		{
			// Battle-turn menu with codes 80 (slot 0), 81 (slot 1), 82 (slot 2) and 32 (slot 3,
			// emote page). Text-label menus in this class pass 2 to ApplyOffsets, and most icon
			// menus pass 0.
			GameMenu.CommandSlots[0].SetLabel(new MenuCommand(80, "Túi đồ", GameMenu.instance));
			GameMenu.CommandSlots[1].SetLabel(new MenuCommand(81, "Bỏ lượt", GameMenu.instance));
			GameMenu.CommandSlots[2].SetLabel(new MenuCommand(82, "Đánh", GameMenu.instance));
			GameMenu.CommandSlots[3].SetLabel(new MenuCommand(32, "Cảm xúc", GameMenu.instance));
			MovingSprite.ApplyOffsets(GameMenu.CommandSlots, 2);
			GameMenu.SetMenuOpen(true);
		}

		public static void ShowCastMenu()
		{
			// Restores the fishing soft keys after code 69 replaced them.
			GameMenu.CurrentScreen.MiddleCommand = GameMenu.castLineCommand;
			GameMenu.CurrentScreen.RightCommand = GameMenu.stopFishingCommand;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GameMenu()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetDirectionState(int a, int key)
		{
			// a == 0 is a press and any other value a release. In menu mode releases are ignored
			// and presses pick a slot. Otherwise the mapped flag follows the key: for example key
			// -3 pressed with the menu closed sets DirectionFlags[DirSlotThree], which is index 3
			// by default, to true.
			if (GameMenu.IsMenuOpen)
			{
				if (a != 0)
				{
					return;
				}
				switch (key)
				{
				case -1:
					GameMenu.SelectSlot(0);
					break;
				case -4:
					GameMenu.SelectSlot(1);
					break;
				case -3:
					GameMenu.SelectSlot(3);
					break;
				case -2:
					GameMenu.SelectSlot(2);
					break;
				}
			}
			else
			{
				switch (key)
				{
				case -1:
					GameMenu.DirectionFlags[(int)GameMenu.DirSlotOne] = ((a == 0) ? true : false);
					break;
				case -4:
					GameMenu.DirectionFlags[(int)GameMenu.DirSlotFour] = ((a == 0) ? true : false);
					break;
				case -3:
					GameMenu.DirectionFlags[(int)GameMenu.DirSlotThree] = ((a == 0) ? true : false);
					break;
				case -2:
					GameMenu.DirectionFlags[(int)GameMenu.DirSlotTwo] = ((a == 0) ? true : false);
					break;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void AddMessage(string title, string text)
		{
			ChatMessage message = null;
			// java.util.Vector.lastElement throws when the vector is empty. The catch leaves
			// message null, so the first line from anyone starts a new entry; non-Java exceptions
			// are rethrown.
			try
			{
				message = (ChatMessage)GameMenu.MessageHistory.lastElement();
			}
			catch (Exception ex)
			{
				if (ex is java.lang.Exception)
				{
				}
				else
				{
					throw;
				}
			}
			// A line from the same sender as the newest entry is appended to that entry instead of
			// adding a new one. The appended text is not wrapped, unlike a new entry, which is
			// wrapped to the screen width.
			if (message != null && message.Sender.Equals(title))
			{
				string[] array = new string[message.Lines.Length + 1];
				Array.Copy(message.Lines, 0, array, 0, message.Lines.Length);
				array[array.Length - 1] = text;
				message.Lines = array;
				if (message.Lines.Length > 10)
				{
					array = new string[10];
					Array.Copy(message.Lines, message.Lines.Length - 10, array, 0, 10);
					message.Lines = array;
				}
			}
			else
			{
				message = new ChatMessage(title, Assets.om.WrapText(text, BaseCanvas.ScreenWidth));
				GameMenu.MessageHistory.addElement(message);
			}
		}

		private static void SelectSlot(int type)
		{
			// An inactive slot cannot be selected and the previous selection stays. The chosen
			// slot's command becomes MiddleCommand, so the centre key fires the highlighted slot.
			if (GameMenu.CommandSlots[type].isActive)
			{
				for (int i = 0; i < 4; i++)
				{
					GameMenu.CommandSlots[i].isSelected = false;
				}
				GameMenu.CurrentScreen.MiddleCommand = GameMenu.CommandSlots[type].view;
				GameMenu.CommandSlots[type].isSelected = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void BuildSkillMenu()
		{
			// Slots 0 and 2 are turned off, leaving code 84 on slot 1 and code 83 on slot 3.
			// SetMenuOpen finds slot 2 inactive, tries slot 0, which is also inactive, and selects
			// nothing; the call after it then selects slot 3.
			GameMenu.CommandSlots[0].isActive = (GameMenu.CommandSlots[2].isActive = false);
			GameMenu.CommandSlots[1].SetLabel(new MenuCommand(84, "Chiêu cao cấp", GameMenu.instance));
			GameMenu.CommandSlots[3].SetLabel(new MenuCommand(83, "Chiêu cơ bản", GameMenu.instance));
			MovingSprite.ApplyOffsets(GameMenu.CommandSlots, 2);
			GameMenu.SetMenuOpen(true);
			GameMenu.SelectSlot(3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Initialize()
		{
			// Created first, because every command constructor below captures it.
			GameMenu.instance = new GameMenu();
			GameMenu.mainScreenCommand = new MenuCommand(8, GameMessageHub.GetText(76), GameMenu.instance);
			GameMenu.pingCommand = new MenuCommand(9, GameMessageHub.GetText(249), GameMenu.instance);
			GameMenu.storeHouseMenuCommand = new MenuCommand(19, "Nhà kho", GameMenu.instance);
			GameMenu.messagesCommand = new MenuCommand(11, GameMessageHub.GetText(246), GameMenu.instance);
			GameMenu.emotionCommand = new MenuCommand(32, GameMessageHub.GetText(176), GameMenu.instance);
			GameMenu.playerActionsCommand = new MenuCommand(33, GameMessageHub.GetText(518), GameMenu.instance);
			// Drops the last two characters of text 310, so that text must be at least two
			// characters long or Substring throws.
			GameMenu.othersCommand = new MenuCommand(40, GameMessageHub.GetText(310).Substring(0, GameMessageHub.GetText(310).Length - 2), GameMenu.instance);
			// Codes 15 and 16 share text 63: 15 targets the focused entity and 16 targets the
			// current player's own Id.
			GameMenu.targetVisitCommand = new MenuCommand(15, GameMessageHub.GetText(63), GameMenu.instance);
			GameMenu.homeVisitCommand = new MenuCommand(16, GameMessageHub.GetText(63), GameMenu.instance);
			GameMenu.StoreHouseCommand = new MenuCommand(17, GameMessageHub.GetText(521), GameMenu.instance);
			GameMenu.nameLookupCommand = new MenuCommand(13, GameMessageHub.GetText(54), GameMenu.instance);
			GameMenu.itemActionOneCommand = new MenuCommand(25, GameMessageHub.GetText(304), GameMenu.instance);
			GameMenu.itemActionTwoCommand = new MenuCommand(26, GameMessageHub.GetText(305), GameMenu.instance);
			GameMenu.itemActionFourCommand = new MenuCommand(27, GameMessageHub.GetText(36), GameMenu.instance);
			GameMenu.itemActionEightCommand = new MenuCommand(28, GameMessageHub.GetText(306), GameMenu.instance);
			GameMenu.emoteOneCommand = new MenuCommand(35, GameMessageHub.GetText(502), GameMenu.instance);
			GameMenu.emoteTwoCommand = new MenuCommand(36, GameMessageHub.GetText(503), GameMenu.instance);
			GameMenu.emoteThreeCommand = new MenuCommand(37, GameMessageHub.GetText(500), GameMenu.instance);
			GameMenu.moreEmotesCommand = new MenuCommand(59, "Khác..", GameMenu.instance);
			GameMenu.extraEmotesCommand = new MenuCommand(60, "Khác..", GameMenu.instance);
			GameMenu.puzzledCommand = new MenuCommand(61, "Băn khoăn", GameMenu.instance);
			GameMenu.winkCommand = new MenuCommand(62, "Nháy mắt", GameMenu.instance);
			GameMenu.confusedCommand = new MenuCommand(63, "Ngơ ngác", GameMenu.instance);
			GameMenu.sparkleCommand = new MenuCommand(64, "Long lanh", GameMenu.instance);
			GameMenu.cheerCommand = new MenuCommand(65, "Hoan hô", GameMenu.instance);
			GameMenu.sleepCommand = new MenuCommand(66, "Ngủ gục", GameMenu.instance);
			GameMenu.painCommand = new MenuCommand(67, "Đau", GameMenu.instance);
			GameMenu.helpNoticeCommand = new MenuCommand(14, GameMessageHub.GetText(70), GameMenu.instance);
			GameMenu.ownTargetCommand = new MenuCommand(12, GameMessageHub.GetText(248), GameMenu.instance);
			GameMenu.firstTargetCommand = new MenuCommand(38, GameMessageHub.GetText(504), GameMenu.instance);
			GameMenu.secondTargetCommand = new MenuCommand(39, GameMessageHub.GetText(505), GameMenu.instance);
			GameMenu.thirdTargetCommand = new MenuCommand(41, GameMessageHub.GetText(520), GameMenu.instance);
			GameMenu.FishingCommand = new MenuCommand(68, "Câu cá", GameMenu.instance);
			GameMenu.castLineCommand = new MenuCommand(69, "Thả câu", GameMenu.instance);
			GameMenu.stopFishingCommand = new MenuCommand(70, GameMessageHub.GetText(46), GameMenu.instance);
			GameMenu.fishListCommand = new MenuCommand(71, GameMessageHub.GetText(326), GameMenu.instance);
			GameMenu.ShootBowCommand = new MenuCommand(72, "Bắn cung", GameMenu.instance);
			GameMenu.ShootCommand = new MenuCommand(73, "Bắn", GameMenu.instance);
			GameMenu.stopShootingCommand = new MenuCommand(74, GameMessageHub.GetText(46), GameMenu.instance);
			GameMenu.ItemMenuCommand = new MenuCommand(22, GameMessageHub.GetText(10), GameMenu.instance);
			GameMenu.ProfileMenuCommand = new MenuCommand(6, GameMessageHub.GetText(247), GameMenu.instance);
			ImageLoader.a("/profile.dat");
			// Array positions here are what the menus refer to. The image arguments are not in
			// sequence, so editing one changes the picture at that position in every menu using
			// it.
			GameMenu.icons[0] = ImageLoader.a(12);
			GameMenu.icons[1] = ImageLoader.a(11);
			GameMenu.icons[2] = ImageLoader.a(15);
			GameMenu.icons[3] = ImageLoader.a(18);
			GameMenu.icons[4] = ImageLoader.a(19);
			GameMenu.icons[5] = ImageLoader.a(16);
			GameMenu.icons[6] = ImageLoader.a(23);
			GameMenu.icons[7] = ImageLoader.a(22);
			GameMenu.icons[8] = ImageLoader.a(13);
			GameMenu.icons[9] = ImageLoader.a(21);
			GameMenu.icons[10] = ImageLoader.a(14);
			GameMenu.icons[11] = ImageLoader.a(17);
			GameMenu.icons[12] = ImageLoader.a(20);
			// The static constructor allocates the array with empty entries, so any menu built
			// before this loop would meet null slots.
			for (int i = 0; i < 4; i++)
			{
				GameMenu.CommandSlots[i] = new MovingSprite();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DrawCommandSlots()
		{
			if (GameMenu.IsMenuOpen)
			{
				int num;
				int num2;
				// Slots are anchored at the hovered shop item's X and top edge (Y minus
				// HalfHeight), or else 45 pixels above the player, then offset by the camera.
				if (FarmScene.HoverItem != null)
				{
					num = FarmScene.HoverItem.X;
					num2 = FarmScene.HoverItem.Y - FarmScene.HoverItem.HalfHeight;
				}
				else
				{
					num = Actor.y.X;
					num2 = Actor.y.Y - 45;
				}
				int num3 = 0;
				while (num3 < 4)
				{
					if (GameMenu.CommandSlots[num3].isActive)
					{
						MovingSprite sprite = GameMenu.CommandSlots[num3];
						int num4 = num + FarmScene.CameraX;
						int num5 = num2 + FarmScene.CameraY;
						if (sprite.state == 1)
						{
							// Each frame moves the sprite half the remaining distance toward its
							// extent. A gap of 40 closes as 20, 10, 5, 2, 1, 0. Negative gaps also
							// reach 0 because the shift rounds down: -3 moves by -2, then -1 moves
							// by -1. State returns to 0 only when both axes reach 0 in the same
							// frame.
							int num7 = sprite.extentX - sprite.drawX >> 1;
							int num8 = sprite.extentY - sprite.drawY >> 1;
							sprite.drawX = sprite.drawX + num7;
							sprite.drawY = sprite.drawY + num8;
							if (num7 == 0 && num8 == 0)
							{
								sprite.state = 0;
							}
						}
						int num9 = sprite.drawX + num4;
						int num10 = sprite.drawY + num5;
						int num6 = 0;
						if (sprite.isSelected)
						{
							// FrameCount % 6 gives 0 to 5, mapped to offsets 0, 1, 2, 3, 2, 1: a
							// triangle bounce of up to 3 pixels for the selected slot only.
							int num14 = BaseCanvas.FrameCount % 6;
							num6 = ((num14 >= 3) ? (6 - num14) : num14);
						}
						// Translation makes drawX and drawY relative to the anchor. The undo below
						// uses the same num9 and num10, so the later reuse of num5 as a width does
						// not disturb it.
						BaseCanvas.Graphics.translate(num9, num10);
						if (sprite.kind == 0)
						{
							BaseCanvas.Graphics.drawImage(sprite.image, 0, num6, 3);
						}
						else
						{
							// The label box is the text width plus 18, centred on drawX, 18 pixels
							// tall, with its top 12 pixels above drawY plus the bounce.
							num5 = Assets.ok.MeasureWidth(sprite.label) + 18;
							SpeechBubble.DrawBox(16777215, sprite.drawX - (num5 >> 1), sprite.drawY - 2 - 10 + num6, num5, 18);
							((!sprite.isSelected) ? Assets.ok : Assets.oj).Draw(BaseCanvas.Graphics, sprite.label, sprite.drawX, sprite.drawY - 10 + num6, 17);
						}
						BaseCanvas.Graphics.translate(-num9, -num10);
					}
					num3++;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ProcessDirectionKeys()
		{
			// Priority order: the player actor's D (given a HintPopup by code 72), then
			// ActiveOverlay, then plain movement. Nothing runs while battle effects are enabled.
			if (GameMenu.IsActive && !BattleController.EffectsEnabled)
			{
				if (Actor.y.D != null)
				{
					Actor.y.D.Update();
				}
				else if (GameMenu.ActiveOverlay != null)
				{
					GameMenu.ActiveOverlay.TryMoveDirections();
				}
				else
				{
					// Each held direction tries up to three offset triples on the player actor,
					// stopping at the first call that returns true. For DirSlotOne these are
					// (0,-4,0), then (-4,-2,-1), then (4,-2,1). The four checks are independent,
					// so two held directions are both handled in one tick.
					if (GameMenu.DirectionFlags[(int)GameMenu.DirSlotOne] && !Actor.y.a(0, -4, 0) && !Actor.y.a(-4, -2, -1))
					{
						Actor.y.a(4, -2, 1);
					}
					if (GameMenu.DirectionFlags[(int)GameMenu.DirSlotTwo] && !Actor.y.a(0, 4, 0) && !Actor.y.a(-4, 2, -1))
					{
						Actor.y.a(4, 2, 1);
					}
					if (GameMenu.DirectionFlags[(int)GameMenu.DirSlotThree] && !Actor.y.a(-4, 0, -1) && !Actor.y.a(-4, -2, 0))
					{
						Actor.y.a(-4, 2, 0);
					}
					if (GameMenu.DirectionFlags[(int)GameMenu.DirSlotFour] && !Actor.y.a(4, 0, 1) && !Actor.y.a(4, -2, 0))
					{
						Actor.y.a(4, 2, 0);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object obj)
		{
			// obj is an object array whose element 0 is the MenuCommand that fired. Any Code
			// without a case does nothing.
			switch (((MenuCommand)((object[])obj)[0]).Code)
			{
			case -10:
				GameMenu.SetMenuOpen(false);
				break;
			case 6:
			{
				// Own-player menu: store house, ping, others and emotion, each with an icon.
				GameMenu.CommandSlots[0].SetIcon(GameMenu.icons[3], GameMenu.storeHouseMenuCommand);
				GameMenu.CommandSlots[1].SetIcon(GameMenu.icons[1], GameMenu.pingCommand);
				GameMenu.CommandSlots[2].SetIcon(GameMenu.icons[12], GameMenu.othersCommand);
				GameMenu.CommandSlots[3].SetIcon(GameMenu.icons[10], GameMenu.emotionCommand);
				MovingSprite.ApplyOffsets(GameMenu.CommandSlots, 0);
				GameMenu.SetMenuOpen(true);
				return;
			}
			case 7:
				// The close command from SetMenuOpen releases the focused actor and the idled
				// animal before SetMenuOpen clears those references.
				if (FarmScene.FocusedEntity != null)
				{
					FarmScene.FocusedEntity.a(false);
				}
				if (FarmScene.HeroActor != null)
				{
					FarmScene.HeroActor.SetIdle(false);
				}
				GameMenu.SetMenuOpen(false);
				return;
			case 8:
			{
				MainScreen screen = new MainScreen();
				screen.PushScreen(0, true);
				GameMenu.SetMenuOpen(false);
				return;
			}
			case 9:
				GameMessageHub.SendPing();
				AlertBox.ShowNotice();
				GameMenu.SetMenuOpen(false);
				return;
			case 10:
				// Runs only on the profile screen. Elsewhere an alert shows and the menu stays
				// open.
				if (((GameScreen)BaseCanvas.CurrentScreen).Title == "PROFILE_SCREEN")
				{
					GameMenu.ProfileOpen = true;
					HomeScreen.RefreshSavedItems();
					GameMessageHub.SendTick();
					AlertBox.ShowNotice();
					GameMenu.SetMenuOpen(false);
				}
				else
				{
					AlertBox.Show(GameMessageHub.GetText(543));
				}
				return;
			case 11:
			{
				MessageScreen screen = new MessageScreen();
				screen.PushScreen(1, true);
				GameMenu.SetMenuOpen(false);
				return;
			}
			case 12:
			{
				if (FarmScene.FocusedEntity != null)
				{
					int targetId = FarmScene.FocusedEntity.n;
					// Packet 108 with body bytes 9 and 7 followed by the target id. Codes 38, 39
					// and 41 use the same layout with second bytes 14, 15 and 19. A Java exception
					// while writing is swallowed, so the message is still queued; d() is called
					// only after queueing.
					MessageWriter message = new MessageWriter(108);
					try
					{
						message.c().writeByte(9);
						message.c().writeByte(7);
						message.c().writeInt(targetId);
					}
					catch (Exception ex)
					{
						if (!(ex is java.lang.Exception))
						{
							throw;
						}
					}
					GameClient.Outbox.a(message);
					message.d();
				}
				GameMenu.SetMenuOpen(false);
				return;
			}
			case 13:
			{
				if (FarmScene.FocusedEntity != null)
				{
					// Requests by the focused entity's o rather than its numeric id.
					GameMessageHub.SendNameRequest(FarmScene.FocusedEntity.o);
				}
				GameMenu.SetMenuOpen(false);
				return;
			}
			case 14:
				AlertBox.Show(GameMessageHub.GetText(355));
				GameMenu.SetMenuOpen(false);
				return;
			case 15:
			{
				if (FarmScene.FocusedEntity != null)
				{
					GameMessageHub.SendTargetId(FarmScene.FocusedEntity.n);
					AlertBox.ShowNotice();
				}
				GameMenu.SetMenuOpen(false);
				return;
			}
			case 16:
				GameMessageHub.SendTargetId(GameState.CurrentPlayer.Id);
				GameMenu.SetMenuOpen(false);
				return;
			case 17:
			{
				// Same packet shape as code 12 but with second byte 20 and no id.
				MessageWriter message = new MessageWriter(108);
				try
				{
					message.c().writeByte(9);
					message.c().writeByte(20);
				}
				catch (Exception ex)
				{
					if (!(ex is java.lang.Exception))
					{
						throw;
					}
				}
				GameClient.Outbox.a(message);
				message.d();
				GameMenu.SetMenuOpen(false);
				return;
			}
			case 18:
			{
				GameMenu.ProfileOpen = false;
				GameMessageHub.SendTick();
				AlertBox.ShowNotice();
				GameMenu.SetMenuOpen(false);
				return;
			}
			case 19:
			{
				// The store-house submenu clears all four slots and then labels only 0 (code 10),
				// 1 (code 18) and 3 (code 20), so slot 2 stays empty.
				for (int i = 0; i < 4; i++)
				{
					GameMenu.CommandSlots[i].isActive = false;
				}
				GameMenu.CommandSlots[0].SetLabel(new MenuCommand(10, GameMessageHub.GetText(535), this));
				GameMenu.CommandSlots[1].SetLabel(new MenuCommand(18, GameMessageHub.GetText(264), this));
				GameMenu.CommandSlots[3].SetLabel(new MenuCommand(20, "Nhà kho", this));
				MovingSprite.ApplyOffsets(GameMenu.CommandSlots, 2);
				GameMenu.SetMenuOpen(true);
				return;
			}
			case 20:
			{
				ShopScreen screen = new ShopScreen(byte.MaxValue, 1, 4);
				screen.PushScreen(1, true);
				GameMenu.SetMenuOpen(false);
				return;
			}
			case 22:
			{
				MovingSprite[] array = GameMenu.CommandSlots;
				// Kind chooses the menu: 1 actor, 4 animal, 5 shelf, 6 a one-icon feed menu (code
				// 58), and any other kind is cast to ShopItem.
				if (FarmScene.HoveredEntity.Kind == 1)
				{
					// An actor whose z is 0 gets four icons: name lookup, visit, actions and
					// emotion. Any other z gets a text menu built from its ku bits.
					if (((Actor)FarmScene.HoveredEntity).z == 0)
					{
						FarmScene.FocusedEntity = (Actor)FarmScene.HoveredEntity;
						array[0].SetIcon(GameMenu.icons[4], GameMenu.nameLookupCommand);
						array[1].SetIcon(GameMenu.icons[5], GameMenu.targetVisitCommand);
						array[2].SetIcon(GameMenu.icons[11], GameMenu.playerActionsCommand);
						array[3].SetIcon(GameMenu.icons[10], GameMenu.emotionCommand);
						MovingSprite.ApplyOffsets(array, 0);
					}
					else
					{
						FarmScene.FocusedEntity = (Actor)FarmScene.HoveredEntity;
						FarmScene.FocusedEntity.a(true);
						Actor.y.a(FarmScene.FocusedEntity.X);
						for (int i = 0; i < 4; i++)
						{
							array[i].isActive = false;
						}
						// ku bits 1, 2 and 64 fill slots 0, 3 and 2, and slot 1 always opens the
						// code-49 submenu. For example, ku = 65 shows slots 0, 1 and 2 and leaves
						// slot 3 off.
						if ((FarmScene.FocusedEntity.ku & 1) != 0)
						{
							array[0].SetLabel(new MenuCommand(42, GameMessageHub.GetText(516), this));
						}
						if ((FarmScene.FocusedEntity.ku & 2) != 0)
						{
							array[3].SetLabel(new MenuCommand(43, GameMessageHub.GetText(307), this));
						}
						if ((FarmScene.FocusedEntity.ku & 64) != 0)
						{
							array[2].SetLabel(new MenuCommand(48, GameMessageHub.GetText(517), this));
						}
						array[1].SetLabel(new MenuCommand(49, GameMessageHub.GetText(518), this));
						MovingSprite.ApplyOffsets(array, 2);
					}
					GameMenu.SetMenuOpen(true);
					return;
				}
				if (FarmScene.HoveredEntity.Kind == 4)
				{
					Animal animal = (Animal)FarmScene.HoveredEntity;
					// The animal is kept as HeroActor and idled, and code 7 later un-idles it.
					// Slot 0 is always info (code 56). The other commands pack forward from slot 1
					// in the order of Flags bits 1, 8, 2, 4. For example, Flags = 6 puts code 53
					// on slot 1 and code 52 on slot 2.
					FarmScene.HeroActor = animal;
					animal.SetIdle(true);
					for (int j = 0; j < 4; j++)
					{
						array[j].isActive = false;
					}
					int slot = 1;
					array[0].SetLabel(new MenuCommand(56, "Thông tin", this));
					if ((animal.Record.Flags & 1) != 0)
					{
						array[slot].SetLabel(new MenuCommand(50, "Cho ăn", this));
						slot++;
					}
					if ((animal.Record.Flags & 8) != 0)
					{
						array[slot].SetLabel(new MenuCommand(54, "Chọc phá", this));
						slot++;
					}
					if ((animal.Record.Flags & 2) != 0)
					{
						array[slot].SetLabel(new MenuCommand(53, "Bán", this));
						slot++;
					}
					if ((animal.Record.Flags & 4) != 0)
					{
						array[slot].SetLabel(new MenuCommand(52, "Tiêm thuốc bổ", this));
					}
					MovingSprite.ApplyOffsets(array, 2);
					GameMenu.SetMenuOpen(true);
					return;
				}
				if (FarmScene.HoveredEntity.Kind == 5)
				{
					BarnShelf shelf = (BarnShelf)FarmScene.HoveredEntity;
					// A shelf opens the unit picker only when it has items, and the menu itself is
					// not opened.
					if (shelf.items != null && !shelf.items.isEmpty())
					{
						MapScreen.ShowUnitPicker(true, -1);
					}
				}
				else if (FarmScene.HoveredEntity.Kind == 6)
				{
					for (int k = 0; k < 4; k++)
					{
						array[k].isActive = false;
					}
					array[0].SetIcon(GameMenu.icons[6], new MenuCommand(58, "Cho ăn", this));
					MovingSprite.ApplyOffsets(array, 2);
					GameMenu.SetMenuOpen(true);
				}
				else
				{
					FarmScene.HoverItem = (ShopItem)FarmScene.HoveredEntity;
					for (int j = 0; j < 4; j++)
					{
						array[j].isActive = false;
					}
					// State bits 4, 2, 1 and 8 show codes 27, 26, 25 and 28 on slots 0 to 3.
					if ((FarmScene.HoverItem.State & 4) != 0)
					{
						array[0].SetIcon(GameMenu.icons[8], GameMenu.itemActionFourCommand);
					}
					if ((FarmScene.HoverItem.State & 2) != 0)
					{
						array[1].SetIcon(GameMenu.icons[7], GameMenu.itemActionTwoCommand);
					}
					if ((FarmScene.HoverItem.State & 1) != 0)
					{
						array[2].SetIcon(GameMenu.icons[6], GameMenu.itemActionOneCommand);
					}
					if ((FarmScene.HoverItem.State & 8) != 0)
					{
						array[3].SetIcon(GameMenu.icons[9], GameMenu.itemActionEightCommand);
					}
					MovingSprite.ApplyOffsets(array, 0);
					GameMenu.SetMenuOpen(true);
					// Set after SetMenuOpen(true), because that call clears LeftCommand.
					GameMenu.CurrentScreen.LeftCommand = new MenuCommand(29, GameMessageHub.GetText(79), this);
				}
				return;
			}
			case 25:
				if (FarmScene.HoverItem != null)
				{
					// Codes 25 to 28 send the same bit value (1, 2, 4, 8) that revealed them in
					// the State check, keyed by the item's ShopId.
					GameClient.SendChangeRequest(FarmScene.HoverItem.ShopId, (byte)1);
				}
				GameMenu.SetMenuOpen(false);
				return;
			case 26:
				if (FarmScene.HoverItem != null)
				{
					GameClient.SendChangeRequest(FarmScene.HoverItem.ShopId, (byte)2);
				}
				GameMenu.SetMenuOpen(false);
				return;
			case 27:
				if (FarmScene.HoverItem != null)
				{
					GameClient.SendChangeRequest(FarmScene.HoverItem.ShopId, (byte)4);
				}
				GameMenu.SetMenuOpen(false);
				return;
			case 28:
				if (FarmScene.HoverItem != null)
				{
					GameClient.SendChangeRequest(FarmScene.HoverItem.ShopId, (byte)8);
				}
				GameMenu.SetMenuOpen(false);
				return;
			case 29:
				if (FarmScene.HoverItem != null)
				{
					// Shows details and leaves the menu open.
					FarmScene.HoverItem.ShowInfo(true, null, null, null);
				}
				return;
			case 32:
			{
				// First emote page. Slot 2 leads to page code 59, whose slot 2 leads to page code
				// 60.
				GameMenu.CommandSlots[0].SetLabel(GameMenu.emoteOneCommand);
				GameMenu.CommandSlots[1].SetLabel(GameMenu.emoteTwoCommand);
				GameMenu.CommandSlots[2].SetLabel(GameMenu.moreEmotesCommand);
				GameMenu.CommandSlots[3].SetLabel(GameMenu.emoteThreeCommand);
				MovingSprite.ApplyOffsets(GameMenu.CommandSlots, 2);
				GameMenu.SetMenuOpen(true);
				return;
			}
			case 33:
			{
				// Slot 0 is first turned off. It is then labelled as code 12 when the player's Id
				// equals PendingCount, as code 41 when the player is not visible, and otherwise
				// stays off.
				GameMenu.CommandSlots[0].isActive = false;
				if (GameState.CurrentPlayer.Id == GameState.PendingCount)
				{
					GameMenu.CommandSlots[0].SetLabel(GameMenu.ownTargetCommand);
				}
				else if (!GameState.CurrentPlayer.IsVisible)
				{
					GameMenu.CommandSlots[0].SetLabel(GameMenu.thirdTargetCommand);
				}
				GameMenu.CommandSlots[1].SetLabel(GameMenu.firstTargetCommand);
				GameMenu.CommandSlots[2].SetLabel(GameMenu.helpNoticeCommand);
				GameMenu.CommandSlots[3].SetLabel(GameMenu.secondTargetCommand);
				MovingSprite.ApplyOffsets(GameMenu.CommandSlots, 2);
				GameMenu.SetMenuOpen(true);
				return;
			}
			case 35:
				// Codes 35 to 37 and 61 to 67 each pass their own fixed number with true to the
				// player actor, then close.
				Actor.y.a(1, true);
				GameMenu.SetMenuOpen(false);
				return;
			case 36:
				Actor.y.a(2, true);
				GameMenu.SetMenuOpen(false);
				return;
			case 37:
				Actor.y.a(3, true);
				GameMenu.SetMenuOpen(false);
				return;
			case 38:
			{
				if (FarmScene.FocusedEntity != null)
				{
					int targetId = FarmScene.FocusedEntity.n;
					MessageWriter message = new MessageWriter(108);
					try
					{
						message.c().writeByte(9);
						message.c().writeByte(14);
						message.c().writeInt(targetId);
					}
					catch (Exception ex)
					{
						if (!(ex is java.lang.Exception))
						{
							throw;
						}
					}
					GameClient.Outbox.a(message);
					message.d();
				}
				GameMenu.SetMenuOpen(false);
				return;
			}
			case 39:
			{
				if (FarmScene.FocusedEntity != null)
				{
					int targetId = FarmScene.FocusedEntity.n;
					MessageWriter message = new MessageWriter(108);
					try
					{
						message.c().writeByte(9);
						message.c().writeByte(15);
						message.c().writeInt(targetId);
					}
					catch (Exception ex)
					{
						if (!(ex is java.lang.Exception))
						{
							throw;
						}
					}
					GameClient.Outbox.a(message);
					message.d();
				}
				GameMenu.SetMenuOpen(false);
				return;
			}
			case 40:
				if (GameState.CurrentPlayer.IsVisible)
				{
					// Slot 2 depends on state: a PrimaryActionListener when the player is visible,
					// a SecondaryActionListener in scene 32, and otherwise the bow command.
					GameMenu.CommandSlots[2].SetLabel(new MenuCommand("Khác", new PrimaryActionListener(this)));
				}
				else if (FarmScene.SceneId == 32)
				{
					GameMenu.CommandSlots[2].SetLabel(new MenuCommand("Khác", new SecondaryActionListener(this)));
				}
				else
				{
					GameMenu.CommandSlots[2].SetLabel(GameMenu.ShootBowCommand);
				}
				GameMenu.CommandSlots[0].SetLabel(GameMenu.mainScreenCommand);
				GameMenu.CommandSlots[1].SetLabel(GameMenu.homeVisitCommand);
				GameMenu.CommandSlots[3].SetLabel(GameMenu.messagesCommand);
				MovingSprite.ApplyOffsets(GameMenu.CommandSlots, 2);
				GameMenu.SetMenuOpen(true);
				return;
			case 41:
			{
				if (FarmScene.FocusedEntity != null)
				{
					int targetId = FarmScene.FocusedEntity.n;
					MessageWriter message = new MessageWriter(108);
					try
					{
						message.c().writeByte(9);
						message.c().writeByte(19);
						message.c().writeInt(targetId);
					}
					catch (Exception ex)
					{
						if (!(ex is java.lang.Exception))
						{
							throw;
						}
					}
					GameClient.Outbox.a(message);
					message.d();
				}
				GameMenu.SetMenuOpen(false);
				return;
			}
			case 42:
				// Codes 42 to 48 send the ku bit value that revealed them (42 sends 1, up to 48
				// sending 64) with the focused entity's id.
				GameClient.SendChangeRequest(FarmScene.FocusedEntity.n, (byte)1);
				GameMenu.SetMenuOpen(false);
				return;
			case 43:
				GameClient.SendChangeRequest(FarmScene.FocusedEntity.n, (byte)2);
				GameMenu.SetMenuOpen(false);
				return;
			case 44:
				GameClient.SendChangeRequest(FarmScene.FocusedEntity.n, (byte)4);
				GameMenu.SetMenuOpen(false);
				return;
			case 45:
			{
				// When the focused entity's z is 3, code 45 opens the bet screen instead of
				// sending bit 8. Code 49 also shows code 45 for z of 3 even without ku bit 8.
				if (FarmScene.FocusedEntity.z == 3)
				{
					BetScreen screen = new BetScreen();
					screen.PushScreen(1, true);
				}
				else
				{
					GameClient.SendChangeRequest(FarmScene.FocusedEntity.n, (byte)8);
				}
				GameMenu.SetMenuOpen(false);
				return;
			}
			case 46:
				GameClient.SendChangeRequest(FarmScene.FocusedEntity.n, (byte)16);
				GameMenu.SetMenuOpen(false);
				return;
			case 47:
				GameClient.SendChangeRequest(FarmScene.FocusedEntity.n, (byte)32);
				GameMenu.SetMenuOpen(false);
				return;
			case 48:
				GameClient.SendChangeRequest(FarmScene.FocusedEntity.n, (byte)64);
				GameMenu.SetMenuOpen(false);
				return;
			case 49:
			{
				// The action submenu maps ku bits 4, 8 (or z of 3), 16 and 32 to slots 0 to 3.
				for (int i = 0; i < 4; i++)
				{
					GameMenu.CommandSlots[i].isActive = false;
				}
				if ((FarmScene.FocusedEntity.ku & 4) != 0)
				{
					GameMenu.CommandSlots[0].SetLabel(new MenuCommand(44, GameMessageHub.GetText(511), this));
				}
				if ((FarmScene.FocusedEntity.ku & 8) != 0 || FarmScene.FocusedEntity.z == 3)
				{
					GameMenu.CommandSlots[1].SetLabel(new MenuCommand(45, GameMessageHub.GetText(512), this));
				}
				if ((FarmScene.FocusedEntity.ku & 0x10) != 0)
				{
					GameMenu.CommandSlots[2].SetLabel(new MenuCommand(46, GameMessageHub.GetText(70), this));
				}
				if ((FarmScene.FocusedEntity.ku & 0x20) != 0)
				{
					GameMenu.CommandSlots[3].SetLabel(new MenuCommand(47, GameMessageHub.GetText(519), this));
				}
				MovingSprite.ApplyOffsets(GameMenu.CommandSlots, 2);
				GameMenu.SetMenuOpen(true);
				return;
			}
			case 50:
				// Sends only for a hovered animal whose GetKind() is 1; otherwise the menu simply
				// closes.
				if (FarmScene.HoveredEntity != null && FarmScene.HoveredEntity.Kind == 4 && ((Animal)FarmScene.HoveredEntity).GetKind() == 1)
				{
					GameClient.SendPairRequest(GameState.SelectedId, 0);
				}
				GameMenu.SetMenuOpen(false);
				return;
			case 52:
			{
				if (FarmScene.HoveredEntity != null && FarmScene.HoveredEntity.Kind == 4)
				{
					Animal animal = (Animal)FarmScene.HoveredEntity;
					int value = animal.Record.Priority;
					string name = animal.Record.Text;
					MessageWriter message = new MessageWriter(108);
					try
					{
						// Body bytes 4 and 5 (code 54 uses 4 and 15), then the animal record's
						// Priority and Text.
						message.c().writeByte(4);
						message.c().writeByte(5);
						message.c().writeInt(value);
						message.c().writeUTF(name);
					}
					catch (Exception ex)
					{
						if (!(ex is java.lang.Exception))
						{
							throw;
						}
					}
					GameClient.Outbox.a(message);
					message.d();
				}
				GameMenu.SetMenuOpen(false);
				return;
			}
			case 53:
			{
				if (FarmScene.HoveredEntity != null && FarmScene.HoveredEntity.Kind == 4)
				{
					// Only the confirmation text depends on Status being 2. Either way, confirming
					// raises code 57, while this menu closes at once.
					if (((Animal)FarmScene.HoveredEntity).Record.Status == 2)
					{
						AlertBox.ShowWithActions("Bạn muốn bán thú nuôi?", new MenuCommand(57, GameMessageHub.GetText(59), this), MenuCommand.CancelInstance);
					}
					else
					{
						AlertBox.ShowWithActions("Thú chưa trưởng thành, giá bán sẽ rất thấp, bạn có đồng ý không ?", new MenuCommand(57, GameMessageHub.GetText(59), this), MenuCommand.CancelInstance);
					}
				}
				GameMenu.SetMenuOpen(false);
				return;
			}
			case 54:
			{
				if (FarmScene.HoveredEntity != null && FarmScene.HoveredEntity.Kind == 4)
				{
					Animal animal = (Animal)FarmScene.HoveredEntity;
					int value = animal.Record.Priority;
					string name = animal.Record.Text;
					MessageWriter message = new MessageWriter(108);
					try
					{
						message.c().writeByte(4);
						message.c().writeByte(15);
						message.c().writeInt(value);
						message.c().writeUTF(name);
					}
					catch (Exception ex)
					{
						if (!(ex is java.lang.Exception))
						{
							throw;
						}
					}
					GameClient.Outbox.a(message);
					message.d();
				}
				GameMenu.SetMenuOpen(false);
				return;
			}
			case 56:
				if (FarmScene.HoveredEntity != null && FarmScene.HoveredEntity.Kind == 4)
				{
					Animal.ShowInfo((Animal)FarmScene.HoveredEntity);
				}
				GameMenu.SetMenuOpen(false);
				return;
			case 57:
			{
				((GameScreen)BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
				if (FarmScene.HoveredEntity != null && FarmScene.HoveredEntity.Kind == 4)
				{
					string name = ((Animal)FarmScene.HoveredEntity).Record.Text;
					MessageWriter message = new MessageWriter(108);
					try
					{
						message.c().writeByte(4);
						message.c().writeByte(6);
						message.c().writeUTF(name);
					}
					catch (Exception ex)
					{
						if (!(ex is java.lang.Exception))
						{
							throw;
						}
					}
					GameClient.Outbox.a(message);
					message.d();
				}
				return;
			}
			case 58:
				GameClient.SendPairRequest(GameState.SelectedId, 1);
				GameMenu.SetMenuOpen(false);
				return;
			case 59:
				GameMenu.CommandSlots[0].SetLabel(GameMenu.puzzledCommand);
				GameMenu.CommandSlots[1].SetLabel(GameMenu.winkCommand);
				GameMenu.CommandSlots[2].SetLabel(GameMenu.extraEmotesCommand);
				GameMenu.CommandSlots[3].SetLabel(GameMenu.confusedCommand);
				MovingSprite.ApplyOffsets(GameMenu.CommandSlots, 2);
				GameMenu.SetMenuOpen(true);
				return;
			case 60:
				GameMenu.CommandSlots[0].SetLabel(GameMenu.sparkleCommand);
				GameMenu.CommandSlots[1].SetLabel(GameMenu.cheerCommand);
				GameMenu.CommandSlots[2].SetLabel(GameMenu.painCommand);
				GameMenu.CommandSlots[3].SetLabel(GameMenu.sleepCommand);
				MovingSprite.ApplyOffsets(GameMenu.CommandSlots, 2);
				GameMenu.SetMenuOpen(true);
				return;
			case 61:
				Actor.y.a(8, true);
				GameMenu.SetMenuOpen(false);
				return;
			case 62:
				Actor.y.a(9, true);
				GameMenu.SetMenuOpen(false);
				return;
			case 63:
				Actor.y.a(10, true);
				GameMenu.SetMenuOpen(false);
				return;
			case 64:
				Actor.y.a(11, true);
				GameMenu.SetMenuOpen(false);
				return;
			case 65:
				Actor.y.a(12, true);
				GameMenu.SetMenuOpen(false);
				return;
			case 66:
				Actor.y.a(13, true);
				GameMenu.SetMenuOpen(false);
				return;
			case 67:
				Actor.y.a(14, true);
				GameMenu.SetMenuOpen(false);
				return;
			case 68:
			{
				// The menu must close before the fishing keys are set, because SetMenuOpen(false)
				// would overwrite them with the defaults.
				GameMenu.SetMenuOpen(false);
				GameMenu.IsMinigameActive = true;
				Actor actor = Actor.y;
				// ClassInit runs before the scene is built; the new GameScene is stored in the
				// player actor's C, where StopFishing and code 69 look for it.
				GameScene.ClassInit();
				actor.C = new GameScene(Actor.y.X, Actor.y.Y, Actor.y);
				GameMenu.CurrentScreen.LeftCommand = GameMenu.fishListCommand;
				GameMenu.CurrentScreen.MiddleCommand = GameMenu.castLineCommand;
				GameMenu.CurrentScreen.RightCommand = GameMenu.stopFishingCommand;
				return;
			}
			case 69:
				if (Actor.y.C != null)
				{
					// After submitting, the cast key is hidden until ShowCastMenu restores it.
					Actor.y.C.SubmitResult();
					GameMenu.CurrentScreen.MiddleCommand = null;
					GameMenu.CurrentScreen.RightCommand = GameMenu.DefaultRightCommand;
				}
				return;
			case 70:
				GameMenu.StopFishing();
				return;
			case 71:
			{
				if (GameScene.pendingMessages.isEmpty())
				{
					AlertBox.Show(GameMessageHub.GetText(356));
					return;
				}
				java.util.Vector vector = new java.util.Vector();
				// Walks pendingMessages from the last index down, so the list shows the newest
				// first. Each entry's Id becomes the item's Title as a string.
				for (int k = GameScene.pendingMessages.size(); --k >= 0; )
				{
					MenuOption option = (MenuOption)GameScene.pendingMessages.elementAt(k);
					ItemDefinition item = new ItemDefinition();
					item.Title = java.lang.String.valueOf(option.Id);
					item.Caption = option.Title;
					item.Description = option.Caption;
					item.Variant = 1;
					item.IconName = option.Subtitle;
					vector.addElement(item);
				}
				MenuHandler.Instance.ShowSelectableList(0, -1, GameMessageHub.GetText(326), vector, false, false, null, new MenuCommand("", (IDataCallback)null), null);
				return;
			}
			case 72:
				// Same ordering rule as fishing. While D is set, ProcessDirectionKeys forwards
				// each tick to it instead of moving the player.
				GameMenu.SetMenuOpen(false);
				GameMenu.IsMinigameActive = true;
				Actor.y.D = new HintPopup(Actor.y);
				GameMenu.CurrentScreen.LeftCommand = null;
				GameMenu.CurrentScreen.MiddleCommand = GameMenu.ShootCommand;
				GameMenu.CurrentScreen.RightCommand = GameMenu.stopShootingCommand;
				return;
			case 73:
				if (Actor.y.D != null)
				{
					Actor.y.D.Confirm();
				}
				return;
			case 74:
				// Mirrors StopFishing for shooting and also forgets the pending entity.
				GameMenu.IsMinigameActive = false;
				Actor.y.D = null;
				GameMenu.CurrentScreen.RightCommand = GameMenu.DefaultRightCommand;
				GameMenu.CurrentScreen.LeftCommand = GameMenu.DefaultLeftCommand;
				FarmScene.PendingEntity = null;
				return;
			case 80:
				// Closes first. On the public map, if a dialog was dismissed, that dismissal is
				// the whole action and no claim is sent.
				GameMenu.SetMenuOpen(false);
				if (((GameScreen)BaseCanvas.CurrentScreen).Title == MapScreen.PublicMapName && ((MapScreen)BaseCanvas.CurrentScreen).TryDismissDialog())
				{
					return;
				}
				GameClient.SendClaimRequest();
				AlertBox.ShowNotice();
				return;
			case 81:
				// Codes 81 to 84 work only on the player's turn; otherwise a scrolling notice
				// appears and the menu stays open.
				if (!BattleController.IsPlayerTurn)
				{
					ScrollingMessage.ShowMessage("Chưa đến lượt");
				}
				else
				{
					// Passing the turn asks for confirmation, which comes back as code 85.
					AlertBox.ShowWithActions("Bạn muốn bỏ lượt?", new MenuCommand(85, "OK", this), MenuCommand.CancelInstance);
				}
				return;
			case 82:
				if (!BattleController.IsPlayerTurn)
				{
					ScrollingMessage.ShowMessage("Chưa đến lượt");
				}
				else if (Actor.y.F == 0)
				{
					GameClient.SendSpendRequest(GameState.SelectedId, 0);
				}
				else
				{
					GameMenu.BuildSkillMenu();
				}
				return;
			case 83:
				if (!BattleController.IsPlayerTurn)
				{
					ScrollingMessage.ShowMessage("Chưa đến lượt");
				}
				else
				{
					GameMenu.SetMenuOpen(false);
					GameClient.SendSpendRequest(GameState.SelectedId, 0);
					AlertBox.ShowNotice();
				}
				return;
			case 84:
				if (!BattleController.IsPlayerTurn)
				{
					ScrollingMessage.ShowMessage("Chưa đến lượt");
				}
				else
				{
					GameMenu.SetMenuOpen(false);
					GameClient.SendSpendRequest(GameState.SelectedId, Actor.y.F);
					AlertBox.ShowNotice();
				}
				return;
			case 85:
			{
				MessageWriter message = new MessageWriter(108);
				try
				{
					// Body bytes 19 and 4. The menu closes and the confirmation popup is then
					// removed.
					message.c().writeByte(19);
					message.c().writeByte(4);
				}
				catch (Exception ex)
				{
					if (!(ex is java.lang.Exception))
					{
						throw;
					}
				}
				GameClient.Outbox.a(message);
				message.d();
				GameMenu.SetMenuOpen(false);
				((GameScreen)BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
				return;
			}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendMessage(string text)
		{
			Actor.y.a(text);
			// Three exact chat texts scatter animals of kinds 1, 2 and 3 locally before the
			// message is sent.
			if (text == "cuc cu")
			{
				Animal.ScatterKind(1);
			}
			else if (text == "ec ec")
			{
				Animal.ScatterKind(2);
			}
			else if (text == "um bo")
			{
				Animal.ScatterKind(3);
			}
			int receiverId = GameState.SelectedId;
			MessageWriter message = new MessageWriter(108);
			try
			{
				// Body bytes 9 and 6, the selected id, then the text. The line is then added to
				// local history under the player's o.
				message.c().writeByte(9);
				message.c().writeByte(6);
				message.c().writeInt(receiverId);
				message.c().writeUTF(text);
			}
			catch (Exception ex)
			{
				if (!(ex is java.lang.Exception))
				{
					throw;
				}
			}
			GameClient.Outbox.a(message);
			message.d();
			GameMenu.AddMessage(Actor.y.o, text);
			GameScreen screen = (GameScreen)BaseCanvas.CurrentScreen;
			if (screen.Title == "CLASSIC_VIEW")
			{
				((MainScreen)screen).RefreshList();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ClearMessages()
		{
			GameMenu.MessageHistory.removeAllElements();
		}

		public static void SetTouchOrigin(int start, int end)
		{
			// The second argument is stored as the Y origin.
			GameMenu.touchStartX = start;
			GameMenu.touchStartY = end;
		}

		public static void ResetDirectionFlags()
		{
			if (GameMenu.touchStartX != -100)
			{
				// Clears all five flags, index 0 included, so every held direction stops moving
				// the player.
				for (int i = 0; i < 5; i++)
				{
					GameMenu.DirectionFlags[i] = false;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void UpdateDirection(int currentX, int currentY)
		{
			if (GameMenu.touchStartX != -100)
			{
				int num = java.lang.Math.abs(currentX - GameMenu.touchStartX);
				int num2 = java.lang.Math.abs(currentY - GameMenu.touchStartY);
				int previous = GameMenu.lastDirection;
				// The axis with the larger travel wins, and ties count as vertical. For example,
				// origin (100,100) with current (130,110) gives dx 30 > dy 10, moving right, so
				// -4. With current (110,110) the tie gives -2, and at the origin itself it gives
				// -1.
				if (num > num2)
				{
					if (currentX > GameMenu.touchStartX)
					{
						GameMenu.lastDirection = -4;
					}
					else
					{
						GameMenu.lastDirection = -3;
					}
				}
				else if (currentY > GameMenu.touchStartY)
				{
					GameMenu.lastDirection = -2;
				}
				else
				{
					GameMenu.lastDirection = -1;
				}
				// A change of direction releases the old key before pressing the new one, so only
				// one drag direction is held at a time.
				if (previous != GameMenu.lastDirection)
				{
					GameMenu.SetDirectionState(1, previous);
				}
				GameMenu.SetDirectionState(0, GameMenu.lastDirection);
			}
		}

		static GameMenu()
		{
			// Array sizes here fix five direction flags, four slots and thirteen icons. The slot
			// entries stay null until Initialize fills them.
			GameMenu.DirectionFlags = new bool[5];
			GameMenu.DirSlotOne = 1;
			GameMenu.DirSlotTwo = 2;
			GameMenu.DirSlotThree = 3;
			GameMenu.DirSlotFour = 4;
			GameMenu.CommandSlots = new MovingSprite[4];
			GameMenu.icons = new game.platform.IImage[13];
			GameMenu.CurrentScreen = new GameScreen();
			GameMenu.MessageHistory = new java.util.Vector();
			GameMenu.IsMenuOpen = false;
			GameMenu.IsActive = true;
			GameMenu.IsMinigameActive = false;
		}
	}
}
