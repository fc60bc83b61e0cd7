using System.Runtime.CompilerServices;
using App.Me.Screens;
using IKVM.Attributes;
using java.util;
using vn.me.Callbacks;

#pragma warning disable CS0109

namespace App.Contacts.Items {
	// The next page of the category came: when it has messages the page number goes up and the page replaces the list.
	[SourceFile(null)]
	internal sealed class UnreadIncrementHandler : java.lang.Object, IDataCallback {
		private MessageScreen screen;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal UnreadIncrementHandler(MessageScreen screen) {
			this.screen = screen;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object obj) {
			Vector entries = (Vector)obj;
			if (entries == null || entries.isEmpty()) {
				AlertBox.CloseIfPending();
				return;
			}
			MessageScreen.PageCounts[MessageScreen.CategoryOf(screen)]++;
			MessageScreen.ClearCategory(screen);
			screen.ShowEntries(entries, screen.StatusText);
		}
	}
}
