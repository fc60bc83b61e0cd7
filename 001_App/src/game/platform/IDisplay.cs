/*
 * Gets or sets the displayable or text box currently on screen, and vibrates the device for a
 * given duration.
 */
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	[SourceFile(null)]
	public interface IDisplay {
		IDisplayable getCurrent();
		void setCurrent(IDisplayable displayable);
		bool vibrate(int duration);
		void setCurrent(ITextBox textBox);
	}
}
