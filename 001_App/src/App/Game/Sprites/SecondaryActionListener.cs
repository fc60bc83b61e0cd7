/*
 * Fills the static game menu's command slots when the callback fires: bow in slot 3, fishing in
 * slot 2, slots 0 and 1 deactivated, then offsets are applied and the menu opens.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using vn.me.Callbacks;
namespace App.Game.Sprites
{
	internal sealed class SecondaryActionListener : global::java.lang.Object, IDataCallback
	{
		public void Receive(object state)
		{
			GameMenu.CommandSlots[3].SetLabel(GameMenu.ShootBowCommand);
			// Fishing is set here with no scene check.
			GameMenu.CommandSlots[2].SetLabel(GameMenu.FishingCommand);
			GameMenu.CommandSlots[0].isActive = false;
			GameMenu.CommandSlots[1].isActive = false;
			MovingSprite.ApplyOffsets(GameMenu.CommandSlots, 2);
			GameMenu.SetMenuOpen(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SecondaryActionListener(GameMenu menu)
			: base()
		{
			this.menu = menu;
		}

		[Modifiers(Modifiers.Private | Modifiers.Synthetic)]
		private GameMenu menu;
	}
}
