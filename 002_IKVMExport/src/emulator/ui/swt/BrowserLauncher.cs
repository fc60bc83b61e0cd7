/*
 * Opens an address in a browser. On Unix or macOS it runs the xdg-open program found on PATH. On
 * other platforms it hands the address to the shell. Whenever no opener is found or starting one
 * throws, it prints a message instead.
 */
using System.Runtime.CompilerServices;
using java.lang;

namespace emulator.ui.swt
{
	// Opens an address with the platform's browser (xdg-open where there is one), or says in the log that there is none.
	internal static class BrowserLauncher
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Open(string url)
		{
			try
			{
				// On Unix and MacOSX the address goes to xdg-open; every other platform lets the
				// shell pick the program.
				if (System.Environment.OSVersion.Platform == System.PlatformID.Unix || System.Environment.OSVersion.Platform == System.PlatformID.MacOSX)
				{
					string opener = FindOnPath("xdg-open");
					if (opener == null)
					{
						java.lang.System.@out.println(new StringBuffer().append("No browser found to open ").append(url).toString());
						return;
					}
					// The address is quoted so it reaches xdg-open as one argument. With
					// UseShellExecute false, the file found on PATH is started directly.
					System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(opener, new StringBuffer().append("\"").append(url).append("\"").toString()) { UseShellExecute = false });
					return;
				}
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url) { UseShellExecute = true });
			}
			catch (System.Exception)
			{
				// Any exception from Process.Start ends here and prints the same message as a
				// missing opener.
				java.lang.System.@out.println(new StringBuffer().append("No browser found to open ").append(url).toString());
			}
		}

		/// <summary>
		/// Returns the first PATH folder, in PATH order, that holds a file with this exact name.
		/// Returns null when PATH is unset or no folder has the file.
		/// </summary>
		private static string FindOnPath(string name)
		{
			string path = System.Environment.GetEnvironmentVariable("PATH");
			if (path == null)
			{
				return null;
			}
			foreach (string folder in path.Split(System.IO.Path.PathSeparator))
			{
				string file = System.IO.Path.Combine(folder, name);
				if (System.IO.File.Exists(file))
				{
					return file;
				}
			}
			return null;
		}
	}
}
