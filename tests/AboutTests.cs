/*
 * Opens Help > About and checks the window's label against Emulator.getInfoString(), its styled
 * text against res/help and its logo's size, then closes it with OK.
 */
using System.IO;
using System.Linq;
using emulator;
using org.eclipse.swt.custom;
using org.eclipse.swt.widgets;
using Xunit;
using static Tests.TestEmulator;

namespace Tests
{
	[Collection("Emulator")]
	public class AboutTests
	{
		[Fact]
		public void AboutShowsTheInfoStringTheHelpTextAndTheLogo()
		{
			Start();
			Menu("Help", "About");
			Shell about = Windows.WaitFor("About & Help");
			On(() =>
			{
				Assert.Equal(Emulator.getInfoString(), Windows.Text(Windows.Find<CLabel>(about, l => true)));
				// the help file's lines, '$' headings without their mark
				string[] help = File.ReadAllLines(Path.Combine(Emulator.getAbsolutePath(), "res", "help"));
				// Lines "$Keys" and "5 = fire" must read "Keys\n5 = fire\n": a newline ends every
				// line, the last one too.
				Assert.Equal(string.Join("\n", help.Select(l => l.TrimStart('$'))) + "\n", Windows.Text(Windows.Find<StyledText>(about, t => true)));
				// StyledText is itself an SWT Canvas, so it is left out to reach the logo.
				Canvas logo = Windows.Find<Canvas>(about, c => !(c is StyledText));
				Assert.True(logo.getSize().x >= 156 && logo.getSize().y >= 146);
			});
			On(() => Windows.Click(Windows.Find<Button>(about, b => Windows.Text(b) == "OK")));
			Until(() => On(() => about.isDisposed()));
		}
	}
}
