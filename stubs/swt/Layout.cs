// Replaces SWT's org.eclipse.swt.layout (GridLayout, GridData): the same sizing rules, placing WinForms controls.
using System.Collections.Generic;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.layout
{
	public sealed class GridData : java.lang.Object
	{
		public const int BEGINNING = 1, CENTER = 2, END = 3, FILL = 4;

		public const int VERTICAL_ALIGN_BEGINNING = 2, VERTICAL_ALIGN_CENTER = 4, VERTICAL_ALIGN_END = 8, VERTICAL_ALIGN_FILL = 16,
			HORIZONTAL_ALIGN_BEGINNING = 32, HORIZONTAL_ALIGN_CENTER = 64, HORIZONTAL_ALIGN_END = 128, HORIZONTAL_ALIGN_FILL = 256,
			GRAB_HORIZONTAL = 512, GRAB_VERTICAL = 1024;

		public int verticalAlignment = CENTER;

		public int horizontalAlignment = BEGINNING;

		public int widthHint = SWT.DEFAULT;

		public int heightHint = SWT.DEFAULT;

		public int horizontalIndent;

		public int verticalIndent;

		public int horizontalSpan = 1;

		public int verticalSpan = 1;

		public bool grabExcessHorizontalSpace;

		public bool grabExcessVerticalSpace;

		public int minimumWidth;

		public int minimumHeight;

		public bool exclude;

		public GridData()
		{
		}

		public GridData(int style)
		{
			if ((style & VERTICAL_ALIGN_BEGINNING) != 0) verticalAlignment = BEGINNING;
			if ((style & VERTICAL_ALIGN_CENTER) != 0) verticalAlignment = CENTER;
			if ((style & VERTICAL_ALIGN_FILL) != 0) verticalAlignment = FILL;
			if ((style & VERTICAL_ALIGN_END) != 0) verticalAlignment = END;
			if ((style & HORIZONTAL_ALIGN_BEGINNING) != 0) horizontalAlignment = BEGINNING;
			if ((style & HORIZONTAL_ALIGN_CENTER) != 0) horizontalAlignment = CENTER;
			if ((style & HORIZONTAL_ALIGN_FILL) != 0) horizontalAlignment = FILL;
			if ((style & HORIZONTAL_ALIGN_END) != 0) horizontalAlignment = END;
			grabExcessHorizontalSpace = (style & GRAB_HORIZONTAL) != 0;
			grabExcessVerticalSpace = (style & GRAB_VERTICAL) != 0;
		}

		public GridData(int horizontalAlignment, int verticalAlignment, bool grabExcessHorizontalSpace, bool grabExcessVerticalSpace)
		{
			this.horizontalAlignment = horizontalAlignment;
			this.verticalAlignment = verticalAlignment;
			this.grabExcessHorizontalSpace = grabExcessHorizontalSpace;
			this.grabExcessVerticalSpace = grabExcessVerticalSpace;
		}

		// SWT accepts both GridData and SWT alignment constants: 1 begin, 2 center, 3 end, 4 fill.
		internal static int Align(int value)
		{
			switch (value)
			{
			case SWT.CENTER:
			case CENTER:
				return CENTER;
			case SWT.RIGHT:
			case SWT.END:
			case END:
				return END;
			case FILL:
				return FILL;
			default:
				return BEGINNING;
			}
		}
	}

	public sealed class GridLayout : Layout
	{
		public int numColumns = 1;

		public bool makeColumnsEqualWidth;

		public int marginWidth = 5;

		public int marginHeight = 5;

		public int marginLeft;

		public int marginTop;

		public int marginRight;

		public int marginBottom;

		public int horizontalSpacing = 5;

		public int verticalSpacing = 5;

		public GridLayout()
		{
		}

		public GridLayout(int numColumns, bool makeColumnsEqualWidth)
		{
			this.numColumns = numColumns;
			this.makeColumnsEqualWidth = makeColumnsEqualWidth;
		}

		private sealed class Cell
		{
			internal Control control;

			internal GridData data;

			internal int row;

			internal int column;

			internal int hSpan;

			internal int vSpan;

			internal int width;

			internal int height;
		}

		private sealed class Grid
		{
			internal List<Cell> cells = new List<Cell>();

			internal int rows;

			internal int[] widths;

			internal int[] heights;

			internal bool[] growColumns;

			internal bool[] growRows;
		}

		private static readonly GridData defaultData = new GridData();

		/// <summary>
		/// The width hint is passed in but never used, so children are not measured against the
		/// available width here, unlike SWT's GridLayout, which uses it to narrow columns and
		/// re-measure wrapping controls.
		/// </summary>
		private Grid Build(Composite composite, int wHint)
		{
			int columns = System.Math.Max(1, numColumns);
			Grid grid = new Grid();
			List<bool[]> occupied = new List<bool[]>();
			int row = 0;
			int column = 0;
			foreach (Control control in composite.getChildren())
			{
				GridData data = control.getLayoutData() as GridData ?? defaultData;
				if (data.exclude)
				{
					continue;
				}
				Cell cell = new Cell();
				cell.control = control;
				cell.data = data;
				cell.hSpan = System.Math.Max(1, System.Math.Min(data.horizontalSpan, columns));
				cell.vSpan = System.Math.Max(1, data.verticalSpan);
				while (true)
				{
					if (column + cell.hSpan > columns)
					{
						row++;
						column = 0;
					}
					while (occupied.Count <= row + cell.vSpan)
					{
						occupied.Add(new bool[columns]);
					}
					bool free = true;
					for (int c = column; c < column + cell.hSpan; c++)
					{
						if (occupied[row][c])
						{
							free = false;
						}
					}
					if (free)
					{
						break;
					}
					column++;
				}
				for (int r = row; r < row + cell.vSpan; r++)
				{
					for (int c = column; c < column + cell.hSpan; c++)
					{
						occupied[r][c] = true;
					}
				}
				cell.row = row;
				cell.column = column;
				Point size = control.computeSize(data.widthHint, data.heightHint, true);
				cell.width = System.Math.Max(size.x, data.minimumWidth) + data.horizontalIndent;
				cell.height = System.Math.Max(size.y, data.minimumHeight) + data.verticalIndent;
				grid.cells.Add(cell);
				grid.rows = System.Math.Max(grid.rows, row + cell.vSpan);
				column += cell.hSpan;
			}
			grid.widths = new int[columns];
			grid.growColumns = new bool[columns];
			grid.heights = new int[grid.rows];
			grid.growRows = new bool[grid.rows];
			Size(grid, true);
			Size(grid, false);
			if (makeColumnsEqualWidth)
			{
				int max = 0;
				foreach (int w in grid.widths)
				{
					max = System.Math.Max(max, w);
				}
				for (int c = 0; c < columns; c++)
				{
					grid.widths[c] = max;
				}
			}
			return grid;
		}

		// Column widths (or row heights) from single-span cells, then widened for spanning cells.
		private void Size(Grid grid, bool horizontal)
		{
			int[] sizes = horizontal ? grid.widths : grid.heights;
			bool[] grow = horizontal ? grid.growColumns : grid.growRows;
			int spacing = horizontal ? horizontalSpacing : verticalSpacing;
			for (int pass = 0; pass < 2; pass++)
			{
				foreach (Cell cell in grid.cells)
				{
					int start = horizontal ? cell.column : cell.row;
					int span = horizontal ? cell.hSpan : cell.vSpan;
					int need = horizontal ? cell.width : cell.height;
					bool grabs = horizontal ? cell.data.grabExcessHorizontalSpace : cell.data.grabExcessVerticalSpace;
					if (pass == 0 && span == 1)
					{
						sizes[start] = System.Math.Max(sizes[start], need);
						grow[start] |= grabs;
					}
					else if (pass == 1 && span > 1)
					{
						int have = spacing * (span - 1);
						bool anyGrow = false;
						for (int i = start; i < start + span; i++)
						{
							have += sizes[i];
							anyGrow |= grow[i];
						}
						if (grabs && !anyGrow)
						{
							grow[start + span - 1] = true;
						}
						if (need > have)
						{
							// The whole shortfall goes to the last growing column or row in the
							// span, or to the last spanned one when none grows. SWT's GridLayout
							// spreads it evenly over the growing ones. For example, a shortfall of
							// 10 over two growing columns adds 10 to the second one here, where
							// SWT adds 5 to each.
							int target = start + span - 1;
							for (int i = start; i < start + span; i++)
							{
								if (grow[i])
								{
									target = i;
								}
							}
							sizes[target] += need - have;
						}
					}
				}
			}
		}

		private static void Distribute(int[] sizes, bool[] grow, int extra)
		{
			int count = 0;
			foreach (bool g in grow)
			{
				if (g)
				{
					count++;
				}
			}
			if (count == 0 || extra == 0)
			{
				return;
			}
			int each = extra / count;
			int rest = extra - each * count;
			for (int i = 0; i < sizes.Length; i++)
			{
				if (grow[i])
				{
					sizes[i] = System.Math.Max(0, sizes[i] + each + (rest-- > 0 ? 1 : 0));
				}
			}
		}

		private static int Sum(int[] sizes, int start, int span, int spacing)
		{
			int total = span > 0 ? spacing * (span - 1) : 0; // nothing before the first column or row
			for (int i = start; i < start + span && i < sizes.Length; i++)
			{
				total += sizes[i];
			}
			return total;
		}

		protected internal override Point computeSize(Composite composite, int wHint, int hHint, bool flushCache)
		{
			Grid grid = Build(composite, wHint);
			int width = Sum(grid.widths, 0, grid.widths.Length, horizontalSpacing) + 2 * marginWidth + marginLeft + marginRight;
			int height = grid.rows == 0 ? 0 : Sum(grid.heights, 0, grid.rows, verticalSpacing);
			height += 2 * marginHeight + marginTop + marginBottom;
			return new Point(wHint != SWT.DEFAULT ? wHint : width, hHint != SWT.DEFAULT ? hHint : height);
		}

		/// <summary>
		/// The flushCache argument is ignored here, since every call measures each child again
		/// through Build.
		/// </summary>
		protected internal override void layout(Composite composite, bool flushCache)
		{
			Rectangle area = composite.getClientArea();
			Grid grid = Build(composite, area.width);
			int availableWidth = area.width - 2 * marginWidth - marginLeft - marginRight;
			int availableHeight = area.height - 2 * marginHeight - marginTop - marginBottom;
			Distribute(grid.widths, grid.growColumns, availableWidth - Sum(grid.widths, 0, grid.widths.Length, horizontalSpacing));
			if (grid.rows > 0)
			{
				Distribute(grid.heights, grid.growRows, availableHeight - Sum(grid.heights, 0, grid.rows, verticalSpacing));
			}
			int left = area.x + marginWidth + marginLeft;
			int top = area.y + marginHeight + marginTop;
			foreach (Cell cell in grid.cells)
			{
				GridData data = cell.data;
				int cellX = left + Sum(grid.widths, 0, cell.column, horizontalSpacing) + (cell.column > 0 ? horizontalSpacing : 0);
				int cellY = top + Sum(grid.heights, 0, cell.row, verticalSpacing) + (cell.row > 0 ? verticalSpacing : 0);
				int cellW = Sum(grid.widths, cell.column, cell.hSpan, horizontalSpacing) - data.horizontalIndent;
				int cellH = Sum(grid.heights, cell.row, cell.vSpan, verticalSpacing) - data.verticalIndent;
				cellX += data.horizontalIndent;
				cellY += data.verticalIndent;
				int w = System.Math.Min(cell.width - data.horizontalIndent, cellW);
				int h = System.Math.Min(cell.height - data.verticalIndent, cellH);
				int x = cellX;
				int y = cellY;
				switch (GridData.Align(data.horizontalAlignment))
				{
				case GridData.CENTER: x += (cellW - w) / 2; break;
				case GridData.END: x += cellW - w; break;
				case GridData.FILL: w = cellW; break;
				}
				switch (GridData.Align(data.verticalAlignment))
				{
				case GridData.CENTER: y += (cellH - h) / 2; break;
				case GridData.END: y += cellH - h; break;
				case GridData.FILL: h = cellH; break;
				}
				cell.control.setBounds(x, y, w, h);
			}
		}
	}
}
