/*
 * An editable text entry with commands, input constraints, a maximum length, its current text, and
 * a listener for command events.
 */
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	[SourceFile(null)]
	public interface ITextBox {
		void addCommand(ICommand command);
		void setConstraints(int constraints);
		void setString(string text);
		void setMaxSize_(int maxSize);
		string getString();
		void setCommandListener(javax.microedition.lcdui.CommandListener listener);
	}
}
