using System.Runtime.CompilerServices;
using App.Callbacks;
using App.Game.Sprites;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace App.Dispatch {
	// The tile maps of the scrolling scenes (6 rows of 64-pixel tiles; a value is an image of /bg.dat from 31 on):
	// mm the village and market, mn the riverside, mo the fishing place. mq() marks the cells a walker can't enter
	// (trees and water of the map, the things standing on it) and ml tells they are marked.
	[SourceFile(null)]
	public sealed class Bootstrap : java.lang.Object {
		public static byte[][] mm;

		public static byte[][] mn;

		public static byte[][] mo;

		public static bool ml;

		// Tile values from here on are trees, fences and water.
		private const int FirstBlockingTile = 8;

		private static bool[][] blocked;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void mq() {
			byte[][] map = (FarmScene.SceneId == 32) ? mn : ((FarmScene.SceneId == 35) ? mo : mm);
			blocked = new bool[map.Length][];
			for (int row = 0; row < map.Length; row++) {
				blocked[row] = new bool[map[row].Length];
				for (int col = 0; col < map[row].Length; col++) {
					blocked[row][col] = map[row][col] >= FirstBlockingTile;
				}
			}
			for (int i = FarmScene.Entities.size() - 1; i >= 0; i--) {
				IsoTile entity = (IsoTile)FarmScene.Entities.elementAt(i);
				if (entity.Kind != 1 && entity.Kind != 4 && entity.Passable == 0) {
					int row = entity.Y >> 6;
					int col = entity.X >> 6;
					if (row >= 0 && row < blocked.Length && col >= 0 && col < blocked[row].Length) {
						blocked[row][col] = true;
					}
				}
			}
			ml = true;
		}

		// Whether a walker can't stand at (x, y) of the scrolling map (outside it or on a marked cell).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsBlocked(int x, int y) {
			if (!ml || blocked == null) {
				return false;
			}
			int row = y >> 6;
			int col = x >> 6;
			if (x < 0 || y < 0 || row >= blocked.Length || col >= blocked[row].Length) {
				return true;
			}
			return blocked[row][col];
		}

		// The stalls of the market are free again (the server sends their owners next).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void b() {
			if (MapScreen.portals != null) {
				for (int i = 0; i < MapScreen.portals.Length; i++) {
					if (MapScreen.portals[i] != null) {
						MapScreen.portals[i].Configure(0, null);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static byte[][] Map(string[] rows) {
			byte[][] map = new byte[rows.Length][];
			for (int row = 0; row < rows.Length; row++) {
				map[row] = new byte[java.lang.String.instancehelper_length(rows[row])];
				for (int col = 0; col < map[row].Length; col++) {
					map[row][col] = (byte)(java.lang.String.instancehelper_charAt(rows[row], col) - '0');
				}
			}
			return map;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Bootstrap() {
			mm = Map(new string[] {
				"8989898989898989",
				"1010101010101010",
				"0000000000000000",
				"2222222222222222",
				"0000000000000000",
				"3434343434343434"
			});
			mn = Map(new string[] {
				"8989898989898989",
				"1010101010101010",
				"0000000000000000",
				"2222222222222222",
				"5656565656565656",
				";;;;;;;;;;;;;;;;"
			});
			mo = Map(new string[] {
				"89898989898989",
				"10101010101010",
				"00000000000000",
				"22222222222222",
				"56565656565656",
				";;;;;;;;;;;;;;"
			});
		}
	}
}
