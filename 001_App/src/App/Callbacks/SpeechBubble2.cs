using System.Runtime.CompilerServices;
using App.Dispatch;
using App.Game.Sprites;
using game.platform;
using IKVM.Attributes;
using vn.me.core;

#pragma warning disable CS0109

namespace App.Callbacks {
	// A sign standing on the map (kind 6): its image at the foot point and a text written on it (a market stall's owner).
	[SourceFile(null)]
	public class SpeechBubble2 : IsoTile {
		private string text;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpeechBubble2(int x, int y, int offsetX, int offsetY, int width, int height, IImage image) : base((byte)6, x, y, offsetX, offsetY, width, height, image) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetText(string text) {
			this.text = text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void DrawImage() {
			IGraphics g = BaseCanvas.Graphics;
			// Image and text are each optional and drawn only when set.
			if (Image != null) {
				g.drawImage(Image, X, Y, 33);
			}
			if (text != null) {
				// Text is centred on the box: Y + OffsetY + Height/2 - fontHeight/2, anchored
				// HCENTER|TOP; e.g. Y = 100, OffsetY = -36, Height = 51, font 12 gives 83.
				Assets.MetricsProvider.Draw(g, text, X, Y + OffsetY + (Height >> 1) - (Assets.MetricsProvider.GetHeight() >> 1), 17);
			}
		}
	}
}
