using System.Runtime.CompilerServices;
using App.Me.Screens;
using IKVM.Attributes;
using java.util;
using vn.me.Callbacks;

#pragma warning disable CS0109

namespace App.Contacts.Items {
	// The current page again (after messages were read or deleted): it replaces the list when it has messages.
	[SourceFile(null)]
	internal sealed class NonEmptyResultHandler : java.lang.Object, IDataCallback {
		private MessageScreen screen;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NonEmptyResultHandler(MessageScreen screen) {
			this.screen = screen;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object obj) {
			Vector entries = (Vector)obj;
			if (entries == null || entries.isEmpty()) {
				AlertBox.CloseIfPending();
				return;
			}
			MessageScreen.ClearCategory(screen);
			screen.ShowEntries(entries, screen.StatusText);
		}
	}
}
