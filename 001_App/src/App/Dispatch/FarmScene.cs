/*
 * Keeps the whole farm scene in static state: the background images, the decoration sprites, a
 * mixed list of scene entities, a separate list of animals, and a queue of timed interactions.
 * LoadScene and EnterScene set up either a 3x3 grid background or a horizontally scrolling tile
 * strip. Images missing from local storage are requested over the server connection, and
 * OnImageLoaded fills them in and stores them. Each frame, UpdateEntities picks the entity the
 * hero overlaps, sets the middle soft command and expires interactions. The draw methods then
 * render background, entities and overlays inside a camera translate that they always undo. The
 * tile arrays and background flags are guarded by tileLock.
 */
using System;
using game.platform;
using vn.me.core;
using App.Barn;
using App.Dialogs;
using App.Client;
using App.Game.Farm.Messages;
using App.Battle;
using App.Game.Sprites;
using App.Callbacks;
using App.Game.Views;
using App.Effects;
using Net.Connection;
using App.Me.Messaging;
using App.Me.Screens;
using App.Widgets.Animation;
using vn.me.Ui;
using vn.me.Callbacks;

namespace App.Dispatch
{
	public sealed class FarmScene : java.lang.Object
	{
		/// <summary>
		/// Rows of indexes into tileImages, read as signed bytes. LoadScene points this at one of
		/// the Bootstrap tables.
		/// </summary>
		private static byte[][] tileMap;
		/// <summary>
		/// Set to 320 or 384 by LoadScene; it is not read in this class.
		/// </summary>
		public static int SceneWidth;
		/// <summary>
		/// Scroll extent in pixels, 64 per column. For example, a tileMap row of 11 bytes gives
		/// tileColumns 10 and ScrollWidth 640.
		/// </summary>
		public static int ScrollWidth;
		/// <summary>
		/// Row length minus one. DrawTiledBackground never draws past this column.
		/// </summary>
		private static int tileColumns;
		/// <summary>
		/// Built-in asset names, compared without regard to case. Entries 1, 2 and 3 map to
		/// Assets.Images.N, P and O in EnterScene.
		/// </summary>
		private static string[] defaultAssets;
		/// <summary>
		/// Top-left drawing point of each of the nine grid tiles, in row-major order.
		/// </summary>
		private static short[][] tileOffsets;
		private static string backgroundPrefix;
		/// <summary>
		/// Nine slots for the 3x3 grid background drawn by DrawBackground, filled from /bg.dat or
		/// from downloaded images.
		/// </summary>
		private static IImage[] backgroundTiles;
		/// <summary>
		/// Strip tiles indexed by tileMap values. There are 11 slots by default, and scenes 32 and
		/// 35 replace the array with a 12-slot one.
		/// </summary>
		private static IImage[] tileImages;
		/// <summary>
		/// OffsetSprites drawn by DrawOverlays. EnterScene replaces this vector with the one passed
		/// in.
		/// </summary>
		private static java.util.Vector decorations;
		/// <summary>
		/// Mixed IsoTile list. Kind 1 entries are cast to Actor, Kind 2 to ShopItem and Kind 4 to
		/// Animal, and Kind 0 entries are never drawn. The BarnShelf from CreateActorGroup lives
		/// here too.
		/// </summary>
		public static java.util.Vector Entities;
		/// <summary>
		/// Created on first use by QueueActor. While it is null, DrawEntities draws only Entities.
		/// </summary>
		public static java.util.Vector ActorList;
		/// <summary>
		/// Shelf of animals that QueueActor does not put in ActorList. CreateActorGroup also
		/// inserts it into Entities.
		/// </summary>
		public static BarnShelf Actors;
		public static byte SceneId;
		public static int CameraX;
		public static int CameraY;
		/// <summary>
		/// Fixed areas that IsBlockedAt treats as blocked only in scene 29.
		/// </summary>
		private static IsoTile leftGate;
		private static IsoTile rightGate;
		public static Actor FocusedEntity;
		public static Animal HeroActor;
		public static ShopItem HoverItem;
		public static IsoTile HoveredEntity;
		public static IsoTile PendingEntity;
		/// <summary>
		/// Starts true. It is cleared when a scheduled interaction involves an actor whose lb is
		/// set, and set again when an interaction involving the hero expires. DrawHighlights
		/// outlines the hovered entity only while it is true.
		/// </summary>
		public static bool HasPendingDelivery;
		/// <summary>
		/// Preview placement: SetPendingItem puts this item in the scene and remembers the item it
		/// displaced in replacedItem, so ClearPendingItem can restore it.
		/// </summary>
		private static ShopItem pendingItem;
		private static ShopItem replacedItem;
		/// <summary>
		/// MenuState records used as timed interactions: ScrollOffset is the type, Timestamp the
		/// start, Header and Footer the two actors, and Height and Gap the marker position.
		/// </summary>
		private static java.util.Vector interactions;
		public static bool TilesLoaded;
		public static bool BackgroundReady;
		/// <summary>
		/// How many pixels the screen falls short of 320 in each direction; zero on screens of 320
		/// or more.
		/// </summary>
		public static int OffsetX;
		public static int OffsetY;
		private static int hintX;
		private static int hintY;
		/// <summary>
		/// Set by ShowHintOverlay; UpdateEntities hides the hint 30 seconds later.
		/// </summary>
		private static long hintStartTime;
		public static bool ShowHint;
		/// <summary>
		/// Taken by LoadScene and ClearTileImages. C# locks are re-entrant, so LoadScene can call
		/// ClearTileImages while already holding it.
		/// </summary>
		private static object tileLock;

		public static void EmptyHook()
		{
		}

		/// <summary>
		/// Derives layout from screen size. For example, at 240x320 IsBusy is false and OffsetX is
		/// 80 and OffsetY is 0. IsBusy is true only when either side exceeds 320, and ClearBackdrop
		/// then paints the screen black.
		/// </summary>
		public static void UpdateLayoutOffsets()
		{
			MenuHandler.IsBusy = ((BaseCanvas.ScreenWidth <= 320 && BaseCanvas.ScreenHeight <= 320) ? 0 : 1) != 0;
			OffsetX = ((BaseCanvas.ScreenWidth >= 320) ? 0 : (320 - BaseCanvas.ScreenWidth));
			OffsetY = ((BaseCanvas.ScreenHeight >= 320) ? 0 : (320 - BaseCanvas.ScreenHeight));
		}

