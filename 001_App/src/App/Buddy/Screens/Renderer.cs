using System.Runtime.CompilerServices;
using App.Me.Screens;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace App.Buddy.Screens {
	// The list of the top-up screen while it is shown: a(list) when it is built, v() when the screen is left.
	[SourceFile(null)]
	public sealed class Renderer : java.lang.Object {
		public static Container List;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void a(Container list) {
			List = list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void v() {
			List = null;
		}

		private Renderer() {
		}
	}
}
