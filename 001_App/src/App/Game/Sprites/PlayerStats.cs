using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace App.Game.Sprites {
	// Stats of the player shown by the battle HUD (BorderPainter).
	[SourceFile(null)]
	public sealed class PlayerStats : java.lang.Object {
		public int Hp;

		public int MaxHp;

		public int Mp;

		public int MaxMp;

		public string Name;

		public bool HasMark;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PlayerStats() {
			Name = "";
		}
	}
}
