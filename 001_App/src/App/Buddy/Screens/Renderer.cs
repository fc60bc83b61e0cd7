using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace App.Buddy.Screens {
	// v() is called when the top-up screen is left; nothing here holds its list.
	[SourceFile(null)]
	public sealed class Renderer : java.lang.Object {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void v() {
		}
	}
}
