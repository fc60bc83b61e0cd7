/*
 * Wraps one lcdui Font, looked up once at construction.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	// IFont over javax.microedition.lcdui.Font.
	[SourceFile(null)]
	public sealed class MidpFont : java.lang.Object, IFont {
		internal javax.microedition.lcdui.Font font;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MidpFont(int face, int style, int size) {
			// Takes the lcdui constants: Fonts passes (0, 0, 8), the system face, plain style,
			// small size.
			font = javax.microedition.lcdui.Font.getFont(face, style, size);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int stringWidth(string text) {
			return font.stringWidth(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getHeight() {
			return font.getHeight();
		}
	}
}
