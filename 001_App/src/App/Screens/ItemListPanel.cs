/*
 * Shows a horizontal, scrollable strip of ItemEntry cells and handles the menu commands raised by
 * the strip and its cells. Populate clears the strip and builds one entry per item for the given
 * Mode, or adds an empty label with a shop command when there are no items. Receive, the
 * IDataCallback for those commands, first records the focused entry in selectedEntry; ReleaseItem,
 * RemoveSelected and GetSelectedCount then act on that entry. In mode 2, each entry carries a
 * ShopItem array whose slots RemoveByKey nulls out, and Populate requests each entry's image from
 * the server while building the strip.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using App.Battle;
using App.Buddy.Screens;
using App.Client;
using App.Dialogs;
using App.Dispatch;
using App.Game.Farm.Messages;
using App.Game.Views;
using App.Me.Messaging;
using App.Me.Screens;
using App.Widgets.Animation;
using Net.Connection;
using vn.me.Callbacks;
using vn.me.Ui;

namespace App.Screens
{
	[SourceFile((string)null)]
	[Implements(new string[] { "vn.me.c.c.a" })]
	public sealed class ItemListPanel : Container, IDataCallback
	{
		// Set from the focused widget by Receive and GetSelectedData, and stays null until one of
		// them finds a focused ItemEntry.
		private ItemEntry selectedEntry;

		// Shared placeholder drawn by mode 0 entries whose image is not loaded; every constructor
		// replaces it, and ClearFillImage sets it to null.
		public static game.platform.IImage FillImage;

		public int ItemWidth;

		public int ItemHeight;

		private GameScreen parentScreen;

		// Holds 0, 1 or 2 and chooses the payload type Populate builds, how entries paint, and
		// which Receive branches apply.
		public byte Mode;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ItemListPanel(MenuCommand leftCommand, MenuCommand selectCommand, MenuCommand rightCommand)
		{
			ItemWidth = 36;
			ItemHeight = 36;
			if (rightCommand != null)
			{
				RightCommand = rightCommand;
			}
			else
			{
				MenuCommand.StaticInit();
				// When no right command is given, code 0 with this panel as listener is used,
				// which Receive treats as close.
				RightCommand = new MenuCommand(0, GameMessageHub.GetText(11), this);
			}
			if (leftCommand != null)
			{
				base.LeftCommand = leftCommand;
			}
			if (selectCommand != null)
			{
				base.SelectCommand = selectCommand;
			}
			FillImage = game.platform.DriverManager.imageFactory.createImage(5, 5);
			FillImage.beginGraphics();
			game.platform.IGraphics gk;
			(gk = FillImage.getGraphics2()).setColor(128, 128, 128);
			gk.fillRect(0, 0, 10, 10);
			FillImage.endGraphics();
			Margin = 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Populate(byte mode, java.util.Vector items, java.util.Vector counts, MenuCommand leftCommand, MenuCommand selectCommand, MenuCommand rightCommand)
		{
			int size;
			this.Mode = mode;
			ClearChildren();
			size = items.size();
			// The scroll width leaves room for two extra cells; for example, 3 items of width 36
			// give 180.
			SetScrollMetrics(ItemWidth * (items.size() + 2), Height);
			if (size == 0)
			{
				ShowEmptyLabel();
			}
			else
			{
				for (int i = 0; i < size; i++)
				{
					ItemEntry k = new ItemEntry(this);
					switch (this.Mode)
					{
						case 0:
							ItemEntry.InitializeStatics2();
							// Mode 0 pairs each ImagePanel with the Integer at the same index in
							// counts, so counts must be at least as long as items.
							k = new ItemEntry(this, (ImagePanel)items.elementAt(i), ((java.lang.Integer)counts.elementAt(i)).intValue());
							break;
						case 1:
							ItemEntry.InitializeStatics2();
							k = new ItemEntry(this, (game.platform.IImage)items.elementAt(i), 0);
							break;
						case 2:
						{
							ShopItem[] array = (ShopItem[])items.elementAt(i);
							ItemEntry.InitializeStatics2();
							// The entry's Count is the number of ShopItems grouped in this slot;
							// RemoveByKey later nulls slots and decrements it.
							ItemEntry l = new ItemEntry(this, new object[2]
							{
								array,
								Assets.ot
							}, array.Length);
							k = l;
							string text = array[0].ImageUrl;
							if (text != null)
							{
								ConnectionManager.Connect();
								// The handler is registered under the image URL before the request
								// is sent, so the reply finds the ImageLoadCallback bound to entry
								// l.
								ServerConnection.GetInstance().RegisterHandler(text, new ImageLoadCallback(text, l));
								ServerConnection.GetInstance().SendMessage(GameState.CurrentPlayer.Id, text);
							}
							break;
						}
					}
					// Cells are spaced ItemWidth plus 2 pixels apart and centred vertically; with
					// padding P and width 36, the third cell (i = 2) starts at P + 76.
					k.SetBounds(Theme.IconPadding + i * ItemWidth + (i << 1), Height - ItemHeight >> 1, ItemWidth, ItemHeight);
					k.SelectCommand = selectCommand;
					k.LeftCommand = leftCommand;
					k.RightCommand = rightCommand;
					base.AddChild(k);
				}
				base.Navigating = true;
				HorizontallyScrollable = true;
				SetLayoutMode(0);
			}
			if (GetChildCount() > 0)
			{
				GetChild(0).Focus();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetListener(FarmScreen screen)
		{
			parentScreen = screen;
			// Sets the target position below the screen bottom; once Y2 passes ScreenHeight,
			// Animate removes the panel from this screen.
			TargetY = vn.me.core.BaseCanvas.ScreenHeight + Theme.IconPadding;
		}

		public static void ClearFillImage()
		{
			FillImage = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReleaseItem()
		{
			if (this.selectedEntry != null)
			{
				this.selectedEntry.Count--;
				this.selectedEntry.countText = java.lang.Integer.toString(this.selectedEntry.Count);
				if (this.selectedEntry.Count <= 0)
				{
					this.RemoveSelected();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveSelected()
		{
			RemoveChild(this.selectedEntry);
			// The relayout closes the gap and refocuses the first cell, or shows the empty label
			// if the last entry was removed.
			LayoutEntries();
		}

		public int GetSelectedCount()
		{
			if (this.selectedEntry != null)
			{
				return this.selectedEntry.Count;
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveByKey(string key)
		{
			if (this.Mode == 2)
			{
				int num = GetChildCount();
				// Walks the children from last to first, so removing one only shifts indices
				// already visited; within each entry, at most one slot matching key is cleared.
				while (true)
				{
					num--;
					if (num >= 0)
					{
						ItemEntry k = (ItemEntry)GetChild(num);
						ShopItem[] array = (ShopItem[])((object[])k.Payload)[0];
						int num2 = 0;
						int num3 = array.Length;
						while (true)
						{
							num3--;
							if (num3 >= 0)
							{
								// Null slots were cleared earlier and are skipped; num3 stays on
								// the match when the loop breaks, or reaches -1 when nothing
								// matches.
								if (array[num3] == null || !java.lang.String.instancehelper_equals(array[num3].Key, key))
								{
									continue;
								}
								num2 = 1;
							}
							break;
						}
						if (num2 != 0)
						{
							array[num3] = null;
							int num4 = --k.Count;
							if (num4 <= 0)
							{
								RemoveChild(k);
								LayoutEntries();
							}
						}
						continue;
					}
					break;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShopItem GetSelectedData()
		{
			if (this.Mode == 2)
			{
				Widget focused = this.GetFocusedWidget(true);
				if (focused is ItemEntry)
				{
					this.selectedEntry = (ItemEntry)focused;
				}
				if (this.selectedEntry != null)
				{
					// Returns the last slot that still holds a ShopItem, scanning from the end
					// because RemoveByKey leaves cleared slots as null; returns null when all
					// slots are cleared.
					ShopItem[] array = (ShopItem[])((object[])this.selectedEntry.Payload)[0];
					int num = array.Length;
					while (true)
					{
						num--;
						if (num >= 0)
						{
							if (array[num] == null)
							{
								continue;
							}
							return array[num];
						}
						break;
					}
				}
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LayoutEntries()
		{
			int num = GetChildCount();
			for (int i = 0; i < num; i++)
			{
				GetChild(i).SetBounds(Theme.IconPadding + i * ItemWidth, 0, ItemWidth, ItemHeight);
			}
			if (num > 0)
			{
				GetChild(0).Focus();
			}
			else
			{
				ShowEmptyLabel();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowEmptyLabel()
		{
			ScrollingLabel.InitializeStatics();
			ScrollingLabel label;
			(label = new ScrollingLabel(GameMessageHub.GetText(138))).SetBounds(0, 0, Width, Height);
			label.Anchor = 17;
			RichText font = Assets.MetricsProvider;
			label.SelectedFont = font;
			label.NormalFont = font;
			MenuCommand.StaticInit();
			label.RightCommand = new MenuCommand(0, GameMessageHub.GetText(11), this);
			MenuCommand.StaticInit();
			// Code 2 is set on both the label and the panel, so a select in an empty strip reaches
			// Receive's shop branch.
			MenuCommand shopCommand = new MenuCommand(2, GameMessageHub.GetText(59), this);
			base.SelectCommand = shopCommand;
			label.SelectCommand = shopCommand;
			base.AddChild(label);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal sealed override void PaintOverlay()
		{
			vn.me.core.BaseCanvas.Graphics.setColor(11315353);
			BorderPainter.DrawFrameBorder(1, 1, Width - 1, Height - 2, vn.me.core.BaseCanvas.Graphics);
			vn.me.core.BaseCanvas.Graphics.setColor(16251389);
			BorderPainter.DrawFrameBorder(2, 2, Width - 3, Height - 4, vn.me.core.BaseCanvas.Graphics);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void PaintBackground()
		{
			// Saves the current clip before narrowing drawing to the area inside the 2-pixel
			// frame; restoring it afterwards keeps later painting from staying clipped.
			int num = vn.me.core.BaseCanvas.Graphics.getClipX();
			int num2 = vn.me.core.BaseCanvas.Graphics.getClipY();
			int num3 = vn.me.core.BaseCanvas.Graphics.getClipWidth();
			int num4 = vn.me.core.BaseCanvas.Graphics.getClipHeight();
			vn.me.core.BaseCanvas.Graphics.clipRect(2, 2, Width - 4, Height - 4);
			switch (this.Mode)
			{
				case 0:
				case 1:
				case 2:
					vn.me.core.BaseCanvas.Graphics.drawImage(Assets.Images.pf, 0, 2, 0);
					vn.me.core.BaseCanvas.Graphics.drawImage(Assets.Images.pf, Assets.Images.pf.getWidth(), 2, 0);
					break;
			}
			vn.me.core.BaseCanvas.Graphics.setClip(num, num2, num3, num4);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void Animate()
		{
			base.Animate();
			if (Y2 > vn.me.core.BaseCanvas.ScreenHeight && parentScreen != null)
			{
				parentScreen.RemoveWidget(this);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object obj)
		{
			Widget focused;
			if ((focused = this.GetFocusedWidget(true)) is ItemEntry)
			{
				this.selectedEntry = (ItemEntry)focused;
			}
			// obj is an object[] whose first element is the MenuCommand that was raised.
			MenuCommand command = (MenuCommand)((object[])obj)[0];
			// Commands are ignored unless GameState.State is 27 or BattleController.EffectsEnabled
			// is set.
			if (GameState.State != 27 && !BattleController.EffectsEnabled)
			{
				return;
			}
			switch (command.Code)
			{
				case 0:
					// Close removes the panel from the current screen while effects are enabled;
					// otherwise it only refreshes the farm menu selection.
					if (BattleController.EffectsEnabled)
					{
						((GameScreen)vn.me.core.BaseCanvas.CurrentScreen).RemoveWidget(this);
						break;
					}
					FarmScreen.GetInstance().RefreshMenuSelection();
					break;
				case 1:
					if (this.selectedEntry != null)
					{
						FarmScreen screen = FarmScreen.GetInstance();
						screen.MainMenu.SetListener(screen);
						// Casts the payload to an ImagePanel, so this branch expects a mode 0
						// entry; the cursor moves to the entry's absolute position before plant
						// mode starts.
						FarmScreen.GetInstance().ToolStateRef = (ImagePanel)this.selectedEntry.Payload;
						FarmScreen.GetInstance().MoveCursorTo(this.selectedEntry.GetAbsoluteX(), this.selectedEntry.GetAbsoluteY());
						FarmScreen.GetInstance().SelectPlantMode();
					}
					break;
				case 2:
					AlertBox.ShowDefaultNotice();
					// In mode 2 this sends small action 6 and closes the panel; in other modes it
					// refreshes the farm menu and opens a ShopScreen.
					if (this.Mode == 2)
					{
						GameMessageHub.SendSmallAction((byte)6);
						AlertBox.ShowDefaultNotice();
						((GameScreen)vn.me.core.BaseCanvas.CurrentScreen).RemoveWidget(this);
					}
					else
					{
						FarmScreen.GetInstance().RefreshMenuSelection();
						ShopScreen shop = new ShopScreen(27, 0, 0);
						((GameScreen)shop).Navigate(1);
					}
					break;
				case 3:
				{
					AlertBox.ShowDefaultNotice();
					// command.Data holds the ImagePanel and the LazyImage target; the message
					// carries two fixed bytes, the panel's ImageId, a target count and then the
					// target id.
					object[] array = (object[])command.Data;
					ImagePanel panel = (ImagePanel)array[0];
					LazyImage target = (LazyImage)array[1];
					int imageId = panel.ImageId;
					int[] targetIds = new int[1] { target.Id };
					MessageWriter message = new MessageWriter(108);
					try
					{
						message.c().writeByte(15);
						message.c().writeByte(91);
						message.c().writeInt(imageId);
						message.c().writeInt(targetIds.Length);
						for (int i = 0; i < targetIds.Length; i++)
						{
							message.c().writeInt(targetIds[0]);
						}
					}
					catch (global::System.Exception)
					{
					}
					// A failure while writing is swallowed, and the partly written message is
					// still passed to Outbox before d() is called on it.
					GameClient.Outbox.a(message);
					message.d();
					break;
				}
			}
		}

		[IKVM.Attributes.HideFromJava]
		static ItemListPanel()
		{
			Container.EnsureInitialized2();
		}
	}
}
