/*
 * Closes the active popup on the current game screen and shows alert text 46, ignoring its data.
 * HotlineManager.SendStoredSms passes it as the second callback to ClientNetwork.SendSms.
 */
using System.Runtime.CompilerServices;

using App.Client;
using App.Me.Screens;
using vn.me.Callbacks;
using vn.me.core;

namespace App.Hotline
{
	internal sealed class CancelSmsHandler : java.lang.Object, IDataCallback
	{
		private HotlineManager owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CancelSmsHandler(HotlineManager owner)
		{
			this.owner = owner;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Receive(object data)
        {
            ((GameScreen)BaseCanvas.GetScreen()).RemovePopup(GameScreen.ActivePopup);
            AlertBox.Show(GameClient.LookupText(46));
        }
	}
}
