/*
 * Makes the keypad's right soft key button act as a held key: mouseDown presses and mouseUp
 * releases KeyCodeTable.KeyMap entry 18 through KeypadDialog's static forwarders.
 */
namespace emulator.ui.swt
{
    internal sealed class RightSoftKeyMouseAdapter : org.eclipse.swt.events.MouseAdapter
    {
        private readonly KeypadDialog ThisMouse;

        internal RightSoftKeyMouseAdapter(KeypadDialog keypadDialog)
        {
            this.ThisMouse = keypadDialog;
        }

        public sealed override void mouseUp(org.eclipse.swt.events.MouseEvent mouseEvent)
        {
            KeypadDialog.ReleaseKeyForward(this.ThisMouse, 18);
        }

        public sealed override void mouseDown(org.eclipse.swt.events.MouseEvent mouseEvent)
        {
            KeypadDialog.PressKeyForward(this.ThisMouse, 18);
        }
    }
}
