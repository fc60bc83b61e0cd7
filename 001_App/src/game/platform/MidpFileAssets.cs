/*
 * Opens the MIDlet's bundled resources by path for the image pack reader and other asset users.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;

#pragma warning disable CS0109

namespace game.platform {
	// IFileAssets: the MIDlet's resources through Class.getResourceAsStream ("/farm.dat" beside the .jad).
	[SourceFile(null)]
	public sealed class MidpFileAssets : java.lang.Object, IFileAssets {
		private javax.microedition.midlet.MIDlet midlet;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MidpFileAssets(javax.microedition.midlet.MIDlet midlet) {
			this.midlet = midlet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public InputStream open(string path) {
			// Absolute paths such as "/basic.dat" resolve from the jar root; a missing resource
			// yields null, which ImageLoader.Read reports and treats as an empty pack.
			return java.lang.Object.instancehelper_getClass(midlet).getResourceAsStream(path);
		}
	}
}
