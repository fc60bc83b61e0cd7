/*
 * List item whose image is downloaded on first use. GetImage returns a placeholder and sends one
 * request through the server connection, registering this object as the handler for its Url.
 * OnDataReceived turns the reply bytes into the image that later calls return. The requested flag
 * keeps the request from being sent twice.
 */
namespace App.Game.Views;

public sealed class RemoteImage : object, vn.me.Callbacks.IDataCallback, vn.me.Callbacks.IListItem
{
	public int Id;

	public string Name;

	public string Url;

	public string Title;

	private bool requested;

	private bool mirrored;

	private game.platform.IImage image;

	public bool IsReady;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public RemoteImage()
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private game.platform.IImage RequestImage(string url)
	{
		// A null Url sends nothing and leaves requested false, so every later call checks again
		// and gets the placeholder.
		if (url == null)
		{
			return null;
		}
		requested = true;
		global::Net.Connection.ConnectionManager.Connect();
		// Registration is keyed by url, and OnDataReceived compares the url again before using any
		// bytes.
		global::Net.Connection.ServerConnection.GetInstance().RegisterHandler(url, this);
		global::Net.Connection.ServerConnection.GetInstance().SendMessage(Id, url);
		return null;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public game.platform.IImage GetImage()
	{
		if (image != null)
		{
			return image;
		}
		if (!requested)
		{
			RequestImage(Url);
		}
		return global::App.Dispatch.Assets.Images.oy;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public game.platform.IImage GetImage(bool mirror)
	{
		if (image != null)
		{
			// Mirrors once and caches the mirrored copy in image. From then on both overloads
			// return it, even when later called with mirror false.
			if (mirror && !mirrored)
			{
				mirrored = true;
				image = global::App.Dispatch.Util.MirrorImage(image);
			}
			return image;
		}
		if (!requested)
		{
			RequestImage(Url);
		}
		return global::App.Dispatch.Assets.Images.oy;
	}

	public game.platform.IImage GetThumbnail()
	{
		return null;
	}

	public string GetSubtitle()
	{
		return Name;
	}

	public string GetTitle()
	{
		return Title;
	}

	public string GetDescription()
	{
		return null;
	}

	public string GetTooltip()
	{
		return null;
	}

	void vn.me.Callbacks.IDataCallback.Receive(object data)
	{
		OnDataReceived(data);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void OnDataReceived(object data)
	{
		// The reply is an array holding the url string followed by the raw image bytes; bytes for
		// any other url are ignored.
		object[] parts = (object[])data;
		string text = (string)parts[0];
		byte[] array = (byte[])parts[1];
		if (java.lang.String.instancehelper_equals(text, Url))
		{
			image = game.platform.DriverManager.imageFactory.createImage(array, 0, array.Length);
		}
	}
}
