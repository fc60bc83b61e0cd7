/*
 * When the attached control is selected, this listener empties the LogConsole's log text widget by
 * setting it to an empty string and changes nothing else.
 */
using org.eclipse.swt.events;
using System.Runtime.CompilerServices;

namespace emulator.ui.swt
{
	internal sealed class ClearTextSelectionListener : SelectionAdapter
	{
		private LogConsole console;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ClearTextSelectionListener(LogConsole console)
		{
			this.console = console;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void widgetSelected(SelectionEvent e)
		{
			LogConsole.GetLogText(console).setText("");
		}
	}
}
