/*
 * Hosts the chat screen. The constructor sets the title and status text, the input box, and the
 * two soft-key commands. It also adds a ChatList that fills the area between the title bar and the
 * bottom row, then loads the shared history into it. Commands come back through Receive, which
 * opens an options menu, leaves the screen, or clears history and reloads the list. Text given to
 * SetTitle is sent as a chat message rather than shown as a title.
 */
#define TRACE


using System.Runtime.CompilerServices;

using App.Dialogs;
using App.Dispatch;
using App.Game.Farm.Messages;
using App.Me.Screens;
using App.Widgets.Animation;
using vn.me.Ui;
using vn.me.core;

namespace App.Game.Sprites
{
	public sealed class MainScreen : GameScreen
	{
		/// <summary>
		/// Message count above which ChatList trims history: 10, or 25 on screens at least 320
		/// pixels tall.
		/// </summary>
		private byte maxVisible;

		private ChatList chatList;

		/// <summary>
		/// Shared by all instances and loaded by the first constructor only.
		/// </summary>
		private static global::game.platform.IImage profileIcon;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitStatics2()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MainScreen() : base(true)
		{
			this.maxVisible = 10;
			Title = "CLASSIC_VIEW";
			FarmScene.ConfigureDisplay(this);
			if (GameState.ActiveView != null)
			{
				StatusText = new java.lang.StringBuilder("(").append(GameState.ActiveView.o).append(")").toString();
			}
			else if (FarmScene.SceneId == 30)
			{
				StatusText = "Ao làng";
			}
			CreateInputBox();
			if (BaseCanvas.ScreenHeight >= 320)
			{
				this.maxVisible = 25;
			}
			if (profileIcon == null)
			{
				profileIcon = ImageLoader.a("/profile.dat", 26);
			}
			MenuCommand.StaticInit();
			this.LeftCommand = new MenuCommand(0, GameMessageHub.GetText(37), this);
			MenuCommand.StaticInit();
			this.RightCommand = new MenuCommand(1, GameMessageHub.GetText(11), this);
			this.chatList = new ChatList(this);
			// Leaves 5 pixels on each side and keeps the title bar and bottom row uncovered.
			this.chatList.SetBounds(5, Theme.TitleBarHeight, BaseCanvas.ScreenWidth - 10, BaseCanvas.ScreenHeight - Theme.TitleBarHeight - Theme.RowHeight);
			this.chatList.Focusable = true;
			this.chatList.Entries = new java.util.Vector();
			this.chatList.Margin = Theme.IconPadding;
			this.chatList.VerticallyScrollable = true;
			this.AddWidget(this.chatList);
			// Must come after the list is configured, since SetMessages reads
			// VerticallyScrollable, Margin and Height to place the scroll.
			this.RefreshList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RefreshList()
		{
			this.chatList.SetMessages(GameMenu.MessageHistory);
		}

		internal static byte GetMaxVisible(MainScreen screen)
		{
			return screen.maxVisible;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void SetTitle(string str)
		{
			GameMenu.SendMessage(str);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void Receive(object obj)
		{
			// obj must be an object array whose first item is a MenuCommand.
			MenuCommand command = (MenuCommand)((object[])obj)[0];
			switch (command.Code)
			{
				default:
					base.Receive(obj);
					return;
				case -6:
				case -5:
					HomeScreen.HandleSubmit(this, command.Code);
					return;
				// Code 0 is the left command; its menu offers code 2, which clears history.
				case 0:
					java.util.Vector options = new java.util.Vector();
					MenuCommand.StaticInit();
					options.addElement(new MenuCommand(2, GameMessageHub.GetText(178), this));
					this.ShowOptions(options, 0);
					return;
				case 1:
					GameScreen.PopScreen(null);
					return;
				case 2:
					GameMenu.ClearMessages();
					this.RefreshList();
					return;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void Render()
		{
			base.Render();
			BaseCanvas.Graphics.drawImage(profileIcon, 5, 4, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void PaintBackground()
		{
			BaseCanvas.Graphics.setColor(16777215);
			BaseCanvas.Graphics.fillRect(0, 0, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight);
		}

		static MainScreen()
		{
			GameScreen.InitStatics();
		}
	}
}
