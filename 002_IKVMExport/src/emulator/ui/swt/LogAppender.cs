/*
 * Runnable that appends the text held in LogConsole.pendingText to the console's text widget and
 * scrolls to the last line, doing nothing once the widget is disposed.
 */
namespace emulator.ui.swt
{
    internal sealed class LogAppender : java.lang.Object, java.lang.Runnable
    {
        private readonly LogConsole ThisClass;

        internal LogAppender(LogConsole consoleOutput, ConsoleOutputAccessor accessor) : this(consoleOutput)
        {
        }

        private LogAppender(LogConsole consoleOutput)
        {
            this.ThisClass = consoleOutput;
        }

        public void run()
        {
            // The console may be closed before this runs, and SWT throws when a disposed widget is
            // used.
            if (LogConsole.GetLogText(this.ThisClass).isDisposed())
            {
                return;
            }

            LogConsole.GetLogText(this.ThisClass).append(LogConsole.pendingText);
            LogConsole.GetLogText(this.ThisClass).setTopIndex(LogConsole.GetLogText(this.ThisClass).getLineCount());
        }
    }
}
