/*
 * Receives a downloaded shop image for one ShopItem and stores it on that item. When the shop
 * screen shows a shop of type 3 or 4, it also copies the image to every listed item that shares
 * the same ShopId.
 */
namespace App.Game.Views;

internal sealed class ShopImageLoader : object, vn.me.Callbacks.IDataCallback
{
	private ShopItem item;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal ShopImageLoader(ShopItem item)
	{
		this.item = item;
	}

	void vn.me.Callbacks.IDataCallback.Receive(object data)
	{
		OnImageLoaded(data);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void OnImageLoaded(object data)
	{
		object[] parts = (object[])data;
		string text = (string)parts[0];
		byte[] array = (byte[])parts[1];
		// Replies for other urls are ignored, leaving the item's Image untouched.
		if (!java.lang.String.instancehelper_equals(text, item.ImageUrl))
		{
			return;
		}
		item.Image = game.platform.DriverManager.imageFactory.createImage(array, 0, array.Length);
		// The copy step runs only while the current screen's title is SHOP_SCREEN; elsewhere only
		// this item is updated.
		if (!java.lang.String.instancehelper_equals(((global::App.Me.Screens.GameScreen)vn.me.core.BaseCanvas.CurrentScreen).Title, "SHOP_SCREEN"))
		{
			return;
		}
		global::App.Buddy.Screens.ShopScreen screen = (global::App.Buddy.Screens.ShopScreen)vn.me.core.BaseCanvas.CurrentScreen;
		game.platform.IImage image = item.Image;
		int shopId = item.ShopId;
		switch (screen.shopType)
		{
		case 3:
		case 4:
			if (global::App.Buddy.Screens.ShopScreen.itemLists != null && global::App.Buddy.Screens.ShopScreen.itemLists[0] != null)
			{
				// Walks the first list backwards and updates each entry whose ShopId matches,
				// duplicates included.
				for (int i = global::App.Buddy.Screens.ShopScreen.itemLists[0].size() + -1; i >= 0; i += -1)
				{
					ShopItem entry;
					if ((entry = (ShopItem)global::App.Buddy.Screens.ShopScreen.itemLists[0].elementAt(i)).ShopId == shopId)
					{
						entry.Image = image;
					}
				}
			}
			break;
		}
	}
}
