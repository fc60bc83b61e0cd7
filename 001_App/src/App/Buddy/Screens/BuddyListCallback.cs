/*
 * Receives a buddy-list Vector. It closes the active popup, then loads the list into the buddy
 * screen, reusing it if it is current and otherwise creating one. It pushes that screen and clears
 * the dispatcher's shared listener.
 */
using System.Runtime.CompilerServices;
using App.Me.Screens;
using Game.Services;
using java.util;
using vn.me.Callbacks;
using vn.me.core;

namespace App.Buddy.Screens
{
	internal sealed class BuddyListCallback : java.lang.Object, IDataCallback
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BuddyListCallback()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object result)
		{
			((GameScreen)BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
			Vector buddies = (Vector)result;
			BuddyScreen screen;
			if (java.lang.String.instancehelper_equals(((GameScreen)BaseCanvas.CurrentScreen).Title, "BUDDY_SCREEN"))
			{
				screen = (BuddyScreen)BaseCanvas.CurrentScreen;
			}
			else
			{
				screen = new BuddyScreen();
			}
			screen.Load(buddies);
			screen.PushScreen(0, true);
			MessageDispatcher.SharedListener = null;
		}
	}
}
