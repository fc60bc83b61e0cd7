/*
 * A mutable column and row pair. Both constructors set the private state field to zero, and the
 * no-argument constructor places the cell at column 0, row 0.
 */
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable CS0109

namespace vn.me.Geometry {
    [SourceFile(null)]
    public sealed class GridCell : java.lang.Object {
        public int Column;
        public int Row;
        private int state;

        public GridCell(int column, int row) {
            Column = column;
            Row = row;
            state = 0;
        }

        public GridCell() {
            Column = 0;
            Row = 0;
            state = 0;
        }
    }
}
