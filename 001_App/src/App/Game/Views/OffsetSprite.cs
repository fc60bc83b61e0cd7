/*
 * Tile sprite whose image and base drawing are placed relative to its own X and Y.
 */
namespace App.Game.Views;

public sealed class OffsetSprite : global::App.Game.Sprites.IsoTile
{
	public string Label;

	public byte Kind;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public OffsetSprite()
		: base(0, 0, 0, 0, 0, 0, 0, null)
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public OffsetSprite(int x, int y)
		: base(0, x, y, 0, 0, 0, 0, null)
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public sealed override void DrawImage()
	{
		// Moving the origin lets Image and the base drawing use coordinates relative to X and Y.
		// The final translate restores the origin and must mirror this one, or later drawing on
		// the shared Graphics is shifted.
		vn.me.core.BaseCanvas.Graphics.translate(X, Y);
		vn.me.core.BaseCanvas.Graphics.drawImage(Image, 0, 0, 33);
		vn.me.core.BaseCanvas.Graphics.setColor(16777215);
		base.DrawImage();
		vn.me.core.BaseCanvas.Graphics.translate(-X, -Y);
	}
}