		/// <summary>
		/// Anchors the hint at the hero, five pixels up, with Y clamped to 100..225; a hero at Y
		/// 300 gives 295, which is clamped to 225.
		/// </summary>
		public static void ShowHintOverlay()
		{
			ShowHint = true;
			hintStartTime = java.lang.System.currentTimeMillis();
			hintX = Actor.y.X;
			hintY = Util.Clamp(Actor.y.Y - 5, 100, 225);
		}

		/// <summary>
		/// The list is created even when animal is null. Animals with a nonzero status, a GetKind
		/// other than 1, or a Kind that is negative after the sbyte cast go to ActorList. All
		/// others go onto the shelf, so Actors must already exist on that path.
		/// </summary>
		public static void QueueActor(Animal animal)
		{
			if (ActorList == null)
			{
				ActorList = new java.util.Vector();
			}
			if (animal == null)
			{
				return;
			}
			if (animal.Record.Status != 0 || animal.GetKind() != 1 || (sbyte)animal.Record.Kind < 0)
			{
				ActorList.addElement(animal);
				return;
			}
			Actors.AddItem(animal);
		}

		/// <summary>
		/// Searches ActorList from the end first, then the shelf items from the end, and returns
		/// the first animal whose Record.Text equals name. C# string equality compares values.
		/// Returns null when neither holds a match.
		/// </summary>
		public static Animal FindActorByName(string name)
		{
			Animal found = null;
			if (ActorList != null)
			{
				for (int i = ActorList.size() - 1; i >= 0; i--)
				{
					Animal animal = (Animal)ActorList.elementAt(i);
					if (animal.Record.Text == name)
					{
						return animal;
					}
				}
			}
			if (Actors != null)
			{
				BarnShelf shelf = Actors;
				Animal match = null;
				if (shelf.items != null && !shelf.items.isEmpty())
				{
					for (int i = shelf.items.size() - 1; i >= 0; i--)
					{
						if (((Animal)shelf.items.elementAt(i)).Record.Text == name)
						{
							match = (Animal)shelf.items.elementAt(i);
							break;
						}
					}
				}
				found = match;
			}
			return found;
		}

		/// <summary>
		/// Under tileLock, clears both background flags and the decorations, then loads one of two
		/// styles. Scenes 1, 29, 2 and 27 use the 3x3 grid and set TilesLoaded. Scenes 28 and 30 to
		/// 35 use the tile strip and set BackgroundReady. Any other id leaves both flags false, so
		/// neither background is drawn.
		/// </summary>
		public static void LoadScene(byte sceneId)
		{
			lock (tileLock)
			{
				TilesLoaded = false;
				BackgroundReady = false;
				SceneId = sceneId;
				decorations.removeAllElements();
				switch (sceneId)
				{
				case 1:
				case 29:
					ClearTileImages();
					// Images 22..30 of /bg.dat fill grid slots 0..8.
					for (int i = 22; i <= 30; i++)
					{
						backgroundTiles[i - 22] = ImageLoader.a("/bg.dat", i);
					}
					SceneWidth = 320;
					TilesLoaded = true;
					break;
				case 2:
					ClearTileImages();
					for (int i = 12; i <= 20; i++)
					{
						backgroundTiles[i - 12] = ImageLoader.a("/bg.dat", i);
					}
					SceneWidth = 320;
					TilesLoaded = true;
					break;
				case 27:
					ClearTileImages();
					for (int i = 2; i <= 10; i++)
					{
						backgroundTiles[i - 2] = ImageLoader.a("/bg.dat", i);
					}
					OffsetSprite sprite;
					(sprite = new OffsetSprite(82, 96)).Image = Assets.Images.N;
					decorations.addElement(sprite);
					(sprite = new OffsetSprite(290, 265)).Image = Assets.Images.O;
					decorations.addElement(sprite);
					(sprite = new OffsetSprite(39, 281)).Image = Assets.Images.P;
					decorations.addElement(sprite);
					SceneWidth = 320;
					TilesLoaded = true;
					break;
				case 28:
					ClearBackgroundTiles();
					for (int i = 31; i <= 41; i++)
					{
						tileImages[i - 31] = ImageLoader.a("/bg.dat", i);
					}
					// For example, with a 16-byte row, tileColumns is 15 and ScrollWidth is 960.
					tileColumns = (tileMap = Bootstrap.mm)[0].Length - 1;
					SceneWidth = 384;
					ScrollWidth = tileColumns << 6;
					BackgroundReady = true;
					break;
				case 30:
				case 31:
				case 33:
				case 34:
					ClearBackgroundTiles();
					for (int i = 31; i <= 41; i++)
					{
						tileImages[i - 31] = ImageLoader.a("/bg.dat", i);
					}
					tileColumns = (tileMap = Bootstrap.mm)[0].Length - 1;
					SceneWidth = 384;
					ScrollWidth = tileColumns << 6;
					BackgroundReady = true;
					break;
				case 32:
					ClearBackgroundTiles();
					// A new 12-slot array, because images 31..42 are twelve. Later scenes that
					// write 11 images reuse whatever array is current.
					tileImages = new IImage[12];
					for (int i = 31; i <= 42; i++)
					{
						tileImages[i - 31] = ImageLoader.a("/bg.dat", i);
					}
					tileColumns = (tileMap = Bootstrap.mn)[0].Length - 1;
					SceneWidth = 384;
					ScrollWidth = tileColumns << 6;
					BackgroundReady = true;
					break;
				case 35:
					ClearBackgroundTiles();
					tileImages = new IImage[12];
					for (int i = 31; i <= 42; i++)
					{
						tileImages[i - 31] = ImageLoader.a("/bg.dat", i);
					}
					tileColumns = (tileMap = Bootstrap.mo)[0].Length - 1;
					SceneWidth = 320;
					ScrollWidth = tileColumns << 6;
					BackgroundReady = true;
					break;
				}
				// Scenes 32 and 34 call Bootstrap.mq after loading. SyncEntities does the same for
				// scenes 30 to 34.
				if (sceneId == 32 || sceneId == 34)
				{
					Bootstrap.mq();
				}
			}
		}

