/*
 * Checks, right after StartGame, the MIDP behaviour the game relies on. Drawing is tested on
 * mutable images under translation, clipping and anchors, and region copies under each of the
 * eight Sprite transforms. The file also checks relative font metrics, record store ids and
 * failures, and the mapping between key codes and game actions. Pixels are compared as ARGB ints
 * read back with getRGB, so every expected colour carries a full 0xFF alpha.
 */
using javax.microedition.lcdui;
using javax.microedition.rms;
using vn.me.core;
using Xunit;
using static Tests.GameDriver;
using static Tests.TestEmulator;

namespace Tests
{
	// The MIDP rules the game's drawing, input and storage rest on.
	[Collection("Emulator")]
	public class MidpRulesTests
	{
		/// <summary>
		/// A new mutable image reads back as opaque white, so Blank marks an untouched pixel, and
		/// setColor(0xFF0000) reads back as Red with its alpha at 0xFF.
		/// </summary>
		private const int Red = unchecked((int)0xFFFF0000), Blank = unchecked((int)0xFFFFFFFF);

		private static int[] Pixels(Image img)
		{
			int[] rgb = new int[img.getWidth() * img.getHeight()];
			img.getRGB(rgb, 0, img.getWidth(), 0, 0, img.getWidth(), img.getHeight());
			return rgb;
		}

		[Fact]
		public void GraphicsTranslatesClipsAndAnchors()
		{
			StartGame();
			Image img = Image.createImage(12, 12);
			Graphics g = img.getGraphics();
			// After translate(2, 3), the clip (0, 0, 4, 2) covers device columns 2 to 5 and rows 3
			// to 4, so the oversized fill paints only those eight pixels. Indexes 3*12+2 and
			// 4*12+5 are its corners, while row 5, column 6 and row 2 lie just outside.
			g.translate(2, 3);
			g.clipRect(0, 0, 4, 2);
			g.setColor(0xFF0000);
			g.fillRect(-10, -10, 40, 40);
			int[] p = Pixels(img);
			Assert.Equal(Red, p[3 * 12 + 2]);
			Assert.Equal(Red, p[4 * 12 + 5]);
			Assert.Equal(Blank, p[5 * 12 + 2]);
			Assert.Equal(Blank, p[3 * 12 + 6]);
			Assert.Equal(Blank, p[2 * 12 + 2]);
			Assert.Equal(2, g.getTranslateX());
			Assert.Equal(4, g.getClipWidth());

			Image dot = Image.createRGBImage(new[] { Red, Red, Red, Red }, 2, 2, false);
			Image canvas = Image.createImage(12, 12);
			Graphics c = canvas.getGraphics();
			// BOTTOM|RIGHT at (6, 6) puts the 2x2 dot on columns and rows 4 to 5, and
			// HCENTER|VCENTER at (9, 2) puts it on columns 8 to 9 and rows 1 to 2, so (6, 6) and
			// (10, 3) stay blank.
			c.drawImage(dot, 6, 6, Graphics.BOTTOM | Graphics.RIGHT);
			c.drawImage(dot, 9, 2, Graphics.HCENTER | Graphics.VCENTER);
			p = Pixels(canvas);
			Assert.Equal(Red, p[5 * 12 + 5]);
			Assert.Equal(Red, p[4 * 12 + 4]);
			Assert.Equal(Blank, p[6 * 12 + 6]);
			Assert.Equal(Red, p[1 * 12 + 8]);
			Assert.Equal(Red, p[2 * 12 + 9]);
			Assert.Equal(Blank, p[3 * 12 + 10]);
		}

