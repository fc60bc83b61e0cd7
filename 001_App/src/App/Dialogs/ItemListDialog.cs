/*
 * A dialog that lists item entries as panels and acts on the entry the user picks. The constructor
 * sizes the dialog either to the full screen or to fit the widest caption or description and the
 * item count. It picks a default select command from the mode and builds one panel per item. Only
 * panels whose item variant is 1 get a select command carrying that item as its Data. When a
 * command comes back, Receive switches on its code, gets the item through GetSelectedItem, and
 * then sends a request or opens another screen.
 */
namespace App.Dialogs
{
	using System.Runtime.CompilerServices;

	using global::App.Barn;
	using global::App.Callbacks;
	using global::App.Client;
	using global::App.Dispatch;
	using global::App.Game.Farm.Messages;
	using global::App.Me.Messaging;
	using global::App.Me.Screens;
	using global::App.Screens;
	using global::App.Widgets.Animation;
	using global::java.util;
	using global::vn.me.Callbacks;
	using global::vn.me.core;
	using global::vn.me.Geometry;
	using global::vn.me.Ui;

	internal sealed class ItemListDialog : AlertBox, IDataCallback
	{
		/// <summary>
		/// Calling this empty method is enough to make the static constructor below run.
		/// </summary>
		public static void Initialize()
		{
		}

		static ItemListDialog()
		{
			AlertBox.ResetDefaults();
		}

		internal int OwnerId;

		private byte mode;

		private Container list;

