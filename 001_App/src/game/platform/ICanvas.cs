/*
 * A drawing surface that maps game actions to key codes, paints through an IGraphics, requests or
 * flushes repaints, and switches full-screen mode.
 */
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	[SourceFile(null)]
	[Implements(new string[] { "game.platform.IDisplayable" })]
	public interface ICanvas : IDisplayable {
		int getKeyCode(int gameAction);
		void paint(IGraphics g);
		void repaint();
		void serviceRepaints();
		void setFullScreenMode(bool fullScreen);
	}
}
