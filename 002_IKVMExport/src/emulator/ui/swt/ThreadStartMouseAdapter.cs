/*
 * Reacts to a mouse press on the emulator screen by starting MouseDownRunnable on a new Java
 * thread, unless the screen mode is 0 or Emulator.getCurrentDisplay().getCurrent() is null.
 */
namespace emulator.ui.swt
{
    internal sealed class ThreadStartMouseAdapter : org.eclipse.swt.events.MouseAdapter
    {
        private readonly EmulatorScreen ThisMouse;

        internal ThreadStartMouseAdapter(EmulatorScreen emulatorScreen)
        {
            this.ThisMouse = emulatorScreen;
        }

        public sealed override void mouseDown(org.eclipse.swt.events.MouseEvent mouseEvent)
        {
            if (EmulatorScreen.GetScreenMode(this.ThisMouse) == 0 || (object) Emulator.getCurrentDisplay().getCurrent() == null)
            {
                return;
            }

            // The work runs off the SWT thread, so mouseDown returns at once and the event loop
            // keeps running.
            new java.lang.Thread(new MouseDownRunnable(this)).start();
        }
    }
}
