/*
 * Holds display data for a catalogue image and loads the bitmap for ImageId on demand, using
 * Assets.b when LoadMode is 3 and Assets.a otherwise.
 */
namespace App.Game.Views;

public class ImagePanel : global::App.Screens.ImageHolder
{
	public int ImageId;

	public string Name;

	public string Info;

	public int Level;

	public int Price;

	public int LoadMode;

	public int Option;

	public int Amount;

	public int Total;

	public string Note;

	public byte Kind;

	public int p, t;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public ImagePanel()
		: base(null)
	{
		LoadMode = 0;
		Option = 0;
		PosY = 30;
		PosX = 30;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void RefreshImage()
	{
		game.platform.IImage image = LoadMode switch
		{
			3 => global::App.Dispatch.Assets.b(ImageId), 
			_ => global::App.Dispatch.Assets.a(ImageId), 
		};
		// Only an image wider than Assets.os replaces the current one. Otherwise the previous
		// Image and offsets stay, so a null or narrow load leaves the panel unchanged.
		if (image != null && image.getWidth() > global::App.Dispatch.Assets.os)
		{
			Image = image;
			OffsetX = Image.getWidth();
			OffsetY = Image.getHeight();
		}
	}
}
