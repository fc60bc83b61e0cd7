using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace App.Callbacks2 {
	// Fetches the server list; when it is there the login screen rebuilds its list (CanvasRefreshCallback).
	[SourceFile(null)]
	public sealed class ConnectTask : java.lang.Object, java.lang.Runnable {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConnectTask() {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run() {
			new ServerInfoFetcher(new CanvasRefreshCallback(this), null).run();
		}
	}
}