		private MenuHandler handler;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ItemListDialog(MenuHandler handler, byte mode, int ownerId, string title, Vector items, bool fullScreen, MenuCommand leftCommand, MenuCommand selectCommand, MenuCommand rightCommand)
		{
			// Modes 1 to 6 map to command codes 0 to 5 in the switch further down.
			int kind = (sbyte)mode;
			this.handler = handler;
			this.mode = (byte)kind;
			OwnerId = ownerId;
			if (fullScreen)
			{
				// The full-screen layout is inset by IconPadding on each side. The dialog's y is
				// set to ScreenHeight, and its resting position goes into TargetY.
				SetBounds(Theme.IconPadding, BaseCanvas.ScreenHeight, BaseCanvas.ScreenWidth - (Theme.IconPadding << 1), BaseCanvas.ScreenHeight - (Theme.IconPadding << 1));
				TargetY = Theme.IconPadding;
			}
			else
			{
				// This height is kept when items is null.
				int height = 70 + (Theme.IconPadding << 1);
				int textWidth = 0;
				if (items != null && !items.isEmpty())
				{
					for (int i = 0; i < items.size(); i++)
					{
						int itemWidth;
						// Each item's Description and Caption are measured plus 80, and the
						// largest result wins. For example, widths of 120 and 90 give a textWidth
						// of 200.
						if ((itemWidth = Assets.MetricsProvider.MeasureWidth(((ItemDefinition)items.elementAt(i)).Description) + 80) > textWidth)
						{
							textWidth = itemWidth;
						}
						if ((itemWidth = Assets.MetricsProvider.MeasureWidth(((ItemDefinition)items.elementAt(i)).Caption) + 80) > textWidth)
						{
							textWidth = itemWidth;
						}
					}
				}
				// With a textWidth of 200 and a padding of 4, the width is 200 + 16 + 50 = 266.
				int width = textWidth + (Theme.IconPadding << 2) + 50;
				if (width > BaseCanvas.ScreenWidth)
				{
					width = BaseCanvas.ScreenWidth - (Theme.IconPadding << 1) + 50;
				}
				if (items != null)
				{
					// One row is reserved per item plus one extra, each row being the font height
					// plus the padding. Three items, a font height of 12 and a padding of 4 give
					// 70 + 8 + 4 × 16 = 142, and an empty vector still gets one row.
					height = 70 + (Theme.IconPadding << 1) + (items.size() + 1) * (Assets.MetricsProvider.GetHeight() + Theme.IconPadding);
				}
				height = height <= BaseCanvas.DialogMaxHeight ? height : BaseCanvas.DialogMaxHeight;
				// The clamp above can leave the width 50 above ScreenWidth minus twice the
				// padding, and this check brings it back to that value.
				width = width <= BaseCanvas.ScreenWidth ? width : BaseCanvas.ScreenWidth - (Theme.IconPadding << 1);
				// The dialog is centred horizontally, and TargetY holds the vertically centred
				// top.
				SetBounds(BaseCanvas.CenterX - (width >> 1), BaseCanvas.ScreenHeight, width, height);
				TargetY = (BaseCanvas.ScreenHeight - height) >> 1;
			}
			if (rightCommand != null)
			{
				RightCommand = rightCommand;
			}
			else
			{
				RightCommand = MenuCommand.CancelInstance;
			}
			MenuCommand action = null;
			// A supplied selectCommand overrides the mode. Modes outside 1 to 6 leave action null.
			if (selectCommand != null)
			{
				action = selectCommand;
			}
			else
			{
				// Each default command uses this dialog as its listener, so choosing it calls
				// Receive with the code set here.
				switch (kind)
				{
				case 1:
					MenuCommand.StaticInit();
					action = new MenuCommand(0, GameMessageHub.GetText(10), this);
					break;
				case 2:
					MenuCommand.StaticInit();
					action = new MenuCommand(1, GameMessageHub.GetText(10), this);
					break;
				case 3:
					MenuCommand.StaticInit();
					action = new MenuCommand(2, GameMessageHub.GetText(10), this);
					break;
				case 4:
					MenuCommand.StaticInit();
					action = new MenuCommand(3, GameMessageHub.GetText(247), this);
					break;
				case 5:
					MenuCommand.StaticInit();
					action = new MenuCommand(4, GameMessageHub.GetText(10), this);
					break;
				case 6:
					MenuCommand.StaticInit();
					action = new MenuCommand(5, GameMessageHub.GetText(10), this);
					break;
				}
			}
			// Without a leftCommand, the dialog keeps whatever LeftCommand AlertBox already had.
			if (leftCommand != null)
			{
				LeftCommand = leftCommand;
			}
			ScrollingLabel titleLabel = new ScrollingLabel(title);
			titleLabel.NormalFont = Assets.MetricsProvider;
			titleLabel.Anchor = 17;
			titleLabel.SetBounds(0, 0, Width, Theme.FooterHeight);
			titleLabel.Focusable = false;
			AddChild(titleLabel);
			Focus();
			// The list area sits 5 pixels in from the top-left, below the title, and is 15 pixels
			// smaller in width and height.
			Region area = new Region(5, 5 + titleLabel.Height, Width - 15, Height - 15 - titleLabel.Height);
			Container.EnsureInitialized2();
			Container content = new Container(area.X, area.Y, area.Size.X, area.Size.Y);
			Container result;
			if (items != null && !items.isEmpty())
			{
				int count = items.size();
				for (int i = 0; i < count; i++)
				{
					IListItem entry = (IListItem)items.elementAt(i);
					ItemDefinition item = (ItemDefinition)entry;
					GrainPanel.InitializeStatics();
					GrainPanel panel = new GrainPanel(entry, content.Width - ((content.Margin + content.Padding) << 1), Theme.ItemHeight);
					panel.WideTitleRenderer = Assets.oh;
					panel.WideBodyRenderer = Assets.om;
					panel.TitleRenderer = Assets.MetricsProvider;
					panel.FooterRenderer = Assets.MetricsProvider;
					// Each selectable panel gets its own copy of action, so each copy can carry
					// its own item in Data. A non-empty Tag replaces the label.
					if ((sbyte)item.Variant == 1)
					{
						panel.BodyRenderer = Assets.oo;
						MenuCommand.StaticInit();
						panel.SelectCommand = new MenuCommand(action.Code, action.Label, action.Listener);
						panel.SelectCommand.Data = items.elementAt(i);
						if (item.Tag != null && !item.Tag.Equals(""))
						{
							panel.SelectCommand.Label = GameMessageHub.GetText(302);
						}
					}
					else
					{
						// Panels of other variants can't take focus and have no select command, so
						// GetSelectedItem can never return their item.
						panel.BodyRenderer = Assets.ol;
						panel.Focusable = false;
					}
					panel.LeftCommand = null;
					panel.RightCommand = null;
					panel.ResetPhase();
					content.AddChild(panel);
				}
				// With at least one item, the panels are laid out in a vertically scrolling,
				// navigable column.
				content.Spacing = 0;
				content.VerticallyScrollable = true;
				content.Navigating = true;
				content.SetLayoutMode(1);
				result = content;
			}
			else
			{
				result = new Container();
			}
			list = result;
			AddChild(list);
			Focus();
			// The first panel gets the initial focus when there is one.
			if (list.GetChildCount() > 0)
			{
				list.GetChild(0).Focus();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ItemDefinition GetSelectedItem()
		{
			// The item comes from the focused widget's select command Data. If nothing is focused,
			// or the widget has no such data, the result is null and Receive does nothing.
			Widget selected = list.GetFocusedWidget(true);
			if (selected != null && selected.SelectCommand != null && selected.SelectCommand.Data != null)
			{
				return (ItemDefinition)selected.SelectCommand.Data;
			}
			return null;
		}

		public sealed override void PaintBackground()
		{
			BorderPainter.DrawRepeatedStrip(2, 2, Width, Height, BaseCanvas.Graphics);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object args)
		{
			ItemDefinition item;
			// The first element of args is the command that fired.
			switch (((MenuCommand)((object[])args)[0]).Code)
			{
			// A non-empty Tag opens a page for that tag. Otherwise the item's Level is sent as a
			// range request, but only when OwnerId is not negative.
			case 0:
				if ((item = GetSelectedItem()) == null)
				{
					return;
				}
				Dismiss();
				if (item.Tag != null && !item.Tag.Equals(""))
				{
					MenuHandler.Instance.ShowPage("Download: " + item.Tag, item.Tag, true);
					return;
				}
				if (OwnerId >= 0)
				{
					GameClient.SendRangeRequest(OwnerId, item.Level);
					AlertBox.ShowDefaultNotice();
				}
				return;
			case 1:
				if ((item = GetSelectedItem()) == null)
				{
					return;
				}
				Dismiss();
				int level = item.Level;
				// The level is written after two fixed bytes. If writing throws, the exception is
				// swallowed and the message is still queued and released.
				MessageWriter message = new MessageWriter(108);
				try
				{
					message.c().writeByte(7);
					message.c().writeByte(2);
					message.c().writeInt(level);
				}
				catch (global::java.lang.Exception)
				{
				}
				GameClient.Outbox.a(message);
				message.d();
				AlertBox.ShowDefaultNotice();
				return;
			// This code does not call Dismiss. It removes the current game screen's active popup,
			// which only works if the current screen is a GameScreen.
			case 2:
				if ((item = GetSelectedItem()) == null)
				{
					return;
				}
				// Levels 0 and 1 set a game state and send an item request, while level 2 sends a
				// ping. Any other level does nothing.
				switch ((sbyte)item.Level)
				{
				case 0:
					GameState.State = 31;
					GameClient.SendItemRequest(-3);
					((GameScreen)BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
					AlertBox.ShowDefaultNotice();
					return;
				case 1:
					GameState.State = 33;
					GameClient.SendItemRequest(-5);
					((GameScreen)BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
					AlertBox.ShowDefaultNotice();
					return;
				case 2:
					GameClient.SendPingRequest();
					((GameScreen)BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
					AlertBox.ShowDefaultNotice();
					return;
				}
				return;
			case 4:
				if ((item = GetSelectedItem()) == null)
				{
					return;
				}
				Dismiss();
				// Level 0 opens the unit picker and level 1 shows player names. Any other level
				// only dismisses the dialog.
				if (item.Level == 0)
				{
					MapScreen.ShowUnitPicker(false, 0);
					return;
				}
				if (item.Level == 1)
				{
					MapScreen.ShowPlayerNames();
				}
				return;
			case 5:
				if ((item = GetSelectedItem()) == null)
				{
					return;
				}
				Dismiss();
				// The actor is looked up by the item's Title.
				Animal.ShowInfo(FarmScene.FindActorByName(item.Title));
				return;
			}
		}
	}
}
