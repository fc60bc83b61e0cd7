/*
 * LazyImage is a list item whose image is fetched on demand. GetImage returns the cached image if
 * there is one; otherwise it starts Load for Url once and returns Images.oy in the meantime. Load
 * registers the object as the handler for the request key and sends the key with the current
 * player's Id. Receive later decodes the returned bytes when the echoed key equals Url.
 * LoadCallback ignores its payload and uses the reply's arrival to schedule an action on a
 * FarmScreen and close its popup.
 */
using System;


namespace App.Client
{
	[global::IKVM.Attributes.Implements(new string[]
	{
		"vn.me.c.c.a",
		"vn.me.c.c.b"
	})]
	[global::IKVM.Attributes.SourceFile(null)]
	public sealed class LazyImage : global::java.lang.Object, global::vn.me.Callbacks.IDataCallback, global::vn.me.Callbacks.IListItem
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LazyImage()
		{
			// Index starts at -1 and Scale at 1 instead of the zero defaults; Position and Length
			// are set to zero explicitly.
			this.Index = -1;
			this.Position = 0L;
			this.Length = 0L;
			this.Scale = 1;
		}
		

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Load(string text)
		{
			// A null key does nothing and leaves loading unchanged.
			if (text == null)
			{
				return;
			}
			// The flag is set before sending, so repeated GetImage calls during the request do not
			// send it again.
			this.loading = true;
			global::Net.Connection.ConnectionManager.Connect();
			// The handler is registered before the message goes out, so a quick reply already
			// finds it.
			global::Net.Connection.ServerConnection.GetInstance().RegisterHandler(text, this);
			global::Net.Connection.ServerConnection.GetInstance().SendMessage(global::App.Dialogs.GameState.CurrentPlayer.Id, text);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public global::game.platform.IImage GetImage()
		{
			if (this.image != null)
			{
				return this.image;
			}
			if (!this.loading && this.Url != null)
			{
				this.Load(this.Url);
			}
			return global::App.Dispatch.Assets.Images.oy;
		}

		public global::game.platform.IImage GetThumbnail()
		{
			return null;
		}

		public string GetSubtitle()
		{
			return this.Key;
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

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Receive(object data)
		{
			// Data must be an object array holding the key string and then the image bytes; any
			// other shape throws on a cast or an index.
			object[] array = (object[])data;

			object obj = array[0];
			object obj2 = array[1];
			// Replies for other keys are ignored: with Url "a" and reply key "b", image stays
			// null.
			if (global::java.lang.String.instancehelper_equals((string)obj, this.Url))
			{
				this.image = global::game.platform.DriverManager.imageFactory.createImage((byte[])obj2, 0, ((byte[])obj2).Length);
			}
		}

		public int Id;

		public string Title;

		public string Key;

		public byte Flags;

		public int Index;

		public int Version;

		public string Url;

		public bool IsReady;

		public long Position;

		public long Length;

		private global::game.platform.IImage image;

		private bool loading;

		public int Width;

		public int Scale;

		public bool IsVisible;

		public int Depth;
	}

}
namespace App.Client
{
	[global::IKVM.Attributes.SourceFile(null)]
	internal sealed class LoadCallback : global::java.lang.Object, global::vn.me.Callbacks.IDataCallback
	{
		[global::IKVM.Attributes.Modifiers((global::IKVM.Attributes.Modifiers)0x1002)]
		private int index;

		[global::IKVM.Attributes.Modifiers((global::IKVM.Attributes.Modifiers)0x1002)]
		private global::App.Client.CharacterData character;

		[global::IKVM.Attributes.Modifiers((global::IKVM.Attributes.Modifiers)0x1002)]
		private global::App.Client.FarmScreen screen;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal LoadCallback(global::App.Client.FarmScreen screen, int index, global::App.Client.CharacterData character)
		{
			this.screen = screen;
			this.index = index;
			this.character = character;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Receive(object data)
		{
			// The payload is never read; the reply only triggers scheduling with the stored index
			// and the character's CreatedAt, after which the popup is closed.
			global::App.Client.FarmScreen.ScheduleAction(this.screen, this.index, this.character.CreatedAt);
			this.screen.CloseActivePopup();
		}
	}
}
