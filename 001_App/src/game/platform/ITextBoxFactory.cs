/*
 * Builds a text box from a title, initial text, maximum size and constraints.
 */
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	[SourceFile(null)]
	public interface ITextBoxFactory {
		ITextBox create(string title, string text, int maxSize, int constraints);
	}
}
