using System.Runtime.CompilerServices;
using game.platform;
using IKVM.Attributes;
using java.io;
using java.util;

#pragma warning disable CS0109

namespace App.Widgets.Animation {
	// Images of the packed resource files (/banner.dat, /basic.dat, /common.dat, /bg.dat, /farm.dat, /barn.dat,
	// /profile.dat, /message.dat, /battle.dat), read through DriverManager.fileAssets.
	// Pack format (big-endian, as java.io.DataInputStream reads it):
	//   int32 count
	//   count times: int32 length, then length bytes of a PNG image (length 0: no image at this index)
	// a(path) makes a pack the current one (read once, kept), a(index) gives an image of the current pack
	// (decoded once, kept), a(path, index) does both.
	[SourceFile(null)]
	public sealed class ImageLoader : java.lang.Object {
		private static Hashtable packs;

		private static Hashtable images;

		private static byte[][] current;

		private static IImage[] currentImages;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IImage a(string path) {
			byte[][] pack = (byte[][])packs.get(path);
			if (pack == null) {
				pack = Read(path);
				packs.put(path, pack);
				images.put(path, new IImage[pack.Length]);
			}
			current = pack;
			currentImages = (IImage[])images.get(path);
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IImage a(int index) {
			if (current == null || index < 0 || index >= current.Length || current[index] == null) {
				return null;
			}
			if (currentImages[index] == null) {
				currentImages[index] = DriverManager.imageFactory.createImage(current[index], 0, current[index].Length);
			}
			return currentImages[index];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IImage a(string path, int index) {
			a(path);
			return a(index);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static byte[][] Read(string path) {
			InputStream stream = DriverManager.fileAssets.open(path);
			if (stream == null) {
				java.lang.System.@out.println(new java.lang.StringBuilder().append("Missing resource ").append(path).toString());
				return new byte[0][];
			}
			DataInputStream input = new DataInputStream(stream);
			try {
				int count = input.readInt();
				byte[][] pack = new byte[count][];
				for (int i = 0; i < count; i++) {
					int length = input.readInt();
					if (length > 0) {
						pack[i] = new byte[length];
						input.readFully(pack[i]);
					}
				}
				return pack;
			} finally {
				input.close();
			}
		}

		static ImageLoader() {
			packs = new Hashtable();
			images = new Hashtable();
		}
	}
}
