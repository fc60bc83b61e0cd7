/*
 * Contract for a screen that takes incoming messages and can be shown, closed and refreshed.
 */
using IKVM.Attributes;

#pragma warning disable CS0109

namespace App.Me.Messaging {
	[SourceFile(null)]
	public interface IScreenListener {
		void DispatchIncoming(MessageWriter message);
		void Show();
		void Close();
		void Refresh();
	}
}
