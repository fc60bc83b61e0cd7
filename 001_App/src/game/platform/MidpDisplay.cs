/*
 * Wraps the MIDlet's Display, converting between the game's displayable types and lcdui ones by
 * casting, so only the Midp wrappers are accepted.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	// IDisplay over javax.microedition.lcdui.Display.
	[SourceFile(null)]
	public sealed class MidpDisplay : java.lang.Object, IDisplay {
		private javax.microedition.lcdui.Display display;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MidpDisplay(javax.microedition.lcdui.Display display) {
			this.display = display;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDisplayable getCurrent() {
			// The as cast gives null when the screen on show is not an IDisplayable, e.g. a
			// TextBox shown through setCurrent(ITextBox).
			return display.getCurrent() as IDisplayable;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setCurrent(IDisplayable displayable) {
			display.setCurrent((javax.microedition.lcdui.Displayable)displayable);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool vibrate(int duration) {
			return display.vibrate(duration);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setCurrent(ITextBox textBox) {
			// Only a MidpTextBox passes this cast; its inner TextBox is shown.
			display.setCurrent(((MidpTextBox)textBox).textBox);
		}
	}
}
