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

            java.lang.Thread.__n3f1040d18b54b1c2cd1e4b5e();
            new java.lang.Thread(new MouseDownRunnable(this)).start();
        }
    }
}
