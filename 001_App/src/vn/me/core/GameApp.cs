using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace vn.me.core {
	// The application object behind BaseCanvas.Application: the MIDlet (m), the game socket client (p)
	// and where the last pointer press was (q, r: drag direction tests).
	[SourceFile(null)]
	public sealed class GameApp : java.lang.Object {
		public javax.microedition.midlet.MIDlet m;

		public App.Me.Messaging.NetworkClient p;

		/// <summary>
		/// Raw screen coordinates of the last press, set by BaseCanvas.pointerPressed.
		/// </summary>
		public int q;

		public int r;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GameApp(javax.microedition.midlet.MIDlet midlet) {
			m = midlet;
		}

		// Back from a native screen or a pause: the canvas is shown again.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void b() {
			// Does nothing before the canvas exists.
			if (BaseCanvas.Instance != null) {
				BaseCanvas.Instance.ShowCanvas();
			}
		}
	}
}
