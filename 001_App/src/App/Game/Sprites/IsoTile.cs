using System.Runtime.CompilerServices;
using game.platform;
using IKVM.Attributes;
using vn.me.core;
using vn.me.Ui;

#pragma warning disable CS0109

namespace App.Game.Sprites {
	// A thing standing on the isometric map: its kind (0 plain, 1 actor, 2 shop item, 3 cursor, 4 animal, 5 barn shelf,
	// 6 stall sign), its foot point (X, Y), its hit box (offset from the foot point, width, height), the image drawn,
	// the command run when it is tapped, and Bottom, the depth it is sorted by.
	[SourceFile(null)]
	public class IsoTile : java.lang.Object {
		public int Kind;

		public int X;

		public int Y;

		public int OffsetX;

		public int OffsetY;

		public int Width;

		public int Height;

		public int HalfWidth;

		public int HalfHeight;

		public int Bottom;

		public int Passable;

		public IImage Image;

		public MenuCommand Command;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IsoTile(byte kind) : this(kind, 0, 0, 0, 0, 0, 0, null) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IsoTile(byte kind, int x, int y, int offsetX, int offsetY, int width, int height, IImage image) {
			Kind = kind;
			X = x;
			Y = y;
			OffsetX = offsetX;
			OffsetY = offsetY;
			Width = width;
			Height = height;
			// Shifting halves and rounds down for non-negative sizes: width 33 gives 16.
			HalfWidth = width >> 1;
			HalfHeight = height >> 1;
			// Depth starts at the foot point; callers may move it later.
			Bottom = y;
			Image = image;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Contains(int x, int y) {
			// The box is half-open, so the right and bottom edges are outside and a zero width or
			// height contains nothing. With X 10, OffsetX -5 and Width 20, x runs from 5 to 24.
			return x >= X + OffsetX && x < X + OffsetX + Width && y >= Y + OffsetY && y < Y + OffsetY + Height;
		}

		// Subclasses draw themselves; a plain tile has nothing to draw.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void DrawImage() {
		}

		// The diamond of the hit box: white when highlighted (the tile under the cursor), dark otherwise.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void DrawOutline(bool highlighted) {
			IGraphics g = BaseCanvas.Graphics;
			int left = X + OffsetX;
			int top = Y + OffsetY;
			g.setColor(highlighted ? 0xFFFFFF : 0x404040);
			// The four edges join the left, top, right and bottom midpoints of the box.
			g.drawLine(left, top + HalfHeight, left + HalfWidth, top);
			g.drawLine(left + HalfWidth, top, left + Width, top + HalfHeight);
			g.drawLine(left + Width, top + HalfHeight, left + HalfWidth, top + Height);
			g.drawLine(left + HalfWidth, top + Height, left, top + HalfHeight);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void OnTap() {
		}
	}
}
