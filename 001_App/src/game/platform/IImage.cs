/*
 * A bitmap that reports its size, copies its pixels into an int array, and gives access to a
 * graphics context for drawing onto it.
 */
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	[SourceFile(null)]
	public interface IImage {
		int getHeight();
		void getRGB(int[] rgbData, int offset, int scanLength, int x, int y, int width, int height);
		int getWidth();
		IGraphics getGraphics2();
		void beginGraphics();
		void endGraphics();
	}
}
