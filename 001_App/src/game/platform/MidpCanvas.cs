/*
 * Bridges the game's canvas interface to a MIDP Canvas, one delegating member per ICanvas call.
 * MIDP calls paint(Graphics), which hands the same reused wrapper to the game's paint(IGraphics).
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	// ICanvas over javax.microedition.lcdui.Canvas: MIDP paints through paint(Graphics), the game through paint(IGraphics).
	[SourceFile(null)]
	public abstract class MidpCanvas : javax.microedition.lcdui.Canvas, ICanvas {
		/// <summary>
		/// Holds no Graphics until the first paint sets one.
		/// </summary>
		private MidpGraphics graphics;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected MidpCanvas() {
			graphics = new MidpGraphics(null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void paint(javax.microedition.lcdui.Graphics g) {
			// Swapped on each paint, so an IGraphics kept past the call draws through whatever
			// Graphics the next paint brought.
			graphics.g = g;
			paint(graphics);
		}

		public abstract void paint(IGraphics g);

		[MethodImpl(MethodImplOptions.NoInlining)]
		int ICanvas.getKeyCode(int gameAction) {
			return getKeyCode(gameAction);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void ICanvas.repaint() {
			repaint();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void ICanvas.serviceRepaints() {
			serviceRepaints();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void ICanvas.setFullScreenMode(bool fullScreen) {
			setFullScreenMode(fullScreen);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		int IDisplayable.getWidth() {
			return getWidth();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		int IDisplayable.getHeight() {
			return getHeight();
		}
	}
}
