// Stand-in for the GoFarm game server: the arena (Lôi đài, group 19): rooms -90000…-90004 (P.1…P.5), stakes, ready, turns, attacks, items, result.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public sealed class Fight
	{
		public int Stake;
		public bool Fighting;
		public int Turn;
		public readonly HashSet<int> Ready = new HashSet<int>();
		public readonly Dictionary<int, int> Hp = new Dictionary<int, int>();
		public readonly Dictionary<int, int> Mp = new Dictionary<int, int>();
	}

	public sealed partial class Session
	{
		public const int ArenaRooms = 5, MaxHp = 100, MaxMp = 50;

		private Fight FightOf(int room)
		{
			if (!world.Fights.TryGetValue(room, out Fight f)) world.Fights[room] = f = new Fight();
			return f;
		}

		private Scene Room(int room)
		{
			world.Scenes.TryGetValue("room:" + room, out Scene s);
			return s;
		}

		private void ToRoom(Scene s, int sub, JavaWriter w)
		{
			foreach (Session o in SceneMembers(s)) o.Send108(19, sub, w);
		}

		private void Arena(int sub, JavaReader r)
		{
			Player me = Player;
			if (sub == 6)
			{
				// 19/6 room list: n × (`i32 room, i32 0, i32 2 (seats), i32 m, m × (i32 id, utf name, utf url), i8 fighting, i32 stake`).
				JavaWriter w = new JavaWriter().Int(ArenaRooms);
				for (int n = 1; n <= ArenaRooms; n++)
				{
					int room = -90000 - n + 1;
					Scene s = Room(room);
					Fight f = FightOf(room);
					List<Player> ps = s == null ? new List<Player>() : s.Members.Select(world.Find).ToList();
					w.Int(room).Int(0).Int(2).Int(ps.Count);
					foreach (Player p in ps) w.Int(p.Id).Utf(p.DisplayName).Utf(p.AvatarUrl);
					w.Byte(f.Fighting ? 1 : 0).Int(f.Stake);
				}
				Send108(19, 6, w);
				return;
			}
			if (sub == 11)
			{
				JavaWriter w = new JavaWriter();
				foreach (OwnedItem it in me.Items.Where(x => x.Goods.Category >= 40))
					w.Int(it.Id).Utf(it.Key).Utf(it.Goods.Name).Int(it.Goods.Category == 40 ? 30 : 0).Int(it.Goods.Category == 41 ? 30 : 0).Int(0).Int(it.Goods.Category).Byte(2).Byte(0)
						.Utf(it.Goods.Description).Utf("goods_" + it.Goods.Id + ".png").Utf("goods_" + it.Goods.Id + "_icon.png");
				Send108(19, 11, w);
				return;
			}
			if (scene == null || scene.Id / 10000 != -9) return;
			Scene at = scene;
			Fight fight = FightOf(at.Id);
			bool host = at.Members.Count > 0 && at.Members[0] == me.Id;
			int other = at.Members.FirstOrDefault(id => id != me.Id);
			switch (sub)
			{
			case 1:
			{
				r.Int();
				bool ready = r.Byte() != 0;
				if (fight.Fighting) return;
				if (ready) fight.Ready.Add(me.Id); else fight.Ready.Remove(me.Id);
				ToRoom(at, 1, new JavaWriter().Int(at.Id).Int(me.Id).Byte(ready ? 1 : 0));
				break;
			}
			case 2:
			{
				r.Int();
				int amount = r.Int();
				if (!host || fight.Fighting) { Notice("Chỉ chủ phòng mới đặt được tiền cược."); return; }
				if (amount < 0 || amount > me.Money) { Notice("Bạn không đủ tiền để cược."); return; }
				fight.Stake = amount;
				fight.Ready.Clear();
				ToRoom(at, 2, new JavaWriter().Int(at.Id).Int(amount));
				RoomState(at);
				break;
			}
			case 7:
			{
				Player rival = world.Find(other);
				string refusal = !host ? "Chỉ chủ phòng mới bắt đầu được." : rival == null ? "Cần có đối thủ." : fight.Fighting ? "Trận đấu đang diễn ra."
					: !fight.Ready.Contains(other) ? rival.DisplayName + " chưa sẵn sàng." : rival.Money < fight.Stake || me.Money < fight.Stake ? "Không đủ tiền cược." : null;
				if (refusal != null) { Notice(refusal); return; }
				fight.Fighting = true;
				fight.Turn = me.Id;
				JavaWriter w = new JavaWriter().Int(at.Id).Int(0).Int(me.Id).Int(fight.Stake * 1000);
				foreach (Player p in new[] { me, rival })
				{
					fight.Hp[p.Id] = MaxHp;
					fight.Mp[p.Id] = MaxMp;
					w.Int(p.Id).Long(0).Int(MaxHp).Int(MaxHp).Int(MaxMp).Int(MaxMp).Int(1);
				}
				ToRoom(at, 7, w);
				ToRoom(at, 3, new JavaWriter().Int(at.Id).Int(me.Id));
				break;
			}
			case 9:
			{
				r.Int();
				int target = r.Int();
				if (!host || fight.Fighting || target == me.Id) return;
				ToRoom(at, 9, new JavaWriter().Int(at.Id).Int(target));
				Session kicked = SceneMembers(at).FirstOrDefault(o => o.Player.Id == target);
				if (kicked != null) kicked.LeaveScene();
				fight.Ready.Remove(target);
				break;
			}
			case 10:
			{
				r.Int();
				int skill = r.Int();
				if (!fight.Fighting || fight.Turn != me.Id) return;
				if (skill == 1 && fight.Mp[me.Id] < 20) { Notice("Không đủ năng lượng."); return; }
				int damage = skill == 1 ? 25 + world.Rng.Next(11) : 10 + world.Rng.Next(11);
				if (skill == 1) fight.Mp[me.Id] -= 20;
				fight.Hp[other] = Math.Max(0, fight.Hp[other] - damage);
				ToRoom(at, 10, new JavaWriter().Int(at.Id).Int(me.Id).Int(fight.Hp[me.Id]).Int(fight.Mp[me.Id]).Int(other).Int(fight.Hp[other]).Int(fight.Mp[other])
					.Int(skill).Int(1).Int(damage));
				NextTurn(at, fight, other);
				break;
			}
			case 12:
			{
				string key = r.Utf();
				OwnedItem it = me.Items.FirstOrDefault(x => x.Key == key && x.Goods.Category >= 40);
				if (!fight.Fighting || fight.Turn != me.Id || it == null) return;
				me.Items.Remove(it);
				if (it.Goods.Category == 40) fight.Hp[me.Id] = Math.Min(MaxHp, fight.Hp[me.Id] + 30);
				else fight.Mp[me.Id] = Math.Min(MaxMp, fight.Mp[me.Id] + 30);
				ToRoom(at, 12, new JavaWriter().Int(me.Id).Utf(key).Int(it.Goods.Id).Int(fight.Hp[me.Id]).Int(fight.Mp[me.Id]));
				NextTurn(at, fight, other);
				break;
			}
			case 4:
				if (fight.Fighting && fight.Turn == me.Id) NextTurn(at, fight, other);
				break;
			}
		}

		// 19/8 the arena room's state to its members: `i32 room, i32 host (the first in), i32 stake`, then per member
		// `i32 id, i8 ready, i32 max hp, i32 hp, i32 max mp, i32 mp` (19/7: the same after `i64`, then the advanced skill, 1).
		private void RoomState(Scene s)
		{
			Fight f = FightOf(s.Id);
			JavaWriter w = new JavaWriter().Int(s.Id).Int(s.Members.Count > 0 ? s.Members[0] : 0).Int(f.Stake);
			foreach (Player p in s.Members.Select(world.Find))
				w.Int(p.Id).Byte(f.Ready.Contains(p.Id) ? 1 : 0).Int(MaxHp).Int(f.Hp.TryGetValue(p.Id, out int hp) ? hp : MaxHp).Int(MaxMp).Int(f.Mp.TryGetValue(p.Id, out int mp) ? mp : MaxMp);
			ToRoom(s, 8, w);
		}

				// After an action: the fight ends when the other side has no hp left (19/5 `i32 winner, utf text`, the stake changes hands), else it is his turn (19/3).
		private void NextTurn(Scene at, Fight fight, int other)
		{
			Player me = Player, rival = world.Find(other);
			if (fight.Hp[other] > 0)
			{
				fight.Turn = other;
				ToRoom(at, 3, new JavaWriter().Int(at.Id).Int(other));
				return;
			}
			fight.Fighting = false;
			fight.Ready.Clear();
			long stake = Math.Min(fight.Stake, rival.Money);
			rival.Money -= stake;
			me.Money += stake;
			me.AddXp(10);
			ToRoom(at, 5, new JavaWriter().Int(me.Id).Utf(me.DisplayName + " thắng " + stake + " tiền!"));
			foreach (Session s in SceneMembers(at)) s.SendStats(s.Player);
		}
	}
}
