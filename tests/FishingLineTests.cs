using App.Battle;
using Xunit;

namespace Tests
{
	// The fishing scene casts and reels its line along ArcPath curves.
	public class FishingLineTests
	{
		[Fact]
		public void LineRunsFromTheRodTipToTheFloat()
		{
			// Step 0 is the rod tip (100, 50); step 40, and scaled step 80, both reach the float
			// (40, 103).
			ArcPath path = new ArcPath(100, 50, 84, 20, 40, 103);
			Assert.Equal(new[] { 100, 50 }, path.GetPoint(0));
			Assert.Equal(new[] { 40, 103 }, path.GetPoint(40));
			Assert.Equal(new[] { 40, 103 }, path.GetScaledPoint(80));
			Assert.Equal(new[] { 77, 48 }, path.GetPoint(20));
		}
	}
}
