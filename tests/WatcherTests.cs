/*
 * Starts the game's midlet in the emulator and opens the Watcher tool on it. It then finds the
 * tree row for BaseCanvas.FrameCount and edits that field through the tree's in-place editor. It
 * checks that the new value reaches the running game and, after Refresh, the tree. Finally it
 * checks that text the field's type can't take is refused.
 */
using System.Linq;
using emulator;
using emulator.ui.swt;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using vn.me.core;
using Xunit;
using static Tests.TestEmulator;

namespace Tests
{
	[Collection("Emulator")]
	public class WatcherTests
	{
		[Fact]
		public void WatcherShowsAndEditsAStaticFieldOfTheRunningMidlet()
		{
			Start(GameJad);
			try
			{
				// Waits until the game has drawn a frame, so FrameCount is above zero before it is
				// read.
				Until(() => BaseCanvas.FrameCount > 0, 20000);
				Menu("Tool", "Watcher");
				Shell watcher = Windows.WaitFor("Watcher");
				Tree tree = On(() => Windows.Find<Tree>(watcher, t => true));
				// Column 0 holds the field name and type, column 1 its value.
				System.Func<TreeItem> field = () => tree.getItems().Single(i => i.getText(0) == "BaseCanvas").getItems().Single(i => i.getText(0) == "FrameCount : Int32");
				TreeItem frames = On(field);
				Assert.True(int.Parse(On(() => frames.getText(1))) > 0);
				System.Action<string> edit = value => On(() =>
				{
					// Opening the row's editor takes a default selection on the row, and key 13
					// (Enter) commits the text.
					tree.notifyListeners(SWT.DefaultSelection, new Event { item = field() });
					Text editor = Windows.Find<Text>(tree, t => true);
					editor.setText(value);
					Windows.Press(editor, 13);
				});
				edit("1000000");
				// Checked without waiting, because the edit is applied before the On call returns.
				Assert.True(BaseCanvas.FrameCount >= 1000000);
				Until(() => BaseCanvas.FrameCount > 1000000);
				On(() => Windows.Click(Windows.Find<Button>(watcher, b => Windows.Text(b) == "Refresh")));
				// The tree only shows values newer than the edit after Refresh is clicked.
				Until(() => int.Parse(On(() => field().getText(1))) > 1000000);
				// a text that is no value of the field's type leaves the field as it is and says so in the log
				edit("many");
				Assert.True(BaseCanvas.FrameCount > 1000000);
				Until(() => On(() => LogConsole.GetLogText((LogConsole)Emulator.getEmulator().getLogStream()).getText()).Contains("Watcher: 'many' is not a value of type Int32"));
				On(() => watcher.close());
			}
			finally
			{
				// Runs in finally, so the emulator exits even when an assertion fails.
				Exit();
			}
		}
	}
}
