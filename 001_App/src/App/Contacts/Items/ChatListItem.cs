using IKVM.Attributes;
using game.platform;
using vn.me.Callbacks;

#pragma warning disable CS0109

namespace App.Contacts.Items {
	// A row of the message screen: a message of the mailbox (kind, sender, preview, time, read or not, marked or not)
	// or a menu row with its own name and icons. Its icon shows read/unread (MessageScreen.PageImages 1/0), its badge a mark (2).
	[SourceFile(null)]
	public sealed class ChatListItem : java.lang.Object, IListItem {
		public byte Kind;

		public string Name;

		public string Preview;

		public long Timestamp;

		public int UnreadCount;

		public int Rank;

		public bool UseSecondaryIcon;

		public bool UseAltBadge;

		public string DisplayNameOverride;

		public IImage CustomIcon;

		public IImage BadgeIcon;

		public ChatListItem() {
		}

		public IImage GetImage() {
			if (CustomIcon != null) {
				return CustomIcon;
			}
			return (MessageScreen.PageImages == null) ? null : MessageScreen.PageImages[UseSecondaryIcon ? 1 : 0];
		}

		public IImage GetThumbnail() {
			if (BadgeIcon != null) {
				return BadgeIcon;
			}
			return (UseAltBadge && MessageScreen.PageImages != null) ? MessageScreen.PageImages[2] : null;
		}

		public string GetSubtitle() {
			return (DisplayNameOverride != null) ? DisplayNameOverride : Name;
		}

		public string GetTitle() {
			return (DisplayNameOverride != null) ? null : Preview;
		}

		public string GetDescription() {
			return null;
		}

		public string GetTooltip() {
			return null;
		}
	}
}
