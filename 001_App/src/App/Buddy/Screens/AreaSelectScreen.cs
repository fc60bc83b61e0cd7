/*
 * Shows a scrollable map on which the player picks one of seven areas, then acts on that choice.
 * The chosen index is static, so it survives between instances of the screen. Arrow keys or taps
 * change it. Update eases the camera toward the chosen point, and PaintBackground draws a label
 * and a bobbing marker there. The middle command sends a request, or opens a submenu, for the
 * chosen area. The right command asks for confirmation, and its confirm button comes back as code
 * 4, which saves the buddy registry to the record store and shuts the connection down.
 */
using System.Runtime.CompilerServices;
using App.Battle;
using App.Client;
using App.Contacts.Items;
using App.Dialogs;
using App.Dispatch;
using App.Game.Farm.Messages;
using App.Game.Sprites;
using App.Me.Screens;
using App.Screens;
using App.Widgets.Animation;
using game.platform;
using java.io;
using java.util;
using Net.Connection;
using vn.me.core;
using vn.me.Ui;

namespace App.Buddy.Screens
{
	public sealed class AreaSelectScreen : GameScreen
	{
		/// <summary>
		/// Valid range is 0 to 6, matching the seven entries of areaNames and areaPositions; it is
		/// also the case number used in Receive.
		/// </summary>
		private static int selectedIndex;

		private string[] areaNames;

		/// <summary>
		/// Map-space x,y pairs in the same order as areaNames; used for the label, the camera
		/// target and tap hit-testing.
		/// </summary>
		private int[][] areaPositions;

		/// <summary>
		/// Camera offsets: Update sets Target and calls Advance, and painting and tapping use
		/// Position.
		/// </summary>
		private ShiftCounter scrollX;

