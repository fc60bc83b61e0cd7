/*
 * Maps mouse down and up on one keypad control to a press and a release of key 16 on the owning
 * KeypadDialog.
 */
namespace emulator.ui.swt
{
	internal sealed class MouseGroup16Adapter : global::org.eclipse.swt.events.MouseAdapter
	{
		private global::emulator.ui.swt.KeypadDialog keypad;
		internal MouseGroup16Adapter(global::emulator.ui.swt.KeypadDialog keypad)
		{
			this.keypad = keypad;
		}
		public sealed override void mouseUp(global::org.eclipse.swt.events.MouseEvent e)
		{
			// Uses the same key index as mouseDown, so the key pressed is the one released.
			global::emulator.ui.swt.KeypadDialog.ReleaseKeyForward(this.keypad, 16);
		}
		public sealed override void mouseDown(global::org.eclipse.swt.events.MouseEvent e)
		{
			global::emulator.ui.swt.KeypadDialog.PressKeyForward(this.keypad, 16);
		}
	}
}
