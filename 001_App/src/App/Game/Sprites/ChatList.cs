/*
 * Shows the chat history as a scrolling list, each message drawn as a sender header followed by
 * its text lines. SetMessages trims the message vector when it grows past the owner screen's
 * limit, sums the content height into Metrics.Y, and scrolls so the newest message is in view.
 * PaintBackground then draws every entry from top to bottom, shifted by the current scroll offset.
 */
#define TRACE
using System;

using System.Runtime.CompilerServices;

using App.Dialogs;
using App.Dispatch;
using App.Me.Screens;
using App.Widgets.Animation;
using vn.me.core;

namespace App.Game.Sprites
{
	public sealed class ChatList : ListMenu2
	{
		/// <summary>
		/// Its visible-message limit decides when SetMessages trims history.
		/// </summary>
		private MainScreen owner;
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitStatics()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ChatList(MainScreen owner)
		{
			this.owner = owner;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetMessages(java.util.Vector v)
		{
			if (v != null)
			{
				font = Assets.oh;
				// Trimming removes a third of the limit from the front of the caller's vector, and
				// only once: with a limit of 10 and 11 messages, the 3 oldest go and 8 remain.
				if (v.size() > MainScreen.GetMaxVisible(this.owner))
				{
					int removeCount = MainScreen.GetMaxVisible(this.owner) / 3;
					for (int k = 0; k < removeCount; k++)
					{
						v.removeElementAt(0);
					}
				}
				this.Entries = v;
				int count = this.Entries.size();
				Metrics.Y = 0;
				// Adds each message's header height and line heights, plus one spacing between
				// neighbours, so three messages add two spacings.
				for (int i = count - 1; i >= 0; i--)
				{
					Metrics.Y += Fonts.TextRenderer.GetHeight();
					Metrics.Y += ((ChatMessage)this.Entries.elementAt(i)).Lines.Length * Assets.ol.GetHeight();
					if (i < count - 1)
					{
						Metrics.Y += this.itemSpacing;
					}
				}
				if (VerticallyScrollable)
				{
					int visibleHeight = this.Height - (this.Margin << 1);
					// Scrolls to the end so the last message shows; content shorter than the view
					// clamps the target to 0.
					this.ScrollTargetY = this.Metrics.Y - visibleHeight;
					if (this.ScrollTargetY < 0)
					{
						this.ScrollTargetY = 0;
					}
				}
				this.MaxScroll = Metrics.Y - this.Height;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void PaintBackground()
		{
			BaseCanvas.Graphics.translate(-OffsetX, -OffsetY);
			int count = this.Entries.size();
			int y = 0;
			int totalLines = 0;
			for (int k = 0; k < count; k++)
			{
				totalLines += ((ChatMessage)this.Entries.elementAt(k)).Lines.Length;
			}
			int visibleLines = BaseCanvas.ScreenHeight / (Assets.MetricsProvider.GetHeight() + this.itemSpacing);
			// When the text nearly fills a screen, drawing starts 4 pixels higher.
			if (totalLines >= visibleLines - 2)
			{
				y = -4;
			}
			for (int k = 0; k < count; k++)
			{
				ChatMessage message = (ChatMessage)this.Entries.elementAt(k);
				// The current player's own messages get a different sender font.
				if (java.lang.String.instancehelper_equals(GameState.CurrentPlayer.Key, message.Sender))
				{
					Assets.ok.Draw(BaseCanvas.Graphics, string.Concat(message.Sender, ": "), 0, y, 20);
				}
				else
				{
					Assets.MetricsProvider.Draw(BaseCanvas.Graphics, string.Concat(message.Sender, ": "), 0, y, 20);
				}
				y += Assets.ol.GetHeight();
				RichText textFont = Assets.ol;
				for (int line = 0; line < message.Lines.Length; line++)
				{
					textFont.Draw(BaseCanvas.Graphics, message.Lines[line], 0, y, 20);
					y += textFont.GetHeight();
				}
				y += this.itemSpacing;
			}
			BaseCanvas.Graphics.translate(OffsetX, OffsetY);
		}
		static ChatList()
		{
			ListMenu2.InitializeClass();
		}
	}
}
