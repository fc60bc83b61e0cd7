/*
 * Puts a downloaded image into an item entry's payload when the matching reply arrives. One
 * callback is registered for each image key. Receive expects a two-element array of key and bytes,
 * and on a match it builds a new payload pair from the old first element and an image made from
 * those bytes.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using vn.me.Callbacks;

namespace App.Screens
{
	[SourceFile((string)null)]
	internal sealed class ImageLoadCallback : java.lang.Object, IDataCallback
	{
		[Modifiers(Modifiers.Private | Modifiers.Synthetic)]
		private string key;

		[Modifiers(Modifiers.Private | Modifiers.Synthetic)]
		private ItemEntry entry;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ImageLoadCallback(string key, ItemEntry entry)
		{
			this.key = key;
			this.entry = entry;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object data)
		{
			object[] parts = (object[])data;
			string receivedKey = (string)parts[0];
			byte[] bytes = (byte[])parts[1];
			// Replies for another key, or for an entry whose payload is null, change nothing. The
			// payload array is replaced rather than edited, so ItemEntry's mode 2 painting picks
			// up the new image at index 1.
			if (java.lang.String.instancehelper_equals(receivedKey, key) && this.entry.Payload != null)
			{
				parts = new object[2]
				{
					((object[])this.entry.Payload)[0],
					game.platform.DriverManager.imageFactory.createImage(bytes, 0, bytes.Length)
				};
				this.entry.Payload = parts;
			}
		}
	}
}
