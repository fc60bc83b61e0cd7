/*
 * Closes the active popup, shows alert text 387, then reports the message text and address stored
 * on the owner. HotlineManager.SendStoredSms passes it as the first callback to
 * ClientNetwork.SendSms.
 */
using System.Runtime.CompilerServices;

using App.Callbacks2;
using App.Client;
using App.Me.Screens;
using vn.me.Callbacks;
using vn.me.core;

namespace App.Hotline
{
	internal sealed class SendSmsHandler : java.lang.Object, IDataCallback
	{
		private HotlineManager owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SendSmsHandler(HotlineManager owner)
		{
			this.owner = owner;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Receive(object data)
        {
            ((GameScreen)BaseCanvas.GetScreen()).RemovePopup(GameScreen.ActivePopup);
            AlertBox.Show(GameClient.LookupText(387));
            // Both values are read when this runs, so a later ReceiveMessage on the same owner
            // changes what is reported.
            ClientNetwork.SendSmsResult(HotlineManager.GetMessageText(owner), HotlineManager.GetAddress(owner));
        }
	}
}
