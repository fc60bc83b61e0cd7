/*
 * Builds a 160×130 dialog, centred on screen, with a title, a divider and two image cells; picking
 * a cell starts a confirm-then-submit flow that runs through Receive. Choosing a cell stores its
 * value (1 for the first, 0 for the second) and opens an alert whose confirm command carries code
 * 2. Confirming reads the trimmed text of the active popup's first option and shows a notice. It
 * then sends that text with the stored value as message 108 and copies the value into the current
 * player's Flags.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
using App.Me.Screens;
using App.Game.Farm.Messages;
using IKVM.Attributes;
using App.Dialogs;
using App.Me.Messaging;
using App.Client;
using App.Widgets.Animation;
using vn.me.Ui;
using vn.me.Callbacks;
using vn.me.core;
using game.platform;

namespace App.Screens
{
	[SourceFile(null)]
	[Implements(new string[]
	{
		"vn.me.c.c.a"
	})]
	public sealed class ProfileDialog : AlertBox, IDataCallback
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProfileDialog()
		{
			MenuCommand.StaticInit();
			this.confirmCommand = new MenuCommand(2, GameMessageHub.GetText(59), this);
			// The first SetBounds gives Width and Height their values of 160 and 130 for the
			// layout below. The dialog then sits at the origin while its children are added, and
			// the last line of the constructor centres it again.
			SetBounds(BaseCanvas.ScreenWidth - 160 >> 1, BaseCanvas.ScreenHeight - 130 >> 1, 160, 130);
			RightCommand = null;
			LeftCommand = null;
			SetBounds(0, 0, Width, this.Height);
			this.genderCells = new BoardCell[2];
			BoardCell.ResetStatics();
			this.genderCells[0] = new BoardCell(GameMessageHub.GetText(212));
			MenuCommand.StaticInit();
			this.genderCells[0].SelectCommand = new MenuCommand(1, GameMessageHub.GetText(10), this);
			this.genderCells[0].LayoutMode = 32;
			this.genderCells[0].Anchor = 17;
			this.genderCells[0].Padding = 1;
			this.genderCells[0].SetBounds(10, Theme.FooterHeight + (Theme.IconPadding << 1), 60, 80);
			// The command's Data carries the value that Receive stores: 1 for this cell and 0 for
			// the second.
			this.genderCells[0].SelectCommand.Data = java.lang.Integer.valueOf(1);
			BoardCell.ResetStatics();
			this.genderCells[1] = new BoardCell(GameMessageHub.GetText(213));
			MenuCommand.StaticInit();
			this.genderCells[1].SelectCommand = new MenuCommand(1, GameMessageHub.GetText(10), this);
			this.genderCells[1].LayoutMode = 32;
			this.genderCells[1].Anchor = 17;
			this.genderCells[1].Padding = 1;
			this.genderCells[1].SetBounds(80, Theme.FooterHeight + (Theme.IconPadding << 1), 60, 80);
			this.genderCells[1].SelectCommand.Data = java.lang.Integer.valueOf(0);
			ImageLoader.a("/profile.dat");
			((ScrollingLabel)this.genderCells[0]).SetImage(ImageLoader.a(68));
			((ScrollingLabel)this.genderCells[1]).SetImage(ImageLoader.a(60));
			ScrollingLabel.InitializeStatics();
			ScrollingLabel title = new ScrollingLabel(GameMessageHub.GetText(228));
			title.Anchor = 17;
			title.SetBounds(0, Theme.IconPadding, Width, Theme.FooterHeight);
			AddChild(title);
			BorderDecorator divider = new BorderDecorator();
			divider.SetBounds(0, Theme.FooterHeight, Width, Theme.IconPadding);
			AddChild(divider);
			AddChild(this.genderCells[0]);
			AddChild(this.genderCells[1]);
			SetBounds(BaseCanvas.ScreenWidth - 160 >> 1, BaseCanvas.ScreenHeight - 130 >> 1, 160, 130);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object obj)
		{
			MenuCommand command;
			// obj is an array whose first element is the MenuCommand that fired, and its Code
			// picks the step. Code 3, from the alert's second command, falls to default and does
			// nothing.
			switch ((command = (MenuCommand)((object[])obj)[0]).Code)
			{
			case 1:
				this.gender = ((java.lang.Integer)command.Data).intValue();
				command = new MenuCommand(3, "", this);
				// The stored value takes effect only when the code-2 confirm command built in the
				// constructor fires.
				AlertBox.OpenDialog(GameMessageHub.GetText(243), this.confirmCommand, command, 3);
				return;
			case 2:
				// The active popup is cast to SelectionPanel; the text of its first option is
				// trimmed before it is sent.
				string text = java.lang.String.instancehelper_trim(((SelectionPanel)(object)GameScreen.ActivePopup).GetOptionText(0));
				MenuCommand.StaticInit();
				MenuCommand okCommand = new MenuCommand(4, ImageItem.GetLocalizedText(0), this);
				MessageBox.EnsureAssetsLoaded();
				new MessageBox(ImageItem.GetLocalizedText(22), null, okCommand, null, 2).Activate(true);
				// Narrowed to a signed byte to match the single byte written below.
				int gender = (sbyte)this.gender;
				MessageWriter message = new MessageWriter(108);
				try
				{
					// Payload order is byte 1, byte 97, the text as UTF, then the value byte.
					message.c().writeByte(1);
					message.c().writeByte(97);
					message.c().writeUTF(text);
					message.c().writeByte(gender);
				}
				catch (java.lang.Exception)
				{
				}
				GameClient.Outbox.a(message);
				message.d();
				// The player's Flags are updated locally right after sending, without waiting for
				// any reply.
				GameState.CurrentPlayer.Flags = (byte)(sbyte)this.gender;
				break;
			case 4:
				// Code 4 comes from the notice's OK command.
				MenuHandler.ClearSelection();
				return;
			default:
				return;
			}
		}

		[HideFromJava]
		static ProfileDialog()
		{
			AlertBox.ResetDefaults();
		}

		private BoardCell[] genderCells;

		private int gender;

		private MenuCommand confirmCommand;
	}
}
