using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	// "Author" link. The code names no address: a reserved .example address stands in.
	internal sealed class J : SelectionAdapter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal J(AboutDialog dialog)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void widgetSelected(SelectionEvent e)
		{
			// Each selection opens the author page through BrowserLauncher. Nothing in the dialog
			// changes.
			BrowserLauncher.Open("http://kemulator.example/author");
		}
	}
}