		/// <summary>
		/// The caller's vector becomes the decorations itself. count is taken before a house may be
		/// appended, so the loop below never touches the appended house and it keeps image N.
		/// </summary>
		public static void EnterScene(byte sceneId, string prefix, java.util.Vector items)
		{
			int count = items.size();
			backgroundPrefix = prefix;
			decorations = items;
			if (sceneId == 27)
			{
				bool hasHouse = false;
				for (int i = decorations.size() - 1; i >= 0; i--)
				{
					if (((OffsetSprite)decorations.elementAt(i)).Kind == 1)
					{
						hasHouse = true;
						break;
					}
				}
				if (!hasHouse)
				{
					OffsetSprite house;
					(house = new OffsetSprite(82, 96)).Kind = 1;
					house.Image = Assets.Images.N;
					decorations.addElement(house);
				}
			}
			// A custom prefix loads nine grid tiles named prefix + "," + number + ".png". For
			// scene 29 the base is 18, so "p" yields "p,18.png" through "p,26.png". Local lookups
			// use the trimmed key, but requests use the full key, which OnImageLoaded later
			// matches.
			if (!IsDefaultAsset(backgroundPrefix))
			{
				int tileBase = GetTileBase(sceneId);
				for (int i = 0; i < 9; i++)
				{
					string key = backgroundPrefix + "," + (i + tileBase) + ".png";
					IImage image = GameClient.LoadImage(TrimKey(key));
					if (image == null)
					{
						RequestImage(key);
					}
					else
					{
						backgroundTiles[i] = image;
					}
				}
			}
			for (int i = 0; i < count; i++)
			{
				OffsetSprite sprite = (OffsetSprite)decorations.elementAt(i);
				// Custom labels follow the same local-then-request path. When a request is sent,
				// the sprite keeps its current image until OnImageLoaded sets one.
				if (!IsDefaultAsset(sprite.Label))
				{
					IImage image = GameClient.LoadImage(TrimKey(sprite.Label));
					if (image == null)
					{
						RequestImage(sprite.Label);
						continue;
					}
					sprite.Image = image;
				}
				else
				{
					// Default labels map by defaultAssets index: 1 to N, 2 to P, 3 to O. Entry 0
					// gives a null image, which DrawOverlays skips.
					string label = sprite.Label.ToLowerInvariant();
					sprite.Image = label == defaultAssets[1].ToLowerInvariant() ? Assets.Images.N
						: label == defaultAssets[2].ToLowerInvariant() ? Assets.Images.P
						: label == defaultAssets[3].ToLowerInvariant() ? Assets.Images.O
						: null;
				}
			}
			SceneId = sceneId;
		}

		/// <summary>
		/// In lowPowerMode the lookup goes to MapScreen. Otherwise it returns the last Kind 1
		/// entity whose n equals id, or null.
		/// </summary>
		public static Actor FindFarmEntityById(int id)
		{
			if (MapScreen.lowPowerMode)
			{
				return MapScreen.FindActorById(id);
			}
			for (int i = Entities.size() - 1; i >= 0; i--)
			{
				IsoTile entity = (IsoTile)Entities.elementAt(i);
				if (entity.Kind == 1 && ((Actor)entity).n == id)
				{
					return (Actor)entity;
				}
			}
			return null;
		}

		/// <summary>
		/// Queues an interaction that UpdateEntities finishes and DrawEntities renders. Type 1
		/// stores x,y as the marker position and clears s on both actors. Type 2 calls a(X) and
		/// a(4, false) on the first actor, and also on the second when flags is 1. Entries of any
		/// other type are never removed by UpdateEntities. Both actors must be non-null.
		/// </summary>
		public static void ScheduleInteraction(int type, int x, int y, Actor first, Actor second, byte flags)
		{
			MenuState entry;
			(entry = new MenuState()).ScrollOffset = type;
			entry.Timestamp = java.lang.System.currentTimeMillis();
			entry.Header = first;
			entry.Footer = second;
			entry.Flags = flags;
			// Either actor having lb set turns off HasPendingDelivery and the game menu.
			// UpdateEntities turns them back on only when the hero is one of the two actors.
			if (entry.Header.lb || entry.Footer.lb)
			{
				HasPendingDelivery = false;
				GameMenu.IsActive = false;
			}
			if (type == 1)
			{
				entry.Height = x;
				entry.Gap = y;
				first.s = false;
				second.s = false;
			}
			else if (type == 2)
			{
				first.a(second.X);
				first.a(4, false);
				if (flags == 1)
				{
					second.a(first.X);
					second.a(4, false);
				}
			}
			interactions.addElement(entry);
		}

		/// <summary>
		/// Finds the last Kind 2 entity with the given ShopId and attaches a stopped Tooltip to it.
		/// The icon is Actor.kv[0] when withIcon is 1 and kv exists. Nothing happens when there is
		/// no match.
		/// </summary>
		public static void ShowCharacterDialog(int shopId, int withIcon, string text)
		{
			if (Entities != null)
			{
				for (int i = Entities.size() - 1; i >= 0; i--)
				{
					IsoTile entity = (IsoTile)Entities.elementAt(i);
					if (entity.Kind == 2 && ((ShopItem)entity).ShopId == shopId)
					{
						IImage icon = null;
						if (withIcon == 1 && Actor.kv != null)
						{
							icon = Actor.kv[0];
						}
						Tooltip tooltip;
						(tooltip = new Tooltip(entity, text, icon, (SpriteStrip)null)).Stop();
						GameScreen.Animations.addElement(tooltip);
						return;
					}
				}
			}
		}

