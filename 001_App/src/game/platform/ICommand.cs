/*
 * Marker for native screen commands; MidpTextBox.addCommand casts each back to an lcdui Command.
 */
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	[SourceFile(null)]
	public interface ICommand {
	}
}
