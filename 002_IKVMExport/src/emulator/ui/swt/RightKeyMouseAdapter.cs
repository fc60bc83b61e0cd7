/*
 * Maps mouse clicks to keypad index 15. mouseDown passes it to KeypadDialog.PressKeyForward and
 * mouseUp to ReleaseKeyForward, both with the held dialog, so a click's press and release use the
 * same index.
 */
namespace emulator.ui.swt
{
    internal sealed class RightKeyMouseAdapter : org.eclipse.swt.events.MouseAdapter
    {
        private readonly KeypadDialog ThisMouse;

        internal RightKeyMouseAdapter(KeypadDialog keypadDialog)
        {
            this.ThisMouse = keypadDialog;
        }

        public sealed override void mouseUp(org.eclipse.swt.events.MouseEvent mouseEvent)
        {
            KeypadDialog.ReleaseKeyForward(this.ThisMouse, 15);
        }

        public sealed override void mouseDown(org.eclipse.swt.events.MouseEvent mouseEvent)
        {
            KeypadDialog.PressKeyForward(this.ThisMouse, 15);
        }
    }
}
