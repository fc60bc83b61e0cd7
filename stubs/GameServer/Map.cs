// Stand-in for the GoFarm game server: the people of the public maps (NPCs of a riverside room and what they answer).

namespace GameServer
{
	public sealed partial class Session
	{
		// The village head of the riverside rooms: an 8/8 record of category -1 is an NPC to the client (id -10002: its kind 1);
		// its action flags (1 talk, 2 quest) are the commands the client offers on him.
		private const int VillageHead = -10002;

		// Ông Năm nổ of Bá hộ Tèo's rooms, who takes bets: id -10003 is kind 3 to the client, on whom it offers the bet screen
		// (GameMenu 45, which his flag 8 names too); the bet itself goes by 11/1.
		private const int BetKeeper = -10003;

		// 8/8 of a public room: the riverside rooms (-2xxxx) have the village head, Bá hộ Tèo's (-3xxxx) ông Năm nổ, the others nothing.
		private void SendRoomPeople(int sceneId)
		{
			bool riverside = sceneId / 10000 == -2, landlord = sceneId / 10000 == -3;
			JavaWriter w = new JavaWriter().Int(riverside || landlord ? 1 : 0);
			if (riverside)
				w.Int(VillageHead).Utf("npc_head").Utf("Trưởng làng").Int(-1).Int(0).Int(0).Int(-15).Int(-60).Int(30).Int(60).Utf("").Utf("").Utf("").Int(0).Byte(1 | 2);
			if (landlord)
				w.Int(BetKeeper).Utf("npc_bet").Utf("Ông Năm nổ").Int(-1).Int(0).Int(0).Int(-15).Int(-60).Int(30).Int(60).Utf("").Utf("").Utf("").Int(0).Byte(8);
			Send108(8, 8, w);
		}

		// 9/12 on an NPC: he answers in the room with 9/18 `i32 npcId, utf text` (talk: a greeting; quest: the harvest the player is to reach).
		private bool NpcAction(int id, int flag)
		{
			if (id != VillageHead || scene == null || scene.Id / 10000 != -2) return false;
			Player me = Player;
			string text;
			if (flag == 1) text = "Chào " + me.DisplayName + ", cháu đang có " + me.Plots.Count + " ô đất.";
			else if (flag == 2) text = "Nhiệm vụ: thu hoạch đủ " + ((me.TotalHarvest / 50 + 1) * 50) + " nông sản (đã có " + me.TotalHarvest + ").";
			else return true;
			foreach (Session o in SceneMembers(scene)) o.Send108(9, 18, new JavaWriter().Int(id).Utf(text));
			return true;
		}
	}
}
