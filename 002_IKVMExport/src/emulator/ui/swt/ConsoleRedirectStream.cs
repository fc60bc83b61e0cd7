/*
 * Splits standard output and error in two. Constructing the stream installs it as both System.out
 * and System.err. Each overridden print or println then copies the text, prefixed with ">>", to
 * the owning LogConsole's logStream. It also writes the unprefixed text to the stream that was
 * System.out at construction.
 */
using System.Runtime.CompilerServices;

#pragma warning disable 108, 109, 219, 162

namespace emulator.ui.swt
{
	internal sealed class ConsoleRedirectStream : java.io.PrintStream
	{
		internal java.io.PrintStream originalOut;

		private LogConsole owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ConsoleRedirectStream(LogConsole owner)
			: base((java.io.OutputStream)java.lang.System.@out, true)
		{
			this.owner = owner;
			// Captured before setOut replaces System.out, so the real console still receives
			// output; error text also lands here rather than on the original System.err.
			originalOut = java.lang.System.@out;
			// Overloads not overridden here go through the base stream, which wraps this same
			// original output and skips the log copy.
			global::java.lang.System.setOut(this);
			java.lang.System.setErr(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WriteLineRaw(string text)
		{
			originalOut.println(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void print(string text)
		{
			owner.logStream.print(new java.lang.StringBuffer().append(">>").append(text).toString());
			originalOut.print(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void println(string text)
		{
			owner.logStream.println(new java.lang.StringBuffer().append(">>").append(text).toString());
			originalOut.println(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void print(object obj)
		{
			owner.logStream.print(new java.lang.StringBuffer().append(">>").append(obj).toString());
			originalOut.print(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void println(object obj)
		{
			owner.logStream.println(new java.lang.StringBuffer().append(">>").append(obj).toString());
			originalOut.println(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void println()
		{
			// An empty line still shows up in the log as a bare ">>" marker.
			owner.logStream.println(">>");
			originalOut.println();
		}
	}
}
