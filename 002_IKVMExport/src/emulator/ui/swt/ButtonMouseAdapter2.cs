/*
 * Maps a mouse press and release on a keypad button to a press and release of key code 11 on the
 * KeypadDialog. Holding the mouse button therefore holds the key until release.
 */
using org.eclipse.swt.events;
using System.Runtime.CompilerServices;

namespace emulator.ui.swt
{
	internal sealed class ButtonMouseAdapter2 : MouseAdapter
	{
		private KeypadDialog keypad;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ButtonMouseAdapter2(KeypadDialog keypad)
		{
			this.keypad = keypad;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void mouseUp(MouseEvent e)
		{
			KeypadDialog.ReleaseKeyForward(keypad, 11);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void mouseDown(MouseEvent e)
		{
			KeypadDialog.PressKeyForward(keypad, 11);
		}
	}
}
