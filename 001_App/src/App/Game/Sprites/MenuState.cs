/*
 * A plain holder of scroll, size, gap, header and footer actors, a timestamp and flags, with no
 * behaviour of its own.
 */
#define TRACE

using System.Runtime.CompilerServices;

namespace App.Game.Sprites
{
	public sealed class MenuState : java.lang.Object
	{
		public int ScrollOffset;

		public int Height;

		public int Gap;

		public Actor Header;

		public Actor Footer;

		public long Timestamp;

		public byte Flags;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MenuState()
		{
		}
	}
}
