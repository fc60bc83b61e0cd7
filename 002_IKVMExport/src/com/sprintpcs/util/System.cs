/*
 * setExitURI opens a string with the Windows default URL handler through rundll32. It does so only
 * when isWebLink accepts the string as an absolute http or https URI, and silently ignores
 * anything else. promptMasterVolume has an empty body.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.sprintpcs.util
{
	[SourceFile(null)]
	public class System : Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public System()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setExitURI(string str)
		{
			if (!isWebLink(str))
			{
				return;
			}
			try
			{
				// Because the command is passed as an array, str reaches rundll32 as one argument
				// even if it contains spaces.
				java.lang.Runtime.getRuntime().exec(new string[] { "rundll32", "url.dll,FileProtocolHandler", str });
			}
			catch (global::System.Exception ex)
			{
				Exception ex2 = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (ex2 == null)
				{
					throw;
				}
				Throwable.instancehelper_printStackTrace(ex2);
			}
		}

		public static void promptMasterVolume()
		{
		}

		private static bool isWebLink(string str)
		{
			global::System.Uri uri;
			return global::System.Uri.TryCreate(str, global::System.UriKind.Absolute, out uri) && (uri.Scheme == global::System.Uri.UriSchemeHttp || uri.Scheme == global::System.Uri.UriSchemeHttps);
		}
	}
}
