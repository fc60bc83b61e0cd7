using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable CS0109

namespace vn.me.Geometry {
    [SourceFile(null)]
    public sealed class Region : java.lang.Object {
        public int Width;
        public int Height;
        public Point Offset;

        public Region(int width, int height, int offsetX, int offsetY) {
            Width = width;
            Height = height;
            Offset = new Point(offsetX, offsetY);
        }
    }
}
