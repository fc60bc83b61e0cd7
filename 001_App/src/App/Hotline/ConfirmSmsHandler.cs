/*
 * Shows choice alert text 350 and ignores both its data and the stored owner.
 * HotlineManager.HandleSmsReceived passes it as the first callback when it sends an SMS reply.
 */
using System.Runtime.CompilerServices;

using App.Client;
using App.Me.Screens;
using vn.me.Callbacks;

namespace App.Hotline
{
	internal sealed class ConfirmSmsHandler : java.lang.Object, IDataCallback
	{
		private HotlineManager owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ConfirmSmsHandler(HotlineManager owner)
		{
			this.owner = owner;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Receive(object data)
        {
            AlertBox.ShowChoice(GameClient.LookupText(350), true);
        }
	}
}
