/*
 * Shows text 363 and requests info type 1, ignoring its data. HotlineManager sets it as
 * ClientNetwork.PendingCallback for code 8 and runs it at once when connected; otherwise it stays
 * pending while Connect is called.
 */
using System.Runtime.CompilerServices;

using App.Callbacks2;
using App.Client;
using App.Me.Screens;
using vn.me.Callbacks;

namespace App.Hotline
{
	internal sealed class ShowInfoHandler : java.lang.Object, IDataCallback
	{
		private HotlineManager owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ShowInfoHandler(HotlineManager owner)
		{
			this.owner = owner;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Receive(object data)
        {
            AlertBox.ShowSimple(GameClient.LookupText(363));
            java.lang.System.@out.println("GlobalService.getInfo(1); ");
            ClientNetwork.RequestInfo(1);
        }
	}
}
