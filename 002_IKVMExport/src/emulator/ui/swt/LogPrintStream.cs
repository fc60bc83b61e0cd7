/*
 * Routes print and println to LogConsole.a, with println appending "\n". These two overrides do
 * not write to the base stream over System.out.
 */
namespace emulator.ui.swt
{
	internal sealed class LogPrintStream : java.io.PrintStream
	{
		private LogConsole console;

		internal LogPrintStream(LogConsole console)
			: base((java.io.OutputStream)java.lang.System.@out, true)
		{
			this.console = console;
		}

		public override void print(string text)
		{
			this.console.a(text);
		}

		public override void println(string text)
		{
			this.console.a(new java.lang.StringBuffer().append(text).append("\n").toString());
		}
	}
}
