/*
 * Two popup callbacks send a flag request for a stored page id and then close the active popup.
 * LockPageHandler sends true and UnlockPageHandler sends false. Both ignore the received argument,
 * and the current screen must be a GameScreen for the cast to succeed.
 */
using System;

namespace App.Game.Farm.Messages
{
	[global::IKVM.Attributes.SourceFile(null)]
	internal sealed class LockPageHandler : global::java.lang.Object, global::vn.me.Callbacks.IDataCallback
	{
		/// <summary>
		/// Page id given at construction and passed unchanged to SendFlagRequest.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Synthetic)]
		private int pageId;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal LockPageHandler(int d)
		{
			this.pageId = d;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Receive(object d)
		{
			// The request is sent before the popup is removed.
			global::App.Client.GameClient.SendFlagRequest(this.pageId, true);
			((global::App.Me.Screens.GameScreen)global::vn.me.core.BaseCanvas.CurrentScreen).RemovePopup(global::App.Me.Screens.GameScreen.ActivePopup);
		}
	}

	[global::IKVM.Attributes.SourceFile(null)]
	internal sealed class UnlockPageHandler : global::java.lang.Object, global::vn.me.Callbacks.IDataCallback
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Synthetic)]
		private int pageId;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal UnlockPageHandler(int d)
		{
			this.pageId = d;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Receive(object d)
		{
			// Same order as LockPageHandler, with false as the flag.
			global::App.Client.GameClient.SendFlagRequest(this.pageId, false);
			((global::App.Me.Screens.GameScreen)global::vn.me.core.BaseCanvas.CurrentScreen).RemovePopup(global::App.Me.Screens.GameScreen.ActivePopup);
		}
	}
}