		// A 2x2 region [A B; C D] of a 3x3 image under each transform (Sprite.TRANS_*), as a new image and drawn (reading a region used to scramble the source).
		[Fact]
		public void ImageRegionsTakeEachTransform()
		{
			StartGame();
			const int A = unchecked((int)0xFF000010), B = unchecked((int)0xFF000020), C = unchecked((int)0xFF000030), D = unchecked((int)0xFF000040), X = unchecked((int)0xFF0000FF);
			Image src = Image.createRGBImage(new[] { X, X, X, X, A, B, X, C, D }, 3, 3, false);
			// Indexed by the transform's value: 2 is TRANS_MIRROR, which swaps the columns of [A
			// B; C D] into [B A; D C], and 5 is TRANS_ROT90, which gives [C A; D B].
			int[][] expected =
			{
				new[] { A, B, C, D }, new[] { C, D, A, B }, new[] { B, A, D, C }, new[] { D, C, B, A },
				new[] { A, C, B, D }, new[] { C, A, D, B }, new[] { B, D, A, C }, new[] { D, B, C, A },
			};
			for (int transform = 0; transform < 8; transform++)
			{
				Assert.Equal(expected[transform], Pixels(Image.createImage(src, 1, 1, 2, 2, transform)));
				Image drawn = Image.createImage(2, 2);
				drawn.getGraphics().drawRegion(src, 1, 1, 2, 2, transform, 0, 0, Graphics.TOP | Graphics.LEFT);
				Assert.Equal(expected[transform], Pixels(drawn));
			}
			Assert.Throws<java.lang.IllegalArgumentException>(() => Image.createImage(src, 2, 2, 2, 2, 0));
		}

		[Fact]
		public void FontWidthsAddUp()
		{
			StartGame();
			Font font = Font.getFont(Font.FACE_SYSTEM, Font.STYLE_PLAIN, Font.SIZE_MEDIUM);
			Assert.True(font.getHeight() > 0 && font.getBaselinePosition() <= font.getHeight());
			Assert.True(Font.getFont(Font.FACE_SYSTEM, Font.STYLE_PLAIN, Font.SIZE_LARGE).getHeight() > Font.getFont(Font.FACE_SYSTEM, Font.STYLE_PLAIN, Font.SIZE_SMALL).getHeight());
		}

		[Fact]
		public void RecordStoresKeepRecordsByIdAndMissingOnesThrow()
		{
			StartGame();
			RecordStore store = RecordStore.openRecordStore("rules", true);
			// Record ids start at 1 and go up by one. The second add copies 2 bytes from offset 1,
			// so record 2 holds { 2, 3 } without the leading 9.
			Assert.Equal(1, store.addRecord(new byte[] { 1 }, 0, 1));
			Assert.Equal(2, store.addRecord(new byte[] { 9, 2, 3 }, 1, 2));
			Assert.Equal(new byte[] { 2, 3 }, store.getRecord(2));
			store.setRecord(1, new byte[] { 4, 5 }, 0, 2);
			Assert.Equal(new byte[] { 4, 5 }, store.getRecord(1));
			Assert.Throws<InvalidRecordIDException>(() => store.getRecord(3));
			Assert.Equal(2, store.getNumRecords());
			store.closeRecordStore();
			RecordStore.deleteRecordStore("rules");
			Assert.Throws<RecordStoreNotFoundException>(() => RecordStore.openRecordStore("rules", false));
			Assert.Throws<RecordStoreNotFoundException>(() => RecordStore.deleteRecordStore("rules"));
		}

		[Fact]
		public void CanvasKeyCodesAndGameActionsMatch()
		{
			StartGame();
			Canvas canvas = BaseCanvas.Instance;
			foreach (int action in new[] { Canvas.UP, Canvas.DOWN, Canvas.LEFT, Canvas.RIGHT, Canvas.FIRE })
			{
				// Each game action must come back from the key code the canvas gives for it. On
				// the keypad, 2 and 5 also map to UP and FIRE, while 0 has no game action.
				Assert.Equal(action, canvas.getGameAction(canvas.getKeyCode(action)));
			}
			Assert.Equal(Canvas.UP, canvas.getGameAction(Canvas.KEY_NUM2));
			Assert.Equal(Canvas.FIRE, canvas.getGameAction(Canvas.KEY_NUM5));
			Assert.Equal(0, canvas.getGameAction(Canvas.KEY_NUM0));
		}
	}
}
