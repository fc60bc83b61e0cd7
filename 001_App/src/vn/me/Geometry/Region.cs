/*
 * A rectangle given by its top-left X and Y. Its width and height are kept in Size, as Size.X and
 * Size.Y.
 */
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable CS0109

namespace vn.me.Geometry {
    [SourceFile(null)]
    public sealed class Region : java.lang.Object {
        public int X;
        public int Y;
        public Point Size;

        public Region(int x, int y, int width, int height) {
            X = x;
            Y = y;
            Size = new Point(width, height);
        }
    }
}
