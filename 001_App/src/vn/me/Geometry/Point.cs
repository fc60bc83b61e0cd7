/*
 * A mutable integer pair. Region also uses it to hold a width and height, stored as X and Y.
 */
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable CS0109

namespace vn.me.Geometry {
    [SourceFile(null)]
    public sealed class Point : java.lang.Object {
        public int X;
        public int Y;

        public Point() {
        }

        public Point(int x, int y) {
            X = x;
            this.Y = y;
        }
    }
}
