/*
 * Looks up user-facing strings in language/default.txt under the application path, falling back to
 * the caller's default text. LoadLanguage has to run first; until it succeeds, or if it fails,
 * every lookup returns the default.
 */
using System;
using emulator;
using java.io;
using java.lang;
using java.util;

namespace emulator
{
	public sealed class Localization : java.lang.Object
	{
		
		internal static java.util.PropertyResourceBundle resourceBundle;
		
		internal static string localEncoding;

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetLocalizedString(string localProp, string Default)
		{
			if (Localization.resourceBundle != null)
			{
				try
				{
					// The text is turned back into ISO-8859-1 bytes and decoded with the encoding
					// named in the file. A missing key or an unknown encoding throws here and
					// yields Default.
					return java.lang.String.newhelper(java.lang.String.instancehelper_getBytes(Localization.resourceBundle.getString(localProp), "ISO-8859-1"), Localization.localEncoding);
				}
				catch (java.lang.Exception)
				{
					return Default;
				}
			}
			return Default;
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void LoadLanguage()
		{
			try
			{
				java.io.FileInputStream in_ = new java.io.FileInputStream(new java.lang.StringBuffer().append(Emulator.getAbsolutePath()).append("/language/default.txt").toString());
				Localization.resourceBundle = new java.util.PropertyResourceBundle(in_);
				in_.close();
				// The file must define LOCAL_ENCODEING, spelled this way; without it getString
				// throws and the bundle is dropped.
				Localization.localEncoding = Localization.resourceBundle.getString("LOCAL_ENCODEING");
			}
			catch (java.lang.Exception)
			{
				Localization.resourceBundle = null;
			}
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Localization()
			: base()
		{
		}
	}
}
