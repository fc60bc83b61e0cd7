/*
 * Records two key presses while Record Keys is on, then plays the new .rec file back through a
 * restart. It checks that the focus ends on the same kind of object as after the recorded presses.
 * The game is restarted once recording is on, and the file's first line must name the game's .jad.
 */
using System.IO;
using System.Linq;
using emulator;
using Xunit;
using static Tests.GameDriver;
using static Tests.TestEmulator;

namespace Tests
{
	// The game's keys recorded and played back.
	[Collection("Emulator")]
	public class RecordingTests
	{
		[Fact]
		public void RecordedKeysPlayBackTheSameFocusMoves()
		{
			string records = Path.Combine(Emulator.getAbsolutePath(), "records");
			int before = Directory.Exists(records) ? Directory.GetFiles(records, "*.rec").Length : 0;
			StartGame();
			Menu("Midlet", "Record Keys");
			Until(() => EmulatorState.recordKeys);
			StartGame();
			object user = Focused;
			Key(Down, Down);
			object remember = Focused;
			Assert.NotSame(user, remember);
			Menu("Midlet", "Record Keys");
			Until(() => !EmulatorState.recordKeys);
			Exit();
			// The newest recording is taken as the last file by name.
			string file = Directory.GetFiles(records, "*.rec").OrderBy(f => f).Last();
			Assert.Equal(before + 1, Directory.GetFiles(records, "*.rec").Length);
			Assert.Equal(TestEmulator.GameJad, InputRecording.ReadFirstLine(file));
			Assert.Equal(6, File.ReadAllLines(file).Length); // the .jad, the start time, two presses and two releases
			StartGame();
			// Focused objects are compared by type, since each start has its own instances.
			Assert.Same(Focused.GetType(), user.GetType());
			EmulatorState.recordFile = file;
			EmulatorState.isPlayBack = true;
			Menu("Midlet", "Restart");
			Until(() => !EmulatorState.isPlayBack, 20000);
			Assert.Same(remember.GetType(), Focused.GetType());
			File.Delete(file);
		}
	}
}