		private ShiftCounter scrollY;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeType()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AreaSelectScreen() : base(true)
		{
			// The order here must stay aligned with areaPositions and with the cases of the
			// selectedIndex switch in Receive.
			this.areaNames = new string[]
			{
				GameMessageHub.GetText(319),
				GameMessageHub.GetText(320),
				GameMessageHub.GetText(321),
				GameMessageHub.GetText(322),
				GameMessageHub.GetText(501),
				GameMessageHub.GetText(323),
				GameMessageHub.GetText(25)
			};
			this.areaPositions = new int[][]
			{
				new int[]
				{
					51,
					173
				},
				new int[]
				{
					155,
					250
				},
				new int[]
				{
					270,
					145
				},
				new int[]
				{
					162,
					87
				},
				new int[]
				{
					260,
					50
				},
				new int[]
				{
					160,
					160
				},
				new int[]
				{
					60,
					54
				}
			};
			this.scrollX = new ShiftCounter();
			this.scrollY = new ShiftCounter();
			this.Title = "AREA_SELECT_SCREEN";
			FarmScene.ConfigureDisplay(this);
			MenuCommand.StaticInit();
			// Codes 1 and 2 return to this screen's Receive; code 39 is handled by MenuHandler
			// instead.
			this.RightCommand = new MenuCommand(1, GameMessageHub.GetText(15), this);
			MenuCommand.StaticInit();
			this.MiddleCommand = new MenuCommand(2, GameMessageHub.GetText(10), this);
			MenuCommand.StaticInit();
			this.LeftCommand = new MenuCommand(39, GameMessageHub.GetText(24), MenuHandler.Instance);
			GameState.State = 0;
			HomeScreen.SkipRefresh = false;
			BattleController.IsSelectingUnit = false;
			FarmScene.LoadScene(2);
			GameState.SetMode(0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void Receive(object obj)
		{
			// obj is an object array whose first element is the MenuCommand that fired, and its
			// Code picks the branch.
			switch (((MenuCommand)((object[])obj)[0]).Code)
			{
			case 1:
			{
				string message = GameMessageHub.GetText(86);
				MenuCommand.StaticInit();
				// The confirm button carries code 4 back to this screen, so the
				// save-and-disconnect path runs only after the user accepts.
				AlertBox.ShowWithActions(message, new MenuCommand(4, GameMessageHub.GetText(15), this), MenuCommand.CancelInstance);
				break;
			}
			case 2:
				// Most branches show a notice and set GameState.State before sending, so the reply
				// handler can tell which area was requested.
				switch (AreaSelectScreen.selectedIndex)
				{
				case 0:
				{
					AlertBox.ShowNotice();
					GameState.State = 29;
					GameClient.SendRemoveRequest(0);
					GameState.SetMode(0);
					GameClient.SendItemRequest(GameState.CurrentPlayer.Id);
					break;
				}
				case 1:
				{
					AlertBox.ShowNotice();
					// Message 108 carries the bytes 1 and 91, then the int 27; write errors are
					// swallowed and the message is still queued.
					App.Me.Messaging.MessageWriter em = new App.Me.Messaging.MessageWriter(108);
					try
					{
						em.c().writeByte(1);
						em.c().writeByte(91);
						em.c().writeInt(27);
					}
					catch (java.lang.Exception)
					{
					}
					GameClient.Outbox.a(em);
					em.d();
					GameState.State = 27;
					FarmScene.SpawnNewCrop();
					break;
				}
				case 2:
				{
					AlertBox.ShowNotice();
					GameState.State = 28;
					GameClient.SendRemoveRequest(1);
					GameState.SetMode(1);
					GameClient.SendItemRequest(GameState.CurrentPlayer.Id);
					break;
				}
				case 3:
				{
					// Instead of sending a request now, this builds three entries with levels 0 to
					// 2 that share one image, and shows them as selectable list 3.
					Vector vector = new Vector();
					IImage image = ImageLoader.a("/common.dat", 5);
					ItemDefinition first;
					(first = new ItemDefinition()).Level = 0;
					first.Image = image;
					first.Caption = GameMessageHub.GetText(514);
					first.Variant = 1;
					ItemDefinition second;
					(second = new ItemDefinition()).Level = 1;
					second.Image = image;
					second.Caption = GameMessageHub.GetText(531);
					second.Variant = 1;
					ItemDefinition third;
					(third = new ItemDefinition()).Level = 2;
					third.Image = image;
					third.Caption = "Lôi đài";
					third.Variant = 1;
					vector.addElement(first);
					vector.addElement(second);
					vector.addElement(third);
					MenuHandler.Instance.ShowSelectableList(3, -1, GameMessageHub.GetText(322), vector, true, false, null, null, null);
					break;
				}
				case 4:
					AlertBox.ShowNotice();
					GameState.State = 30;
					GameClient.SendItemRequest(-2);
					break;
				case 5:
				{
					App.Me.Messaging.MessageWriter em2 = new App.Me.Messaging.MessageWriter(108);
					try
					{
						em2.c().writeByte(7);
						em2.c().writeByte(1);
					}
					catch (java.lang.Exception)
					{
					}
					GameClient.Outbox.a(em2);
					em2.d();
					AlertBox.ShowNotice();
					break;
				}
				case 6:
					AlertBox.ShowNotice();
					MessageListScreen.SendHeartbeat();
					break;
				}
				java.lang.System.gc();
				break;
			case 4:
			{
				// Resets the selection so that the next time the screen opens, it starts on the
				// first area.
				AreaSelectScreen.selectedIndex = 0;
				MenuHandler.Instance.IsHidden = false;
				MessageScreen.ResetAll();
				MenuHandler.ClearSelection();
				Hashtable hashtable = BuddyScreen.Registry;
				// The registry is written as repeated pairs of an int key and a UTF string; a null
				// or empty registry leaves the stored record untouched, and any exception abandons
				// the save silently.
				if (hashtable != null && !hashtable.isEmpty())
				{
					try
					{
						ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
						DataOutputStream dataOutputStream = new DataOutputStream(byteArrayOutputStream);
						for (Enumeration keys = hashtable.keys(); keys.hasMoreElements(); )
						{
							java.lang.Integer num = (java.lang.Integer)keys.nextElement();
							string text = (string)hashtable.get(num);
							dataOutputStream.writeInt(num.intValue());
							dataOutputStream.writeUTF(text);
						}
						byte[] bytes = byteArrayOutputStream.toByteArray();
						if (bytes != null && bytes.Length > 0)
						{
							// The old record is deleted first, so the save replaces it instead of
							// adding to it.
							GameClient.DeleteRecord("cachedFriendListRMS");
							GameClient.SaveRecord("cachedFriendListRMS", bytes);
						}
					}
					catch (java.lang.Exception)
					{
					}
				}
				// Cleared only after the save above, which reads from the registry.
				BuddyScreen.ClearAll();
				ConnectionManager.Shutdown();
				ChatScreen.entries.removeAllElements();
				java.lang.System.gc();
				break;
			}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void Render()
		{
			// Nothing is drawn until the farm tiles are loaded.
			if (FarmScene.TilesLoaded)
			{
				base.Render();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void Show()
		{
			base.Show();
			FarmScene.UpdateLayoutOffsets();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void PaintBackground()
		{
			FarmScene.ClearBackdrop();
			FarmScene.SetCameraOffset(-this.scrollX.Position, -this.scrollY.Position);
			FarmScene.DrawBackground();
			// Shifts the graphics by the same scroll, so labels drawn in map coordinates line up
			// with the background; the matching translate at the end undoes it.
			BaseCanvas.Graphics.translate(-this.scrollX.Position, -this.scrollY.Position);
			for (int i = 0; i < 7; i++)
			{
				if (i == AreaSelectScreen.selectedIndex)
				{
					// Box width is text width plus 24, centred on the area; for example, text 60
					// wide gives an 84-wide box from x-42 to x+42.
					int num = Assets.MetricsProvider.MeasureWidth(this.areaNames[i]) + 24;
					SpeechBubble.DrawBox(16777215, this.areaPositions[i][0] - (num >> 1), this.areaPositions[i][1] - 4 - 28, num, 22);
					Assets.MetricsProvider.Draw(BaseCanvas.Graphics, this.areaNames[i], this.areaPositions[i][0], this.areaPositions[i][1] - 28, 17);
					// (FrameCount >> 2) % 2 alternates between 0 and 1 every four frames, so the
					// marker bobs by one pixel.
					BaseCanvas.Graphics.drawImage(Assets.Images.K, this.areaPositions[i][0], this.areaPositions[i][1] + (BaseCanvas.FrameCount >> 2) % 2, 33);
				}
			}
			BaseCanvas.Graphics.translate(this.scrollX.Position, this.scrollY.Position);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void Update()
		{
			base.Update();
			// The target centres the area on screen, clamped to 0..OffsetX; for example, area x
			// 270 with CenterX 120 and OffsetX 100 gives 100.
			this.scrollX.Target = Util.Clamp(this.areaPositions[AreaSelectScreen.selectedIndex][0] - BaseCanvas.CenterX, 0, FarmScene.OffsetX);
			this.scrollX.Advance();
			this.scrollY.Target = Util.Clamp(this.areaPositions[AreaSelectScreen.selectedIndex][1] - BaseCanvas.CenterY, 0, FarmScene.OffsetY);
			this.scrollY.Advance();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override bool HandleKey(int type, int key)
		{
			if (base.HandleKey(type, key))
			{
				return true;
			}
			// Type 1 events are ignored, so only the other event types move the selection.
			if (type == 1)
			{
				return false;
			}
			switch (key)
			{
			// Keys -4 and -1 step back, wrapping from 0 to 6; keys -3 and -2 step forward modulo
			// 7. False is returned even when the key is used.
			case -4:
			case -1:
				if ((AreaSelectScreen.selectedIndex = AreaSelectScreen.selectedIndex - 1) < 0)
				{
					AreaSelectScreen.selectedIndex = 6;
				}
				break;
			case -3:
			case -2:
				AreaSelectScreen.selectedIndex = (AreaSelectScreen.selectedIndex + 1) % 7;
				break;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void PointerPressed(int x, int y)
		{
			base.PointerPressed(x, y);
			// Taps in the bottom row, the command bar, do not change the selection.
			if (y <= BaseCanvas.ScreenHeight - Theme.RowHeight)
			{
				// Converts screen coordinates to map coordinates by adding the current scroll.
				x += this.scrollX.Position;
				y += this.scrollY.Position;
				// Picks the nearest area by squared distance, and ties keep the lower index. If
				// every area is at least 1000 px away, num2 stays 0 and area 0 is chosen.
				int num = 1000000;
				int num2 = 0;
				for (int i = 0; i < 7; i++)
				{
					int num3;
					if ((num3 = (x - this.areaPositions[i][0]) * (x - this.areaPositions[i][0]) + (y - this.areaPositions[i][1]) * (y - this.areaPositions[i][1])) < num)
					{
						num = num3;
						num2 = i;
					}
				}
				AreaSelectScreen.selectedIndex = num2;
			}
		}

		static AreaSelectScreen()
		{
			GameScreen.InitStatics();
		}
	}
}
