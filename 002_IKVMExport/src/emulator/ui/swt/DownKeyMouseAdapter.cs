/*
 * Makes the keypad's Down button act as a held key: mouseDown presses and mouseUp releases
 * KeyCodeTable.KeyMap entry 13 through KeypadDialog's static forwarders.
 */
namespace emulator.ui.swt
{
    internal sealed class DownKeyMouseAdapter : org.eclipse.swt.events.MouseAdapter
    {
        private readonly KeypadDialog ThisMouse;

        internal DownKeyMouseAdapter(KeypadDialog keypadDialog)
        {
            this.ThisMouse = keypadDialog;
        }

        public sealed override void mouseUp(org.eclipse.swt.events.MouseEvent mouseEvent)
        {
            KeypadDialog.ReleaseKeyForward(this.ThisMouse, 13);
        }

        public sealed override void mouseDown(org.eclipse.swt.events.MouseEvent mouseEvent)
        {
            KeypadDialog.PressKeyForward(this.ThisMouse, 13);
        }
    }
}
