/*
 * Wraps a native lcdui TextBox, forwarding text, limits and commands.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	// ITextBox over javax.microedition.lcdui.TextBox; commands are lcdui Commands that implement ICommand.
	[SourceFile(null)]
	public sealed class MidpTextBox : java.lang.Object, ITextBox {
		/// <summary>
		/// Read by MidpDisplay.setCurrent(ITextBox) to show the native screen.
		/// </summary>
		internal javax.microedition.lcdui.TextBox textBox;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MidpTextBox(javax.microedition.lcdui.TextBox textBox) {
			this.textBox = textBox;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void addCommand(ICommand command) {
			// J2MECommand is both an lcdui Command and an ICommand, so it passes this cast; other
			// ICommand objects throw.
			textBox.addCommand((javax.microedition.lcdui.Command)command);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setConstraints(int constraints) {
			textBox.setConstraints(constraints);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setString(string text) {
			// lcdui throws when the text is longer than the maximum size or breaks the
			// constraints.
			textBox.setString(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setMaxSize_(int maxSize) {
			// lcdui may grant a smaller size than asked and cuts text that no longer fits.
			textBox.setMaxSize(maxSize);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getString() {
			return textBox.getString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setCommandListener(javax.microedition.lcdui.CommandListener listener) {
			textBox.setCommandListener(listener);
		}
	}
}
