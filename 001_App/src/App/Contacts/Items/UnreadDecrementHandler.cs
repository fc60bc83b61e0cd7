using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;
using vn.me.Callbacks;

#pragma warning disable CS0109

namespace App.Contacts.Items {
	// The previous page of the category came: the page number goes down and the page replaces the list.
	[SourceFile(null)]
	internal sealed class UnreadDecrementHandler : java.lang.Object, IDataCallback {
		private MessageScreen screen;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal UnreadDecrementHandler(MessageScreen screen) {
			this.screen = screen;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object obj) {
			int category = MessageScreen.CategoryOf(screen);
			if (MessageScreen.PageCounts[category] > 0) {
				MessageScreen.PageCounts[category]--;
			}
			MessageScreen.ClearCategory(screen);
			screen.ShowEntries((Vector)obj, screen.StatusText);
		}
	}
}
