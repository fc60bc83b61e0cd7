using IKVM.Attributes;

#pragma warning disable CS0109

namespace App.Callbacks2 {
	// The owner CanvasRefreshCallback is made with; nothing in the game creates one.
	[SourceFile(null)]
	public sealed class ConnectTask : java.lang.Object {
	}
}
