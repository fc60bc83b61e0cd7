/*
 * Supplies the image and text fields shown for one list row; any of them may be null, as ImageItem
 * shows.
 */
using game.platform;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace vn.me.Callbacks {
	[SourceFile(null)]
	public interface IListItem {
		IImage GetImage();
		IImage GetThumbnail();
		string GetSubtitle();
		string GetTitle();
		string GetDescription();
		string GetTooltip();
	}
}
