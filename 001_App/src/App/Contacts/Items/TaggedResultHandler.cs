using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;
using vn.me.Callbacks;

#pragma warning disable CS0109

namespace App.Contacts.Items {
	// The first page of a message category came: it replaces the category's list, shown under its title.
	[SourceFile(null)]
	internal sealed class TaggedResultHandler : java.lang.Object, IDataCallback {
		private MessageScreen screen;

		private string title;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TaggedResultHandler(MessageScreen screen, string title) {
			this.screen = screen;
			this.title = title;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object obj) {
			MessageScreen.ClearCategory(screen);
			screen.IsBusy = true;
			screen.ShowEntries((Vector)obj, title);
		}
	}
}
