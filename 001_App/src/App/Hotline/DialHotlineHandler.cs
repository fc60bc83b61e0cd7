/*
 * Dials the stored hotline and ignores its data. HotlineManager installs it as
 * ClientNetwork.FailureCallback for command code 3, and passing null makes DialHotline use
 * LoadHotline.
 */
using System.Runtime.CompilerServices;

using vn.me.Callbacks;

namespace App.Hotline
{
	internal sealed class DialHotlineHandler : java.lang.Object, IDataCallback
	{
		private HotlineManager owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DialHotlineHandler(HotlineManager owner)
		{
			this.owner = owner;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Receive(object data)
        {
            HotlineManager.DialHotline((string)null);
        }
	}
}