		/// <summary>
		/// In lowPowerMode, MapScreen spawns the actor instead. An actor whose n is already present
		/// is not added again. Only when the incoming z is 0 is the existing actor moved to the new
		/// X, Y and kz.
		/// </summary>
		public static void AddFarmEntity(Actor actor, bool keepPosition)
		{
			if (MapScreen.lowPowerMode)
			{
				MapScreen.SpawnActor(actor);
				return;
			}
			for (int i = Entities.size() - 1; i >= 0; i--)
			{
				IsoTile entity = (IsoTile)Entities.elementAt(i);
				if (entity.Kind == 1 && ((Actor)entity).n == actor.n)
				{
					if (actor.z == 0)
					{
						Actor existing;
						(existing = (Actor)entity).X = actor.X;
						existing.Y = actor.Y;
						existing.kz = actor.kz;
					}
					return;
				}
			}
			if (!keepPosition)
			{
				// Unless keepPosition is set, scene 29 places X at 70 + NextIndex(180) and Y at
				// 175 + NextIndex(40). Other scenes do this only for actors with z 0, at 120 +
				// NextIndex(400) and 120 + NextIndex(60). Facing kz is -1 when NextIndex(100) is
				// 50 or less, else 1.
				if (SceneId == 29)
				{
					actor.X = 70 + Util.NextIndex(180);
					actor.Y = 175 + Util.NextIndex(40);
					actor.kz = ((Util.NextIndex(100) <= 50) ? -1 : 1);
				}
				else if (actor.z == 0)
				{
					actor.X = 120 + Util.NextIndex(400);
					actor.Y = 120 + Util.NextIndex(60);
					actor.kz = ((Util.NextIndex(100) <= 50) ? -1 : 1);
				}
			}
			actor.a();
			// With battle effects on, the position is fixed. An actor without lb goes to X 230
			// facing -1, and one with lb goes to X 90 facing 1.
			if (BattleController.EffectsEnabled)
			{
				actor.X = 160;
				actor.Y = 180;
				actor.X += 70 * ((!actor.lb) ? 1 : -1);
				actor.kz = ((actor.X >= 160) ? -1 : 1);
			}
			Entities.addElement(actor);
			actor.s = true;
			// Adding the current player's own actor passes it to Actor.a(actor), closes the menu
			// and activates it.
			if (actor.n == GameState.CurrentPlayer.Id)
			{
				Actor.a(actor);
				GameMenu.SetMenuOpen(false);
				GameMenu.IsActive = true;
			}
			if (actor.n == GameState.PendingCount)
			{
				GameState.ActiveView = actor;
			}
		}

		/// <summary>
		/// Keeps at most one ShopItem per Category slot by replacing the last entity in that
		/// category in place. Otherwise the item is appended.
		/// </summary>
		public static void AddOrReplaceItem(ShopItem item)
		{
			for (int i = Entities.size() - 1; i >= 0; i--)
			{
				IsoTile entity = (IsoTile)Entities.elementAt(i);
				if (entity.Kind == 2 && ((ShopItem)entity).Category == item.Category)
				{
					Entities.setElementAt(item, i);
					return;
				}
			}
			Entities.addElement(item);
		}

		/// <summary>
		/// The first pass swaps in an incoming ShopItem with the same ShopId and drops any current
		/// item that is not itself in items. When a swapped-in slot is dropped this way, the second
		/// pass appends the incoming item again. Every element of items is cast to ShopItem in the
		/// second pass.
		/// </summary>
		public static void SyncEntities(java.util.Vector items)
		{
			for (int i = Entities.size() - 1; i >= 0; i--)
			{
				if (((IsoTile)Entities.elementAt(i)).Kind == 2)
				{
					ShopItem current = (ShopItem)Entities.elementAt(i);
					for (int j = items.size() - 1; j >= 0; j--)
					{
						if (((IsoTile)items.elementAt(j)).Kind == 2)
						{
							ShopItem incoming = (ShopItem)items.elementAt(j);
							if (incoming.ShopId == current.ShopId)
							{
								Entities.setElementAt(incoming, i);
								break;
							}
						}
					}
					if (!items.contains(current))
					{
						Entities.removeElementAt(i);
					}
				}
			}
			for (int i = items.size() - 1; i >= 0; i--)
			{
				ShopItem item = (ShopItem)items.elementAt(i);
				// Category -1 items become Actors. ShopId -10002 gives kind 1, -10003 gives kind
				// 3, -10004 gives kind 4, and any other gives kind 2. The start point comes from
				// Actor.kr[kw][kt] plus -10 + NextIndex(20) on each axis, with kw forced to 1 for
				// kinds 3 and 4. AddFarmEntity may still replace this point because keepPosition
				// is false.
				if (item.Category == -1)
				{
					int kind = 2;
					if (item.ShopId == -10002)
					{
						kind = 1;
					}
					else if (item.ShopId == -10003)
					{
						kind = 3;
					}
					else if (item.ShopId == -10004)
					{
						kind = 4;
					}
					Actor.lc();
					Actor actor;
					(actor = new Actor(item.ShopId, kind)).o = item.Name;
					actor.ku = (byte)item.State;
					actor.kt = Util.NextIndex(Actor.kr.Length);
					if (kind == 3 || kind == 4)
					{
						actor.kw = 1;
					}
					int posX = Actor.kr[actor.kw][actor.kt][0] - 10 + Util.NextIndex(20);
					actor.w = posX;
					actor.X = posX;
					int posY = Actor.kr[actor.kw][actor.kt][1] - 10 + Util.NextIndex(20);
					actor.x = posY;
					actor.Y = posY;
					AddFarmEntity(actor, false);
				}
				else if (!Entities.contains(item))
				{
					Entities.addElement(item);
				}
			}
			if (SceneId == 30 || SceneId == 31 || SceneId == 32 || SceneId == 33 || SceneId == 34)
			{
				Bootstrap.mq();
			}
		}

		/// <summary>
		/// In lowPowerMode, MapScreen removes the actor. Otherwise every Kind 1 entity with this n
		/// is removed; walking from the end keeps the indexes valid.
		/// </summary>
		public static void RemoveFarmEntityById(int id)
		{
			if (MapScreen.lowPowerMode)
			{
				MapScreen.RemoveActor(id);
				return;
			}
			for (int i = Entities.size() - 1; i >= 0; i--)
			{
				IsoTile entity = (IsoTile)Entities.elementAt(i);
				if (entity.Kind == 1 && ((Actor)entity).n == id)
				{
					Entities.removeElementAt(i);
				}
			}
		}

		/// <summary>
		/// Replaces the ActorList entry with the same Record.Text and calls ApplyCare with the
		/// status minus one. It searches ActorList only, not the shelf. notifyAll wakes threads
		/// waiting on Animal.syncLock whether or not a match was found.
		/// </summary>
		public static void UpdateActor(Animal animal)
		{
			if (animal != null && ActorList != null)
			{
				lock (Animal.syncLock)
				{
					for (int i = ActorList.size() - 1; i >= 0; i--)
					{
						if (((Animal)ActorList.elementAt(i)).Record.Text == animal.Record.Text)
						{
							ActorList.setElementAt(animal, i);
							Animal.ApplyCare(animal.GetKind(), (byte)(animal.Record.Status - 1), (byte)animal.Record.Kind);
							break;
						}
					}
					java.lang.Object.instancehelper_notifyAll(Animal.syncLock);
				}
			}
		}

