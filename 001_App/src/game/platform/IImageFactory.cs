/*
 * Creates images in four ways: blank at a given size, decoded from a byte range, cut from a region
 * of another image with a transform, or built from int pixel data.
 */
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	[SourceFile(null)]
	public interface IImageFactory {
		IImage createImage(int width, int height);
		IImage createImage(byte[] data, int offset, int length);
		IImage createImage(IImage source, int x, int y, int width, int height, int transform);
		IImage createRGBImage(int[] rgb, int width, int height, bool processAlpha);
	}
}
