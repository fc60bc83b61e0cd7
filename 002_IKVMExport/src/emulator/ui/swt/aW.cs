using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	// "Check new version" link. The code names no address: a reserved .example address stands in.
	internal sealed class aW : SelectionAdapter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal aW(AboutDialog dialog)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void widgetSelected(SelectionEvent e)
		{
			// Opens the version page in the user's browser through BrowserLauncher.
			BrowserLauncher.Open("http://kemulator.example/version");
		}
	}
}