		/// <summary>
		/// Removes the first match from the end of ActorList, passing the unchanged status to
		/// ApplyCare. The shelf is tried only when ActorList exists and held no match.
		/// </summary>
		public static void RemoveActorByName(string name)
		{
			if (ActorList != null)
			{
				for (int i = ActorList.size() - 1; i >= 0; i--)
				{
					Animal animal = (Animal)ActorList.elementAt(i);
					if (animal.Record.Text == name)
					{
						ActorList.removeElementAt(i);
						Animal.ApplyCare(animal.GetKind(), (byte)animal.Record.Status, (byte)animal.Record.Kind);
						return;
					}
				}
				if (Actors != null)
				{
					Actors.RemoveByName(name);
				}
			}
		}

		public static void SendPlacementPacket(int ownerId, int actorId)
		{
			// SelectedId must be negative, and its quotient by 10000, truncated toward zero, must
			// equal ownerId. For example, -30005 gives -3, which matches ownerId -3.
			if (GameState.SelectedId < 0 && GameState.SelectedId / 10000 == ownerId)
			{
				Actor actor;
				if ((actor = FindFarmEntityById(actorId)) != null)
				{
					if (!MapScreen.lowPowerMode)
					{
						// Message 108 carries the bytes 9 and 101, then ownerId, actorId and a
						// zero byte. A write exception is swallowed, and the message is still
						// queued and then d() is called.
						MessageWriter message = new MessageWriter(108);
						try
						{
							message.c().writeByte(9);
							message.c().writeByte(101);
							message.c().writeInt(ownerId);
							message.c().writeInt(actorId);
							message.c().writeByte(0);
						}
						catch (Exception)
						{
						}
						GameClient.Outbox.a(message);
						message.d();
					}
				}
			}
		}

		/// <summary>
		/// Empties both actor containers while keeping the objects themselves.
		/// </summary>
		public static void ClearActors()
		{
			if (ActorList != null)
			{
				ActorList.removeAllElements();
			}
			if (Actors != null)
			{
				BarnShelf shelf;
				if ((shelf = Actors).items != null)
				{
					shelf.items.removeAllElements();
				}
			}
		}

		/// <summary>
		/// This also removes the BarnShelf from Entities. Actors still points to it, but it is no
		/// longer drawn or updated until CreateActorGroup runs again.
		/// </summary>
		public static void ClearEntities()
		{
			Entities.removeAllElements();
			Bootstrap.ml = false;
		}

		/// <summary>
		/// Returns the last Kind 1 entity that is not the current player, or null.
		/// </summary>
		public static Actor FindAvailableFarmEntity()
		{
			for (int i = Entities.size() - 1; i >= 0; i--)
			{
				IsoTile entity = (IsoTile)Entities.elementAt(i);
				if (entity.Kind == 1 && ((Actor)entity).n != GameState.CurrentPlayer.Id)
				{
					return (Actor)entity;
				}
			}
			return null;
		}

		/// <summary>
		/// Each call adds another shelf to Entities.
		/// </summary>
		public static void CreateActorGroup()
		{
			Actors = new BarnShelf();
			Entities.addElement(Actors);
		}

		public static void SetCameraOffset(int x, int y)
		{
			CameraX = x;
			CameraY = y;
		}

		public static void ConfigureDisplay(GameScreen screen)
		{
			screen.IsPaused = true;
			screen.DefaultFont = Assets.TextPainter;
		}

		/// <summary>
		/// Draws the grid only after LoadScene or EnterScene has set TilesLoaded. For example, row
		/// 1, column 2 is index 5, drawn at (213, 107). Highlights share the camera translate,
		/// which is undone afterwards.
		/// </summary>
		public static void DrawBackground()
		{
			if (TilesLoaded)
			{
				BaseCanvas.Graphics.translate(CameraX, CameraY);
				for (int row = 0; row < 3; row++)
				{
					for (int col = 0; col < 3; col++)
					{
						int index = row * 3 + col;
						BaseCanvas.Graphics.drawImage(backgroundTiles[index], tileOffsets[index][0], tileOffsets[index][1], 0);
					}
				}
				DrawHighlights();
				BaseCanvas.Graphics.translate(-CameraX, -CameraY);
			}
		}

		/// <summary>
		/// Walks decorations from the end and skips sprites that have no image yet.
		/// </summary>
		public static void DrawOverlays()
		{
			BaseCanvas.Graphics.translate(CameraX, CameraY);
			for (int i = decorations.size() - 1; i >= 0; i--)
			{
				OffsetSprite sprite;
				if ((sprite = (OffsetSprite)decorations.elementAt(i)).Image != null)
				{
					BaseCanvas.Graphics.drawImage(sprite.Image, sprite.X, sprite.Y, 33);
				}
			}
			BaseCanvas.Graphics.translate(-CameraX, -CameraY);
		}

		public static void ClearBackdrop()
		{
			if (MenuHandler.IsBusy)
			{
				BaseCanvas.Graphics.setColor(0);
				BaseCanvas.Graphics.fillRect(0, 0, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight);
			}
		}

		public static void ResetScene()
		{
			ClearBackgroundTiles();
			ClearTileImages();
			ClearEntities();
		}

