/*
 * Adapts the public Caption and Image fields to the list item interface. GetImage returns Image
 * and GetSubtitle returns Caption, while the thumbnail, description and tooltip are always null.
 */
namespace App.Game.Views;

public sealed class ListEntry : object, vn.me.Callbacks.IListItem
{
	public string Caption;

	private string title;

	public int Order;

	public game.platform.IImage Image;

	public int Value;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public ListEntry()
	{
	}

	public game.platform.IImage GetImage()
	{
		return this.Image;
	}

	public game.platform.IImage GetThumbnail()
	{
		return null;
	}

	public string GetSubtitle()
	{
		return Caption;
	}

	public string GetTitle()
	{
		return title;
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
