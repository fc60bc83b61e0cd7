/*
 * A static registry of the platform services the game reads: image factory, app properties, record
 * manager, text-box factory, display, socket connector and bundled file assets. NetworkClient and
 * ImageLoader read their services from it.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	// Holds the platform implementations of the game.platform interfaces; the MIDlet sets them at start.
	[SourceFile(null)]
	public sealed class DriverManager : java.lang.Object {
		public static IImageFactory imageFactory;

		public static IProperties appProperties;

		public static IRecordManager recordManager;

		public static ITextBoxFactory textBoxFactory;

		public static IDisplay currentDisplay;

		public static ISocketConnector socketConnector;

		public static IFileAssets fileAssets;

		/// <summary>
		/// Must run before any service is read, since every field is null until then. Each call
		/// replaces all seven with new MIDP-backed objects.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void init(javax.microedition.midlet.MIDlet midlet) {
			imageFactory = new MidpImageFactory();
			appProperties = new MidpProperties(midlet);
			recordManager = new MidpRecordManager();
			textBoxFactory = new MidpTextBoxFactory();
			currentDisplay = new MidpDisplay(javax.microedition.lcdui.Display.getDisplay(midlet));
			socketConnector = new MidpSocketConnector();
			fileAssets = new MidpFileAssets(midlet);
		}
	}
}
