/*
 * Holds an image together with a position and a drawing offset, which callers set through the
 * public fields. The constructor stores the image and starts the offsets at zero.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace App.Screens
{
	[SourceFile((string)null)]
	public class ImageHolder : java.lang.Object
	{
		public int PosX;

		public int PosY;

		public int OffsetX;

		public int OffsetY;

		private bool flagged = false;

		private bool enabled = true;

		public game.platform.IImage Image;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ImageHolder(game.platform.IImage image)
		{
			OffsetX = 0;
			OffsetY = 0;
			flagged = false;
			enabled = true;
			Image = image;
		}
	}
}
