namespace emulator.ui.swt
{
    internal sealed class LogAppender : java.lang.Object, java.lang.Runnable
    {
        private readonly ConsoleOutput ThisClass;

        internal LogAppender(ConsoleOutput consoleOutput, ConsoleOutputAccessor accessor) : this(consoleOutput)
        {
        }

        private LogAppender(ConsoleOutput consoleOutput)
        {
            this.ThisClass = consoleOutput;
        }

        public void run()
        {
            if (ConsoleOutput.GetOutputText(this.ThisClass).isDisposed())
            {
                return;
            }

            ConsoleOutput.GetOutputText(this.ThisClass).append(ConsoleOutput.PendingText);
            ConsoleOutput.GetOutputText(this.ThisClass).setTopIndex(ConsoleOutput.GetOutputText(this.ThisClass).getLineCount());
        }
    }
}
