/*
 * Represents one list row whose title is built on first request from its kind: kind 0 joins two
 * localized texts with the provider, an application property and the region, while kinds 1 and 2
 * each use a single localized text. The row's image depends on screen width, and its subtitle
 * returns the Title field.
 */
using java.lang;
using vn.me.Callbacks;
using vn.me.core;
using game.platform;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using App.Game.Farm.Messages;

namespace App.Buddy.Screens
{
    [SourceFile(null)]
    public sealed class BuddyEntry : Object, IListItem
    {
		public byte Slot;

		public string Title;

		public string Provider;

		public string Region;

		public string Summary;

		public byte Kind;

		private string cachedTitle;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BuddyEntry(byte kind)
		{
			// Slot starts at 255 rather than 0; the constructor sets only the kind.
			Slot = 255;
			Kind = kind;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public game.platform.IImage GetImage()
		{
			// Screens 128 pixels wide or narrower get no background image.
			if (BaseCanvas.ScreenWidth <= 128)
			{
				return null;
			}
			return MessageListScreen.background;
		}

		public game.platform.IImage GetThumbnail()
		{
			return null;
		}

		public string GetSubtitle()
		{
			return Title;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetTitle()
		{
			// The title is computed once and cached, so later changes to Provider or Region are
			// not reflected; a kind other than 0, 1 or 2 leaves the cache null and every call
			// returns null.
			if (this.cachedTitle == null)
			{
				switch (Kind)
				{
                    case 0:
                        StringBuffer stringBuffer = new StringBuffer(GameMessageHub.GetText(187));
                        stringBuffer.append(Provider).append(BaseCanvas.Application.m.getAppProperty("ProviderId")).append(GameMessageHub.GetText(188)).append(Region);
                        cachedTitle = stringBuffer.toString();
                        break;
                    case 1:
                        cachedTitle = GameMessageHub.GetText(252);
                        break;
                    case 2:
                        cachedTitle = GameMessageHub.GetText(253);
                        break;
				}
			}
			return cachedTitle;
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
}
