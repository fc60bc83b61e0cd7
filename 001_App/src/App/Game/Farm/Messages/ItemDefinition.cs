/*
 * Holds the display data for one list entry, serves it through getters, and loads images from
 * asset names when they are requested.
 */
using vn.me.Callbacks;
using App.Dispatch;
using game.platform;

namespace App.Game.Farm.Messages
{
	public sealed class ItemDefinition : java.lang.Object, IListItem
	{
		public int Level;
		public string Title;
		public string Caption;
		public string Description;
		public string IconName;
		public string SelectedIconName;
		public byte Variant;
		public string Tag;
		public IImage Image;
		private string details;
		
		public ItemDefinition()
		{
			this.Description = "";
			this.SelectedIconName = "";
		}
		
		public IImage GetImage()
		{
			// An Image that was set directly takes priority over IconName, and the result is null
			// when neither is set.
			if (this.Image != null)
				return this.Image;
			if (this.IconName != null)
				return Assets.a(this.IconName, false);
			return null;
		}
		
	public IImage GetThumbnail()
	{
			// When Variant is zero, a shared stock image is used instead of SelectedIconName.
			if (this.Variant == (byte)0)
				return Assets.Images.pb;
			return Assets.a(this.SelectedIconName, false);
		}

	public string GetSubtitle()
	{
			return Caption;
		}

		/// <summary>
		/// The title comes from Description, which starts as an empty string.
		/// </summary>
		public string GetTitle()
		{
			return Description;
		}
		
		public string GetDescription(){
			return details;
		}
		public string GetTooltip(){
			return null;
		}
	}//END CLASS
}