		/// <summary>
		/// In scene 29 the two gate areas block. Elsewhere, any entity other than Kind 1 or Kind 4
		/// blocks where it contains the point.
		/// </summary>
		public static bool IsBlockedAt(int x, int y)
		{
			if (SceneId == 29 && (leftGate.Contains(x, y) || rightGate.Contains(x, y)))
			{
				return true;
			}
			for (int i = Entities.size() - 1; i >= 0; i--)
			{
				IsoTile entity = (IsoTile)Entities.elementAt(i);
				if (entity.Kind != 1 && entity.Kind != 4 && entity.Contains(x, y))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Tries nine points along the line toward (160, 160) in tenths of the distance. For
		/// example, from (60, 260) the steps are +10 and -10, giving (70, 250) first. From x 155
		/// the step is 0, so only Y moves. If every point is blocked, it returns (160, 160).
		/// </summary>
		public static int[] FindFreePosition(int x, int y)
		{
			int stepX = (160 - x) / 10;
			int stepY = (160 - y) / 10;
			for (int step = 1; step < 10; step++)
			{
				int candidateX = x + stepX * step;
				int candidateY = y + stepY * step;
				if (!IsBlockedAt(candidateX, candidateY))
				{
					return new int[] { candidateX, candidateY };
				}
			}
			return new int[] { 160, 160 };
		}

		public static bool IsEditMode()
		{
			return false;
		}

		/// <summary>
		/// Per-frame update that calls OnTap on every entity and animal. The hovered entity is the
		/// first one found from the end, excluding the hero, that contains the hero's centre or one
		/// of the four points offset by HalfHeight horizontally or HalfWidth vertically. Entities
		/// are checked before ActorList, so an entity wins over an animal.
		/// </summary>
		public static void UpdateEntities()
		{
			long now = java.lang.System.currentTimeMillis();
			IsoTile nearest = null;
			Actor hero = Actor.y;
			for (int i = Entities.size() - 1; i >= 0; i--)
			{
				IsoTile entity;
				(entity = (IsoTile)Entities.elementAt(i)).OnTap();
				if (nearest == null && entity != Actor.y)
				{
					if (entity.Contains(hero.X, hero.Y) || entity.Contains(hero.X - hero.HalfHeight, hero.Y) || entity.Contains(hero.X + hero.HalfHeight, hero.Y) || entity.Contains(hero.X, hero.Y - hero.HalfWidth) || entity.Contains(hero.X, hero.Y + hero.HalfWidth))
					{
						nearest = entity;
					}
				}
			}
			if (ActorList != null)
			{
				for (int i = ActorList.size() - 1; i >= 0; i--)
				{
					IsoTile entity;
					(entity = (IsoTile)ActorList.elementAt(i)).OnTap();
					if (nearest == null)
					{
						if (entity.Contains(hero.X, hero.Y) || entity.Contains(hero.X - hero.HalfHeight, hero.Y) || entity.Contains(hero.X + hero.HalfHeight, hero.Y) || entity.Contains(hero.X, hero.Y - hero.HalfWidth) || entity.Contains(hero.X, hero.Y + hero.HalfWidth))
						{
							nearest = entity;
						}
					}
				}
			}
			if (!BattleController.EffectsEnabled)
			{
				HoveredEntity = nearest;
				MenuCommand command = null;
				// With the menu active, an entity of any Kind except 3 gets ItemMenuCommand. In
				// lowPowerMode only Kind 2 gets it, and other kinds leave the command null. With
				// nothing hovered, or a Kind 3 entity hovered, the command is ProfileMenuCommand.
				// An entity's own Command overrides all of these.
				if (GameMenu.IsActive)
				{
					if (HoveredEntity != null && HoveredEntity.Kind != 3)
					{
						if (MapScreen.lowPowerMode)
						{
							if (HoveredEntity.Kind == 2)
							{
								command = GameMenu.ItemMenuCommand;
							}
						}
						else
						{
							command = GameMenu.ItemMenuCommand;
						}
					}
					else
					{
						command = GameMenu.ProfileMenuCommand;
					}
					if (HoveredEntity != null && HoveredEntity.Command != null)
					{
						command = HoveredEntity.Command;
					}
				}
				// A null command clears the middle soft key as long as no menu or minigame is
				// open.
				if (!GameMenu.IsMenuOpen && !GameMenu.IsMinigameActive)
				{
					((GameScreen)(object)BaseCanvas.CurrentScreen).MiddleCommand = command;
				}
			}
			else if (!GameMenu.IsMenuOpen)
			{
				((GameScreen)(object)BaseCanvas.CurrentScreen).MiddleCommand = BattleController.ActiveMenu;
			}
			// Type 1 entries finish after 3 seconds, restoring s and calling a(1) and a(5). Type 2
			// entries finish after 2 seconds, with a(6) on both actors when flags is 1, else a(7)
			// on the first. Other types stay queued.
			for (int i = interactions.size() - 1; i >= 0; i--)
			{
				MenuState entry = (MenuState)interactions.elementAt(i);
				if (entry.ScrollOffset == 1)
				{
					if (now - entry.Timestamp <= 3000L)
					{
						continue;
					}
					entry.Header.s = true;
					entry.Footer.s = true;
					entry.Header.a(1, false);
					entry.Footer.a(5, false);
				}
				else if (entry.ScrollOffset == 2)
				{
					if (now - entry.Timestamp <= 2000L)
					{
						continue;
					}
					if (entry.Flags == 1)
					{
						entry.Header.a(6, false);
						entry.Footer.a(6, false);
					}
					else
					{
						entry.Header.a(7, false);
					}
				}
				else
				{
					continue;
				}
				if (entry.Header == Actor.y || entry.Footer == Actor.y)
				{
					HasPendingDelivery = true;
					GameMenu.IsActive = true;
				}
				interactions.removeElementAt(i);
			}
			if (now - hintStartTime > 30000L)
			{
				ShowHint = false;
			}
		}

		/// <summary>
		/// Blinks an icon at the top right while the selected id is the player's own and the menu
		/// is hidden. Each phase lasts two frames, and phases 6 to 14 are visible, so the icon
		/// shows 18 of every 30 frames.
		/// </summary>
		public static void DrawHarvestIndicator()
		{
			if (GameState.SelectedId == GameState.CurrentPlayer.Id && MenuHandler.Instance.IsHidden)
			{
				int phase = (BaseCanvas.FrameCount >> 1) % 15;
				if (phase > 5)
				{
					BaseCanvas.Graphics.drawImage(Assets.Images.pb, BaseCanvas.ScreenWidth - Assets.Images.pb.getWidth() - Theme.IconPadding, 35, 0);
				}
			}
		}

		/// <summary>
		/// SortByDepth moves larger Bottom values to lower indexes, so drawing from the end paints
		/// farther items first. The single-list path ignores index exceptions for each element.
		/// </summary>
		public static void DrawEntities()
		{
			BaseCanvas.Graphics.translate(CameraX, CameraY);
			if (ActorList == null)
			{
				SortByDepth(Entities);
				for (int i = Entities.size() - 1; i >= 0; i--)
				{
					try
					{
						IsoTile entity;
						if ((entity = (IsoTile)Entities.elementAt(i)).Kind != 0)
						{
							entity.DrawImage();
						}
					}
					catch (IndexOutOfRangeException)
					{
					}
					catch (java.lang.ArrayIndexOutOfBoundsException)
					{
					}
				}
			}
			else
			{
				SortByDepth(Entities);
				SortByDepth(ActorList);
				int entityIndex = Entities.size() - 1;
				int actorIndex = ActorList.size() - 1;
				// Merges the two sorted lists, drawing whichever has the smaller Bottom first; on
				// a tie the animal is drawn first. Kind 0 entities use up their turn without being
				// drawn.
				while (entityIndex >= 0 && actorIndex >= 0)
				{
					IsoTile entity = (IsoTile)Entities.elementAt(entityIndex);
					IsoTile actor = (IsoTile)ActorList.elementAt(actorIndex);
					if (entity.Bottom < actor.Bottom)
					{
						entityIndex--;
						if (entity.Kind != 0)
						{
							entity.DrawImage();
						}
					}
					else
					{
						actorIndex--;
						actor.DrawImage();
					}
				}
				for (int i = entityIndex; i >= 0; i--)
				{
					IsoTile entity;
					if ((entity = (IsoTile)Entities.elementAt(i)).Kind != 0)
					{
						entity.DrawImage();
					}
				}
				for (int i = actorIndex; i >= 0; i--)
				{
					((IsoTile)ActorList.elementAt(i)).DrawImage();
				}
			}
			// Each type 1 interaction shows a two-frame marker at its stored point, switching
			// frames every four frames.
			for (int i = interactions.size() - 1; i >= 0; i--)
			{
				MenuState entry;
				if ((entry = (MenuState)interactions.elementAt(i)).ScrollOffset == 1)
				{
					int frame = (BaseCanvas.FrameCount >> 2) % 2;
					BaseCanvas.Graphics.drawImage(Actor.g[0][frame], entry.Height, entry.Gap, 33);
				}
			}
			BaseCanvas.Graphics.translate(-CameraX, -CameraY);
		}

		/// <summary>
		/// Clears the references only. A pending preview item stays in Entities, and
		/// ClearPendingItem can no longer restore the item it replaced.
		/// </summary>
		public static void ResetSelections()
		{
			FocusedEntity = null;
			HoverItem = null;
			HoveredEntity = null;
			PendingEntity = null;
			pendingItem = null;
			replacedItem = null;
		}

		/// <summary>
		/// Scrolls by 64-pixel columns. For example, with CameraX -150, C#'s remainder gives a
		/// shift of -22 and the first column is 2, so column 2 lands at screen x -22. Columns drawn
		/// are screen width / 64 + 2, cut at tileColumns. There are six rows.
		/// </summary>
		public static void DrawTiledBackground()
		{
			if (BackgroundReady)
			{
				BaseCanvas.Graphics.translate(CameraX % 64, CameraY);
				int firstColumn = -CameraX >> 6;
				int columns = (BaseCanvas.ScreenWidth >> 6) + 2;
				if (firstColumn + columns > tileColumns)
				{
					columns = tileColumns - firstColumn;
				}
				for (int row = 0; row < 6; row++)
				{
					for (int col = 0; col < columns; col++)
					{
						BaseCanvas.Graphics.drawImage(tileImages[(sbyte)tileMap[row][col + firstColumn]], col << 6, row << 6, 0);
					}
				}
				// Undoes the column shift, then applies the full camera so that highlights and the
				// three hint images use scene coordinates.
				BaseCanvas.Graphics.translate(-CameraX % 64, -CameraY);
				BaseCanvas.Graphics.translate(CameraX, CameraY);
				DrawHighlights();
				if (ShowHint)
				{
					BaseCanvas.Graphics.setColor(16711680);
					BaseCanvas.Graphics.drawImage(Animal.AlertSheet, hintX, hintY, 17);
					BaseCanvas.Graphics.drawImage(Animal.AlertSheet, hintX + 20, hintY, 17);
					BaseCanvas.Graphics.drawImage(Animal.AlertSheet, hintX + 7, hintY - 20, 17);
				}
				BaseCanvas.Graphics.translate(-CameraX, -CameraY);
			}
		}

		/// <summary>
		/// Expects a two-element array of name and bytes. The name is matched, ignoring case, first
		/// against the nine grid keys for the current SceneId and prefix, then against decoration
		/// labels. On the first match the image is built, saved under the trimmed key, and the
		/// method returns. If the scene has changed since the request, the grid keys may no longer
		/// match.
		/// </summary>
		public static void OnImageLoaded(object data)
		{
			object[] parts = (object[])data;
			if (parts != null && parts.Length == 2)
			{
				string name = parts[0].ToString();
				byte[] bytes = (byte[])parts[1];
				int tileBase = GetTileBase(SceneId);
				for (int i = 0; i < 9; i++)
				{
					string key = backgroundPrefix + "," + (i + tileBase) + ".png";
					if (name.ToLowerInvariant() == key.ToLowerInvariant())
					{
						backgroundTiles[i] = DriverManager.imageFactory.createImage(bytes, 0, bytes.Length);
						GameClient.SaveImageRecord(TrimKey(key), bytes);
						return;
					}
				}
				for (int i = 0; i < decorations.size(); i++)
				{
					OffsetSprite sprite;
					if ((sprite = (OffsetSprite)decorations.elementAt(i)).Label.ToLowerInvariant() == name.ToLowerInvariant())
					{
						sprite.Image = DriverManager.imageFactory.createImage(bytes, 0, bytes.Length);
						GameClient.SaveImageRecord(TrimKey(sprite.Label), bytes);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Swap sort in place with O(n²) steps. Elements are re-read on each inner step because
		/// swaps move them. If an index exception occurs, the list is left partly sorted.
		/// </summary>
		private static void SortByDepth(java.util.Vector list)
		{
			try
			{
				for (int i = list.size() - 1; i >= 0; i--)
				{
					for (int j = i - 1; j >= 0; j--)
					{
						IsoTile upper = (IsoTile)list.elementAt(i);
						IsoTile lower = (IsoTile)list.elementAt(j);
						if (upper.Bottom > lower.Bottom)
						{
							list.setElementAt(lower, i);
							list.setElementAt(upper, j);
						}
					}
				}
			}
			catch (IndexOutOfRangeException)
			{
			}
			catch (java.lang.ArrayIndexOutOfBoundsException)
			{
			}
		}

		/// <summary>
		/// First grid image number for custom backgrounds: 27 gives 0, 28 gives 9, 29 gives 18, and
		/// any other scene gives 0.
		/// </summary>
		private static int GetTileBase(int sceneId)
		{
			switch (sceneId)
			{
			case 27:
				return 0;
			case 28:
				return 9;
			case 29:
				return 18;
			default:
				return 0;
			}
		}

		/// <summary>
		/// Registers an ObjectForwarder under the full key before sending the player id and the
		/// key, so the reply has a handler.
		/// </summary>
		private static void RequestImage(string key)
		{
			ConnectionManager.Connect();
			ServerConnection.GetInstance().RegisterHandler(key, (IDataCallback)new ObjectForwarder());
			ServerConnection.GetInstance().SendMessage(GameState.CurrentPlayer.Id, key);
		}

		/// <summary>
		/// Keeps the last 20 characters. A 25-character key loses its first five, so any two keys
		/// that share their last 20 characters share a local record.
		/// </summary>
		private static string TrimKey(string key)
		{
			int length;
			if ((length = key.Length) <= 20)
			{
				return key;
			}
			return key.Substring(length - 20);
		}

		/// <summary>
		/// Comparison ignores case. name must be non-null because it is lowered.
		/// </summary>
		private static bool IsDefaultAsset(string name)
		{
			int count = defaultAssets.Length;
			for (int i = 0; i < count; i++)
			{
				if (defaultAssets[i].ToLowerInvariant() == name.ToLowerInvariant())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Puts back the displaced item, or removes the preview if nothing was displaced.
		/// pendingItem is cleared only when its category slot is still found, and replacedItem is
		/// left as it is.
		/// </summary>
		public static void ClearPendingItem()
		{
			if (pendingItem != null)
			{
				for (int i = Entities.size() - 1; i >= 0; i--)
				{
					IsoTile entity = (IsoTile)Entities.elementAt(i);
					if (entity.Kind == 2 && ((ShopItem)entity).Category == pendingItem.Category)
					{
						if (replacedItem != null)
						{
							Entities.setElementAt(replacedItem, i);
						}
						else
						{
							Entities.removeElementAt(i);
						}
						pendingItem = null;
						return;
					}
				}
			}
		}

		/// <summary>
		/// The hovered entity is outlined only while HasPendingDelivery is set and its Passable is
		/// 1. A finished Kind 4 animal gets the true variant of the outline. PendingEntity is
		/// always outlined.
		/// </summary>
		private static void DrawHighlights()
		{
			if (HoveredEntity != null && HasPendingDelivery && HoveredEntity.Passable == 1)
			{
				if (HoveredEntity.Kind == 4 && ((Animal)HoveredEntity).IsFinished())
				{
					HoveredEntity.DrawOutline(true);
				}
				else
				{
					HoveredEntity.DrawOutline(false);
				}
			}
			if (PendingEntity != null)
			{
				PendingEntity.DrawOutline(false);
			}
		}

		/// <summary>
		/// Unlike ClearTileImages, this runs without taking tileLock.
		/// </summary>
		private static void ClearBackgroundTiles()
		{
			TilesLoaded = false;
			for (int i = 0; i < 9; i++)
			{
				backgroundTiles[i] = null;
			}
		}

		/// <summary>
		/// Uses the current array length, so both the 11-slot and the 12-slot arrays are fully
		/// cleared.
		/// </summary>
		private static void ClearTileImages()
		{
			lock (tileLock)
			{
				BackgroundReady = false;
				for (int i = 0; i < tileImages.Length; i++)
				{
					tileImages[i] = null;
				}
			}
		}

		/// <summary>
		/// Restores any earlier preview first. The new item then takes the slot of its category,
		/// remembering the old occupant, or is appended with replacedItem null so that
		/// ClearPendingItem will remove it.
		/// </summary>
		public static void SetPendingItem(ShopItem item)
		{
			if (pendingItem != null)
			{
				ClearPendingItem();
			}
			pendingItem = item;
			for (int i = Entities.size() - 1; i >= 0; i--)
			{
				IsoTile entity;
				if ((entity = (IsoTile)Entities.elementAt(i)).Kind == 2)
				{
					ShopItem existing;
					if ((existing = (ShopItem)entity).Category == item.Category)
					{
						replacedItem = existing;
						Entities.setElementAt(item, i);
						return;
					}
				}
			}
			replacedItem = null;
			Entities.addElement(item);
		}

		/// <summary>
		/// Starts over with only the player's actor, after clearing Entities and the shelf. The
		/// random side sets kz, but the X and Y are then overwritten by a random Actor.kq point,
		/// which also becomes the w and x home. keepPosition is true, so AddFarmEntity keeps that
		/// point, and then the crop action is sent.
		/// </summary>
		public static void SpawnNewCrop()
		{
			ClearEntities();
			Actor.lc();
			Actor actor;
			(actor = new Actor(GameState.CurrentPlayer.Id, 0)).p = (byte)GameState.CurrentPlayer.Flags;
			actor.Y = 125 + Util.NextIndex(90);
			if (Util.NextIndex(100) > 35)
			{
				actor.X = 60;
				actor.kz = 1;
			}
			else
			{
				actor.X = 255;
				actor.kz = -1;
			}
			Actor.ks = Util.NextIndex(Actor.kq.Length);
			actor.X = Actor.kq[Actor.ks][0];
			actor.Y = Actor.kq[Actor.ks][1];
			actor.w = actor.X;
			actor.x = actor.Y;
			AddFarmEntity(actor, true);
			GameMessageHub.SendCropAction(GameState.CurrentPlayer.Id);
		}

		static FarmScene()
		{
			SceneWidth = 320;
			defaultAssets = new string[] { "data,gofarm,bg,default", "data,gofarm,bg,default,1house.png", "data,gofarm,bg,default,farmsign.png", "data,gofarm,bg,default,tree_coconut.png" };
			tileOffsets = new short[][] { new short[] { 0, 0 }, new short[] { 107, 0 }, new short[] { 213, 0 }, new short[] { 0, 107 }, new short[] { 107, 107 }, new short[] { 213, 107 }, new short[] { 0, 213 }, new short[] { 107, 213 }, new short[] { 213, 213 } };
			backgroundTiles = new IImage[9];
			tileImages = new IImage[11];
			decorations = new java.util.Vector();
			Entities = new java.util.Vector();
			leftGate = new IsoTile((byte)0, 0, 0, -110, 45, 220, 110, (IImage)null);
			rightGate = new IsoTile((byte)0, 0, 0, 210, 45, 220, 110, (IImage)null);
			// Starts true so that hover outlines work before any interaction happens.
			HasPendingDelivery = true;
			interactions = new java.util.Vector();
			TilesLoaded = false;
			BackgroundReady = false;
			tileLock = new java.lang.Object();
		}
	}
}
