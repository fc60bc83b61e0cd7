/*
 * Holds the client's session values as static fields that other classes read and write: the
 * current and previous player, a state code, selection and target ids, a mode, the auto-save
 * toggle and a coin count. LoadCounters builds record keys from the current player's id, so
 * CurrentPlayer must be set before it runs.
 */
using java.io;
using java.lang;
using java.util;
using vn.me.core;
using App.Client;
using App.Game.Farm.Messages;
using App.Game.Sprites;

namespace App.Dialogs
{
	public sealed class GameState : java.lang.Object
	{
		public static string ServerName;

		public static LazyImage CurrentPlayer;

		public static LazyImage PreviousPlayer;

		public static byte State = 0;

		public static int LastTarget = 0;

		public static int SelectedId = 0;

		public static int PendingCount = 0;

		public static Actor ActiveView;

		private static int mode = 0;

		public static bool AutoSave = true;

		public static int Coins = 0;

		private GameState()
		{
		}

		private static string GetRecordPrefix()
		{
			// Keys look like "<id>." followed by a suffix. A null CurrentPlayer throws here, and
			// LoadCounters catches that.
			return new StringBuilder().append(CurrentPlayer.Id).append(".").toString();
		}

		public static void SetMode(int i)
		{
			GameState.mode = i;
		}

		public static bool IsNotSingleMode()
		{
			// Any mode other than 1 counts as not single mode, including the default 0.
			if (GameState.mode != 1)
			{
				return true;
			}
			return false;
		}

		public static void LoadCounters()
		{
			try
			{
				GameState.Coins = GameClient.LoadInt(new StringBuilder().append(GameState.GetRecordPrefix()).append(GameMessageHub.GetText(190)).toString()).intValue();
				GameClient.LoadInt(new StringBuilder().append(GameState.GetRecordPrefix()).append(GameMessageHub.GetText(189)).toString());
			}
			catch (Exception)
			{
			}
		}
	}
}
