/*
 * List item that shows its text as the subtitle beside one image shared by every instance.
 */
namespace App.Game.Views;

public sealed class MenuItem : object, vn.me.Callbacks.IListItem
{
	public int Index;

	private string text;

	public int Kind;

	public int Value;

	/// <summary>
	/// Loaded by the first constructor call and reused by all later items, so assigning it anywhere
	/// changes the image for every menu item.
	/// </summary>
	public static game.platform.IImage DefaultImage;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public MenuItem(int index, string text, int kind, int value)
	{
		Index = index;
		this.text = text;
		Kind = kind;
		Value = value;
		if (DefaultImage == null)
		{
			DefaultImage = global::App.Widgets.Animation.ImageLoader.a("/common.dat", 5);
		}
	}

	public game.platform.IImage GetImage()
	{
		return DefaultImage;
	}

	public game.platform.IImage GetThumbnail()
	{
		return null;
	}

	public string GetSubtitle()
	{
		return text;
	}

	public string GetTitle()
	{
		return null;
	}

	public string GetDescription()
	{
		return null;
	}

	public string GetTooltip()
	{
		return null;
	}
}
