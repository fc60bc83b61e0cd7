// Replaces java.lang.Runtime and java.lang.Process (Java class library as IKVM exposes them): exec over System.Diagnostics.Process.
namespace java.lang
{
	public sealed class Runtime : Object
	{
		private static readonly Runtime runtime = new Runtime();

		private Runtime()
		{
		}

		public static Runtime getRuntime()
		{
			return runtime;
		}

		public Process exec(string[] cmdarray)
		{
			global::System.Diagnostics.ProcessStartInfo info = new global::System.Diagnostics.ProcessStartInfo(cmdarray[0]);
			global::System.Text.StringBuilder args = new global::System.Text.StringBuilder();
			for (int i = 1; i < cmdarray.Length; i++)
			{
				if (i > 1)
				{
					args.Append(' ');
				}
				args.Append('"').Append(cmdarray[i].Replace("\"", "\\\"")).Append('"');
			}
			info.Arguments = args.ToString();
			info.UseShellExecute = false;
			try
			{
				global::System.Diagnostics.Process.Start(info);
				// The started process is dropped, so the returned Process is empty; Java's Process
				// exposes the child's streams, exitValue and waitFor.
				return new Process();
			}
			catch (global::System.Exception ex)
			{
				throw new java.io.IOException("Cannot run program \"" + cmdarray[0] + "\": " + ex.Message, ex);
			}
		}
	}

	public class Process : Object
	{
		internal Process()
		{
		}
	}
}
