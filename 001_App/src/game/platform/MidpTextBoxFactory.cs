/*
 * Builds each native text entry screen and wraps it in a MidpTextBox.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	// ITextBoxFactory: makes native javax.microedition.lcdui.TextBox screens.
	[SourceFile(null)]
	public sealed class MidpTextBoxFactory : java.lang.Object, ITextBoxFactory {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ITextBox create(string title, string text, int maxSize, int constraints) {
			// lcdui throws when maxSize is zero or less or text is longer than maxSize.
			return new MidpTextBox(new javax.microedition.lcdui.TextBox(title, text, maxSize, constraints));
		}
	}
}
