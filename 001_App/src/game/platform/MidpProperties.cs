/*
 * Reads the MIDlet's application properties by key.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	// IProperties over javax.microedition.midlet.MIDlet.getAppProperty (the .jad lines).
	[SourceFile(null)]
	public sealed class MidpProperties : java.lang.Object, IProperties {
		private javax.microedition.midlet.MIDlet midlet;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MidpProperties(javax.microedition.midlet.MIDlet midlet) {
			this.midlet = midlet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getAppProperty(string key) {
			// Null when the key is not defined.
			return midlet.getAppProperty(key);
		}
	}
}
