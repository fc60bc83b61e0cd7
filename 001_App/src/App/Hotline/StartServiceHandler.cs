/*
 * Shows a notice and requests info type 2. HotlineManager sets it as PendingCallback for code 3
 * and runs it immediately when connected; otherwise it stays pending across Connect.
 */
using System.Runtime.CompilerServices;

using App.Callbacks2;
using App.Me.Screens;
using vn.me.Callbacks;

namespace App.Hotline
{
	internal sealed class StartServiceHandler : java.lang.Object, IDataCallback
	{
		private HotlineManager owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal StartServiceHandler(HotlineManager owner)
		{
			this.owner = owner;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Receive(object data)
        {
            AlertBox.ShowNotice();
            ClientNetwork.RequestInfo(2);
        }
	}
}
