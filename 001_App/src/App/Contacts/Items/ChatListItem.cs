using IKVM.Attributes;
using game.platform;

#pragma warning disable CS0109

namespace App.Contacts.Items {
	// A row of the message screen: a message of the mailbox (kind, sender, preview, time, unread state)
	// or a menu row with its own name and icons.
	[SourceFile(null)]
	public sealed class ChatListItem : java.lang.Object {
		public sbyte Kind;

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
	}
}
