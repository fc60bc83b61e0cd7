using System.Runtime.CompilerServices;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	// "Online Manual" button: there is no online manual, so the help file shipped beside the program opens.
	internal sealed class ac : SelectionAdapter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ac(AboutDialog dialog)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void widgetSelected(SelectionEvent e)
		{
			// Builds an absolute file URI from the program's own path plus /res/help, so the
			// browser opens the local help.
			BrowserLauncher.Open(new System.Uri(System.IO.Path.GetFullPath(new java.lang.StringBuffer().append(Emulator.getAbsolutePath()).append("/res/help").toString())).AbsoluteUri);
		}
	}
}
