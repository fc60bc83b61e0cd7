using System.Runtime.CompilerServices;
using App.Me.Screens;
using game.platform;
using IKVM.Attributes;
using vn.me.Ui;

#pragma warning disable CS0109

namespace App.Widgets.Animation {
	// The fonts of the widgets (native fonts: the bitmap fonts are missing art), the busy spinner
	// (six frames of /basic.dat 1) and the check mark of the remember-me box (/basic.dat 2).
	[SourceFile(null)]
	public sealed class Fonts : java.lang.Object {
		public static RichText TextRenderer;

		public static RichText TextRenderer2;

		public static SpriteStrip FontStyle;

		public static IImage d;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Fonts() {
			TextRenderer = new RichText(new MidpFont(0, 0, 8), 0x3A2A10);
			TextRenderer2 = new RichText(new MidpFont(0, 0, 8), 0x202020);
			IImage spinner = ImageLoader.a("/basic.dat", 1);
			FontStyle = new SpriteStrip(spinner, spinner.getWidth() / 6, spinner.getHeight(), true);
			d = ImageLoader.a("/basic.dat", 2);
		}
	}
}
