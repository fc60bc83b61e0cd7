/*
 * Represents one shop entry both as a drawable tile and as a list row. BuildStatusText turns the
 * prices, name and restriction into the Status and Description strings that GetTitle and
 * GetSubtitle return, so it must run after those fields are filled. ShowInfo and ShowDetails
 * assemble label lines and open a dialog. Both call GetImage, which sends a single image request
 * through ShopImageLoader when ShopId is positive. Equality and hashing depend only on Key.
 */
namespace App.Game.Views;

public sealed class ShopItem : global::App.Game.Sprites.IsoTile, vn.me.Callbacks.IListItem
{
	public bool Selected;

	public byte Source;

	public game.platform.IImage Preview;

	public int ShopId;

	public string Key;

	public byte Restriction;

	public int Category;

	public string Name;

	public int Count;

	public int Quantity;

	public int Gold;

	public int Value;

	public int Silver;

	public string Description;

	public int Durability;

	public byte Grade;

	public string Note;

	public int Level;

	public string Extra;

	public bool ShowOverlay;

	public string Status;

	public string ImageUrl;

	public string IconKey;

	public byte State;

	public int j, o, l, qx;

	private bool imageRequested;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public ShopItem()
		: base(2)
	{
		Selected = false;
		// With ShopId at -1, GetImage sends no image request until a positive id is assigned.
		ShopId = -1;
		Key = "";
		Extra = "";
		Status = "";
		ImageUrl = "";
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public ShopItem(int category, int x, int y, int quantity, game.platform.IImage image, game.platform.IImage preview)
		: base(2)
	{
		Selected = false;
		ShopId = -1;
		Key = "";
		Extra = "";
		Status = "";
		ImageUrl = "";
		Category = category;
		X = x;
		Y = y;
		Quantity = quantity;
		Image = image;
		Preview = preview;
	}

	// The hit box and depth follow the position and size the server sent.
	public void g()
	{
		// The shift rounds halves down: a width of 31 gives 15.
		HalfWidth = Width >> 1;
		HalfHeight = Height >> 1;
		Bottom = Y;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void BuildStatusText()
	{
		// Gold gives the primary price line, with the amount digit-grouped.
		if (Gold > 0)
		{
			Status = global::App.Game.Farm.Messages.GameMessageHub.GetText(0) + ": " + global::App.Dispatch.Util.FormatGrouped(Gold) + " " + global::App.Game.Farm.Messages.GameMessageHub.GetText(84);
		}
		if (Silver > 0)
		{
			// Silver becomes the price line when there is no gold; otherwise it is appended in
			// brackets. For example, gold 1200 and silver 50 read as the price label, grouped
			// 1200, the gold unit, then 50 and the silver unit in brackets. With neither price,
			// Status keeps its earlier value.
			Status = Gold <= 0 ? (global::App.Game.Farm.Messages.GameMessageHub.GetText(0) + ": " + global::App.Dispatch.Util.FormatGrouped(Silver) + " " + global::App.Game.Farm.Messages.GameMessageHub.GetText(251)) : (Status + " (" + global::App.Dispatch.Util.FormatGrouped(Silver) + " " + global::App.Game.Farm.Messages.GameMessageHub.GetText(251) + ")");
		}
		Description = Name;
		// Only categories 4 and 9 get a restriction suffix; all others use the bare Name.
		if (Category != 4 && Category != 9)
		{
			return;
		}
		// Restriction is read as signed, so a stored 255 becomes -1. Like any value other than 0
		// or 1, it leaves the bare Name.
		Description = (sbyte)Restriction switch
		{
			1 => Name + " (" + global::App.Game.Farm.Messages.GameMessageHub.GetText(212) + ")", 
			0 => Name + " (" + global::App.Game.Farm.Messages.GameMessageHub.GetText(213) + ")", 
			_ => Description, 
		};
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void ShowInfo(bool brief, vn.me.Ui.MenuCommand left, vn.me.Ui.MenuCommand middle, vn.me.Ui.MenuCommand right)
	{
		// Lines are gathered in a vector, then copied into a string array for the dialog.
		java.util.Vector vector = new java.util.Vector();
		if (brief)
		{
			if (Level > 0)
			{
				vector.addElement(global::App.Game.Farm.Messages.GameMessageHub.GetText(57) + ": " + Level);
			}
			// A negative durability shows a fixed message instead of a count; otherwise the line
			// reads like 750/1000.
			if (Durability < 0)
			{
				vector.addElement(global::App.Game.Farm.Messages.GameMessageHub.GetText(317) + ": " + global::App.Game.Farm.Messages.GameMessageHub.GetText(318));
			}
			else
			{
				vector.addElement(global::App.Game.Farm.Messages.GameMessageHub.GetText(317) + ": " + Durability + "/1000");
			}
			if (Note != null && java.lang.String.instancehelper_length(Note) > 0)
			{
				vector.addElement(global::App.Game.Farm.Messages.GameMessageHub.GetText(353) + ": " + Note);
			}
		}
		else
		{
			// Full mode lists the raw, ungrouped prices: gold with silver after a comma, or silver
			// alone. There is no price line when both are zero.
			string text = global::App.Game.Farm.Messages.GameMessageHub.GetText(0) + ": ";
			if (Gold > 0)
			{
				text = text + Gold + " " + global::App.Game.Farm.Messages.GameMessageHub.GetText(84);
				if (Silver > 0)
				{
					text = text + ", " + Silver + " " + global::App.Game.Farm.Messages.GameMessageHub.GetText(251);
				}
				vector.addElement(text);
			}
			else if (Silver > 0)
			{
				text = text + Silver + " " + global::App.Game.Farm.Messages.GameMessageHub.GetText(251);
				vector.addElement(text);
			}
			if (Level > 0)
			{
				vector.addElement(global::App.Game.Farm.Messages.GameMessageHub.GetText(57) + ": " + Level);
			}
			if (Note != null && java.lang.String.instancehelper_length(Note) > 0)
			{
				vector.addElement(global::App.Game.Farm.Messages.GameMessageHub.GetText(353) + ": " + Note);
			}
			if (Extra != null && !java.lang.String.instancehelper_equals(Extra, ""))
			{
				vector.addElement(global::App.Game.Farm.Messages.GameMessageHub.GetText(354) + ": " + Extra);
			}
		}
		string[] labels = new string[vector.size()];
		for (int i = 0; i < labels.Length; i++)
		{
			labels[i] = (string)vector.elementAt(i);
		}
		// GetImage may send the image request on its first call. While no image is loaded, the
		// dialog gets ImageUrl instead of a bitmap.
		if (this.GetImage() == null)
		{
			global::App.Dialogs.MenuHandler.Instance.OpenDialog(ImageUrl, Name, labels, left, middle, right, false);
		}
		else
		{
			global::App.Dialogs.MenuHandler.Instance.OpenImageDialog(this.GetImage(), Name, labels, left, middle, right, false);
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public game.platform.IImage GetImage()
	{
		// Requests at most once per item, and only with a positive ShopId and a non-null url.
		// ShopImageLoader fills Image when the reply arrives, so until then this returns whatever
		// Image holds, possibly null.
		if (!imageRequested && ShopId > 0)
		{
			string url = ImageUrl;
			if (url != null)
			{
				imageRequested = true;
				global::Net.Connection.ConnectionManager.Connect();
				global::Net.Connection.ServerConnection.GetInstance().RegisterHandler(url, new ShopImageLoader(this));
				// The message carries the current player's id, not the item's.
				global::Net.Connection.ServerConnection.GetInstance().SendMessage(global::App.Dialogs.GameState.CurrentPlayer.Id, url);
			}
		}
		return Image;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public sealed override void DrawImage()
	{
		// Image is reloaded from IconKey on every draw, replacing any value stored earlier.
		Image = global::App.Dispatch.Assets.a(IconKey, false);
		// When the lookup yields Assets.ot, an outline plus a cycling glyph is drawn instead. The
		// glyph index (FrameCount >> 1) % 6 changes every second frame, so FrameCount 13 shows
		// glyph 0.
		if (Image != global::App.Dispatch.Assets.ot)
		{
			vn.me.core.BaseCanvas.Graphics.drawImage(Image, X, Y, 33);
		}
		else
		{
			base.DrawOutline(false);
			global::App.Widgets.Animation.Fonts.FontStyle.Draw(vn.me.core.BaseCanvas.Graphics, (vn.me.core.BaseCanvas.FrameCount >> 1) % 6, X, Bottom, 3);
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public game.platform.IImage GetThumbnail()
	{
		// The shop's common image serves as the thumbnail only when ShowOverlay is set.
		return ShowOverlay ? global::App.Buddy.Screens.ShopScreen.commonImage : null;
	}

	public string GetSubtitle()
	{
		return Description;
	}

	public string GetTitle()
	{
		return Status;
	}

	public string GetDescription()
	{
		return "";
	}

	public string GetTooltip()
	{
		return "";
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void ShowDetails(vn.me.Ui.MenuCommand left, vn.me.Ui.MenuCommand middle, vn.me.Ui.MenuCommand right)
	{
		java.util.Vector vector = new java.util.Vector();
		string text = global::App.Game.Farm.Messages.GameMessageHub.GetText(0) + ": ";
		if (Gold > 0)
		{
			text = text + Gold + " " + global::App.Game.Farm.Messages.GameMessageHub.GetText(84);
			if (Silver > 0)
			{
				text = text + ", " + Silver + " " + global::App.Game.Farm.Messages.GameMessageHub.GetText(251);
			}
			vector.addElement(text);
		}
		else if (Silver > 0)
		{
			text = text + Silver + " " + global::App.Game.Farm.Messages.GameMessageHub.GetText(251);
			vector.addElement(text);
		}
		if (Level > 0)
		{
			vector.addElement(global::App.Game.Farm.Messages.GameMessageHub.GetText(57) + ": " + Level);
		}
		// Categories 21 through 61 show a fixed line instead of the restriction, and categories 1
		// and 10 show neither.
		if (Category >= 21 && Category <= 61)
		{
			vector.addElement(global::App.Game.Farm.Messages.GameMessageHub.GetText(547));
		}
		else if (Category != 1 && Category != 10)
		{
			// Restriction is read as signed. 255 becomes -1 and shows both labels joined by a
			// dash, 1 shows the first label, and anything else shows the second.
			text = global::App.Game.Farm.Messages.GameMessageHub.GetText(352) + ": " + ((sbyte)Restriction switch
			{
				-1 => global::App.Game.Farm.Messages.GameMessageHub.GetText(212) + "-" + global::App.Game.Farm.Messages.GameMessageHub.GetText(213), 
				1 => global::App.Game.Farm.Messages.GameMessageHub.GetText(212), 
				_ => global::App.Game.Farm.Messages.GameMessageHub.GetText(213), 
			});
			vector.addElement(text);
		}
		if (Note != null && java.lang.String.instancehelper_length(Note) > 0)
		{
			vector.addElement(global::App.Game.Farm.Messages.GameMessageHub.GetText(353) + ": " + Note);
		}
		if (Extra != null && !java.lang.String.instancehelper_equals(Extra, ""))
		{
			vector.addElement(global::App.Game.Farm.Messages.GameMessageHub.GetText(354) + ": " + Extra);
		}
		string[] labels = new string[vector.size()];
		for (int i = 0; i < labels.Length; i++)
		{
			labels[i] = (string)vector.elementAt(i);
		}
		if (this.GetImage() == null)
		{
			global::App.Dialogs.MenuHandler.Instance.OpenDialog(ImageUrl, Name, labels, left, middle, right, false);
		}
		else
		{
			global::App.Dialogs.MenuHandler.Instance.OpenImageDialog(this.GetImage(), Name, labels, left, middle, right, false);
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public sealed override bool equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		// Runtime types must match exactly. After that only Key is compared, so items with the
		// same Key, or with two null Keys, are equal whatever their other fields hold.
		if (GetType() != obj.GetType())
		{
			return false;
		}
		ShopItem other = (ShopItem)obj;
		if (Key == null)
		{
			if (other.Key != null)
			{
				return false;
			}
		}
		else if (!java.lang.String.instancehelper_equals(Key, other.Key))
		{
			return false;
		}
		return true;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public sealed override int hashCode()
	{
		// Depends only on Key, which keeps it consistent with equals: equal keys give equal
		// hashes, and a null Key gives 161.
		return 161 + (Key == null ? 0 : java.lang.String.instancehelper_hashCode(Key));
	}
}
