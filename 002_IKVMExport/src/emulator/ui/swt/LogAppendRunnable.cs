/*
 * Appends LogConsole's shared pendingText to the console's log text widget and scrolls to the end.
 * Nothing happens if the widget is missing or already disposed.
 */
using System.Runtime.CompilerServices;

#pragma warning disable 108, 109, 219, 162

namespace emulator.ui.swt
{
	internal sealed class LogAppendRunnable : java.lang.Object, java.lang.Runnable
	{
		private LogConsole console;

		/// <summary>
		/// The second argument is unused; this constructor only delegates to the private one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LogAppendRunnable(LogConsole console, ClearTextSelectionListener ignored)
			: this(console)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private LogAppendRunnable(LogConsole console)
		{
			this.console = console;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			// Guards against the log window closing before this runs, because touching a disposed
			// SWT widget throws.
			if (LogConsole.GetLogText(console) == null || LogConsole.GetLogText(console).isDisposed())
			{
				return;
			}
			LogConsole.GetLogText(console).append(LogConsole.pendingText);
			// Setting the top index to the line count scrolls the view so the newest text is
			// visible.
			LogConsole.GetLogText(console).setTopIndex(LogConsole.GetLogText(console).getLineCount());
		}
	}
}
