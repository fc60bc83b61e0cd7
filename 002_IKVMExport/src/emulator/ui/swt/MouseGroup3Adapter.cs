/*
 * Forwards mouse down and up on one keypad control as a press and a release of key 3 on the owning
 * KeypadDialog.
 */
namespace emulator.ui.swt
{
	internal sealed class MouseGroup3Adapter : global::org.eclipse.swt.events.MouseAdapter
	{
		private global::emulator.ui.swt.KeypadDialog keypad;
		internal MouseGroup3Adapter(global::emulator.ui.swt.KeypadDialog keypad)
		{
			this.keypad = keypad;
		}
		public sealed override void mouseUp(global::org.eclipse.swt.events.MouseEvent e)
		{
			// Must use the same key index as mouseDown, so the key pressed is the key released.
			global::emulator.ui.swt.KeypadDialog.ReleaseKeyForward(this.keypad, 3);
		}
		public sealed override void mouseDown(global::org.eclipse.swt.events.MouseEvent e)
		{
			global::emulator.ui.swt.KeypadDialog.PressKeyForward(this.keypad, 3);
		}
	}
}
