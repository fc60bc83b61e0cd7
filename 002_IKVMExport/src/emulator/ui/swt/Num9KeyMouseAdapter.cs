/*
 * Maps mouse clicks to keypad index 9. mouseDown passes it to KeypadDialog.PressKeyForward and
 * mouseUp to ReleaseKeyForward, both with the held dialog, so a click's press and release use the
 * same index.
 */
namespace emulator.ui.swt
{
    internal sealed class Num9KeyMouseAdapter : org.eclipse.swt.events.MouseAdapter
    {
        private readonly KeypadDialog ThisMouse;

        internal Num9KeyMouseAdapter(KeypadDialog keypadDialog)
        {
            this.ThisMouse = keypadDialog;
        }

        public sealed override void mouseUp(org.eclipse.swt.events.MouseEvent mouseEvent)
        {
            KeypadDialog.ReleaseKeyForward(this.ThisMouse, 9);
        }

        public sealed override void mouseDown(org.eclipse.swt.events.MouseEvent mouseEvent)
        {
            KeypadDialog.PressKeyForward(this.ThisMouse, 9);
        }
    }
}
