/*
 * Fills the static game menu's command slots when the callback fires: storehouse in slot 0, bow in
 * slot 3, slots 1 and 2 deactivated, then offsets are applied and the menu opens.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using App.Dispatch;
using vn.me.Callbacks;
namespace App.Game.Sprites
{
	internal sealed class PrimaryActionListener : global::java.lang.Object, IDataCallback
	{
		public void Receive(object state)
		{
			GameMenu.CommandSlots[0].SetLabel(GameMenu.StoreHouseCommand);
			GameMenu.CommandSlots[3].SetLabel(GameMenu.ShootBowCommand);
			GameMenu.CommandSlots[1].isActive = false;
			GameMenu.CommandSlots[2].isActive = false;
			// The comparison uses only the low eight bits of the scene id, because it is cast to
			// sbyte first.
			if ((sbyte)FarmScene.SceneId == 32)
			{
				GameMenu.CommandSlots[1].SetLabel(GameMenu.FishingCommand);
			}
			MovingSprite.ApplyOffsets(GameMenu.CommandSlots, 2);
			GameMenu.SetMenuOpen(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PrimaryActionListener(GameMenu menu)
			: base()
		{
			this.menu = menu;
		}

		[Modifiers(Modifiers.Private | Modifiers.Synthetic)]
		private GameMenu menu;
	}
}
