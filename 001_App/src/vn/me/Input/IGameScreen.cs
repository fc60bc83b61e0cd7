/*
 * Contract for a game screen: show and hide, per-tick update and render, key handling and
 * key-state queries, and pointer press, drag and release at screen coordinates.
 */
using IKVM.Attributes;

#pragma warning disable CS0109

namespace vn.me.Input {
	[SourceFile(null)]
	public interface IGameScreen {
		void Show();
		void Hide();
		void Update();
		bool HandleKey(int keyCode, int action);
		bool IsKeyPressed(int keyCode);
		void Render();
		void PointerPressed(int x, int y);
		void PointerDragged(int x, int y);
		void PointerReleased(int x, int y);
	}
}
