// Stand-in for the GoFarm game server: the game sub-protocol (cmd 108) for the farm, its tools, the farm shop, the barn, friends and neighbours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public sealed partial class Session
	{
		private const int WaterSeconds = 4 * 3600;

		// cmd 108: i8 group, i8 sub, payload. Unknown ids are left unanswered (the client ignores what it does not ask for).
		private void Game(JavaReader r)
		{
			int group = r.Byte(), sub = r.Byte();
			switch (group)
			{
			case 1: Farm(sub, r); break;
			case 2: Batch(sub, r); break;
			case 3: Shop(sub, r); break;
			case 4: Animals(sub, r); break;
			case 6: Buddies(sub, r); break;
			case 8: Items8(sub, r); break;
			case 15:
				if (sub == 120) SeedBag();
				break;
			case 18: Barn(sub, r); break;
			case 19: Arena(sub, r); break;
			default: Social(group, sub, r); break;
			}
		}

		private void Farm(int sub, JavaReader r)
		{
			Player me = Player;
			switch (sub)
			{
			case 91:
				Send108(1, 91, new JavaWriter().Int(r.Int()));
				break;
			case 96:
			{
				Player owner = world.Find(r.Int()) ?? me;
				ViewedOwnerId = owner.Id;
				SendFarm(owner);
				break;
			}
			case 89:
			{
				// Scenery: the client's built-in default set (house, sign, coconut tree); Bá hộ Tèo's farm adds a haystack the client fetches over the image socket.
				r.Byte();
				int ownerId = r.Int();
				const string Default = "data,gofarm,bg,default";
				JavaWriter w = new JavaWriter().Int(ownerId).Utf(Default)
					.Utf(Default + ",1house.png").Byte(1).Int(82).Int(96)
					.Utf(Default + ",farmsign.png").Byte(0).Int(39).Int(281)
					.Utf(Default + ",tree_coconut.png").Byte(0).Int(290).Int(265);
				if (ownerId == 13) w.Utf("data,gofarm,bg,teo,haystack.png").Byte(0).Int(250).Int(120);
				Send108(1, 89, w);
				break;
			}
			case 90:
			{
				// The client asks by id (kind 2) and looks crops up by id and stage: a crop gets its 5 stage images (kind 1, variant = stage), then its icon.
				int g = r.Byte(), kind = r.Byte(), id = r.Int();
				CatalogueItem crop = Catalogue.Get(id);
				if (kind == 2 && crop != null)
					for (int stage = 1; stage <= 5; stage++)
					{
						byte[] img = BlankPng.Make(24, 24, stage * 4 + 4, stage < 5 ? 0x3C9A32 : 0xC8501E + id * 0x1234 % 0x3F3F);
						Send108(1, 90, new JavaWriter().Byte(g).Byte(1).Int(id).Byte(stage).Int(img.Length).Bytes(img));
					}
				byte[] png = crop != null ? BlankPng.Make(24, 24, 24, 0xC8501E + id * 0x1234 % 0x3F3F) : BlankPng.Make(24, 24);
				JavaWriter w = new JavaWriter().Byte(g).Byte(kind).Int(id);
				if (kind == 1) w.Byte(r.Available > 0 ? r.Byte() : 0);
				Send108(1, 90, w.Int(png.Length).Bytes(png));
				break;
			}
			case 94:
				Send108(1, 94, new JavaWriter().Int(World.PlotPrice(me.Plots.Count)).Int(World.PlotLevel(me.Plots.Count)));
				break;
			case 93:
			{
				int price = World.PlotPrice(me.Plots.Count), level = World.PlotLevel(me.Plots.Count);
				long created = 0;
				if (me.Plots.Count < World.MaxPlots && me.Money >= price && me.Level >= level)
				{
					Plot plot = world.NewPlot();
					me.Plots.Add(plot);
					me.Money -= price;
					created = plot.CreatedAt;
				}
				Send108(1, 93, new JavaWriter().Long(created));
				if (created != 0) SendStats(me);
				break;
			}
			case 97:
			{
				string name = r.Utf().Trim();
				int gender = r.Byte();
				string refusal = null;
				if (name.Length < 6) refusal = "Tên nhân vật phải có ít nhất 6 ký tự.";
				else if (world.ById.Values.Any(p => p != me && string.Equals(p.CharacterName, name, StringComparison.OrdinalIgnoreCase))) refusal = "Tên nhân vật " + name + " đã có người dùng.";
				if (refusal == null)
				{
					me.CharacterName = name;
					me.Gender = gender;
				}
				Send108(1, 97, new JavaWriter().Bool(refusal == null).Utf(refusal ?? ""));
				if (refusal == null) SendStats(me);
				break;
			}
			}
		}

		// 1/96: the farm of 'owner' as the logged-in player sees it.
		private void SendFarm(Player owner)
		{
			world.UpdateFarm(owner);
			long now = world.Now;
			JavaWriter w = new JavaWriter().Int(owner.Id).Utf(owner.DisplayName).Int(owner.Level).Utf(owner.AvatarUrl).Byte(owner.Plots.Count);
			for (int i = 0; i < owner.Plots.Count; i++)
			{
				Plot p = owner.Plots[i];
				w.Byte(i).Long(p.Stamp).Int(0).Long(p.CreatedAt);
				WritePlot(w, p, now);
			}
			Send108(1, 96, w);
		}

		// Plot record P from 'kind' to 'mode', seen by the logged-in player.
		private void WritePlot(JavaWriter w, Plot p, long now)
		{
			int me = Player.Id;
			p.WeedsBy.TryGetValue(me, out int weedsByMe);
			p.BugsBy.TryGetValue(me, out int bugsByMe);
			w.Int(p.CropId).Utf(p.CropId != 0 ? p.Crop.Name : "")
				.Byte(p.Fertilised ? 1 : 0).Byte(p.Weeds).Byte(p.Bugs)
				.Int(100).Int(p.WaterSeconds(now))
				.Byte(p.StolenTimes).Byte(p.StolenBy.Contains(me) ? 1 : 0)
				.Int(p.Yield(now)).Int(p.GrowthSeconds(now)).Int(p.Duration)
				.Byte(bugsByMe).Byte(weedsByMe);
		}

		// 108/2/<action>, then per plot `i64 createdAt` (+ `i32 itemId` for 84 fertilise / 85 plant): one 2/80 per plot, then 1/88.
		private void Batch(int action, JavaReader r)
		{
			Player me = Player;
			Player owner = world.Find(ViewedOwnerId) ?? me;
			world.UpdateFarm(owner);
			int xpBefore = me.Xp + me.Level * 100000;
			long moneyBefore = me.Money;
			while (r.Available > 0)
			{
				long created = r.Long();
				int item = action == 84 || action == 85 ? r.Int() : 0;
				int slot = owner.Plots.FindIndex(p => p.CreatedAt == created);
				if (slot < 0) continue;
				Plot plot = owner.Plots[slot];
				long now = world.Now;
				string note = Act(action, me, owner, plot, item, now);
				plot.Touch(now);
				JavaWriter w = new JavaWriter().Byte(slot).Long(plot.Stamp).Int(0).Long(plot.CreatedAt);
				WritePlot(w, plot, now);
				Send108(2, 80, w.Utf(note));
			}
			int xpGained = me.Xp + me.Level * 100000 - xpBefore;
			if (xpGained != 0 || moneyBefore != me.Money) SendStats(me, xpGained > 0 && xpGained < 100000 ? xpGained : 0);
		}

		// One tool action on one plot; returns the note shown over the plot ("" = nothing to say).
		private string Act(int action, Player me, Player owner, Plot plot, int item, long now)
		{
			bool own = me == owner;
			CatalogueItem crop = plot.CropId != 0 ? plot.Crop : null;
			switch (action)
			{
			case 85:
			{
				CatalogueItem seed = Catalogue.Get(item);
				if (!own) return "Không phải đất của bạn";
				if (plot.CropId != 0) return "Mảnh đất này đã có cây";
				if (seed == null || seed.Tab > 1 || me.Count(me.SeedBag, item) <= 0) return "Bạn không còn hạt giống này";
				me.Add(me.SeedBag, item, -1);
				world.Plant(plot, item, now);
				me.AddXp(1);
				return "";
			}
			case 84:
			{
				CatalogueItem f = Catalogue.Get(item);
				if (!own) return "Không phải đất của bạn";
				if (plot.CropId <= 0 || plot.Ripe(now)) return "Không thể bón phân";
				if (plot.Fertilised) return "Cây đã được bón phân";
				if (f == null || f.Tab != 2 || me.Count(me.SeedBag, item) <= 0) return "Bạn không còn phân bón này";
				me.Add(me.SeedBag, item, -1);
				plot.BoostSeconds += f.BoostStages * plot.Duration / 5;
				plot.Fertilised = true;
				me.AddXp(1);
				return "";
			}
			case 88:
			{
				if (!own) return "Không phải đất của bạn";
				if (!plot.Ripe(now)) return "Cây chưa chín";
				int qty = plot.Yield(now);
				me.Add(me.Barn, crop.Id, qty);
				me.TotalHarvest += qty;
				me.AddXp(crop.Xp);
				int id = crop.Id;
				plot.Clear();
				plot.CropId = -id;
				return "+" + qty + " " + crop.Name;
			}
			case 93:
				if (!own) return "Không phải đất của bạn";
				if (plot.CropId == 0) return "Đất trống";
				plot.Clear();
				me.AddXp(1);
				return "";
			case 94:
				if (plot.CropId <= 0) return "Chưa có cây để tưới";
				if (plot.WaterSeconds(now) > 0) return "Đất còn ẩm";
				plot.WaterUntilMs = now + WaterSeconds * 1000L;
				me.AddXp(1);
				return "";
			case 89:
				return Clean(plot.WeedsBy, ref plot.Weeds, me, own, "cỏ");
			case 91:
				return Clean(plot.BugsBy, ref plot.Bugs, me, own, "sâu");
			case 90:
			{
				if (own) return "Không thể phá đất của mình";
				if (plot.CropId <= 0 || plot.Ripe(now)) return "Không thể trồng cỏ";
				plot.WeedsBy.TryGetValue(me.Id, out int mine);
				if (plot.Weeds >= 3 || mine >= 3) return "Đã đủ cỏ";
				plot.Weeds++;
				plot.WeedsBy[me.Id] = mine + 1;
				return "";
			}
			case 92:
			{
				if (own) return "Không thể phá đất của mình";
				int stage = plot.Stage(now);
				if (plot.CropId <= 0 || stage < 3 || stage > 4) return "Chỉ thả sâu khi cây đang lớn";
				plot.BugsBy.TryGetValue(me.Id, out int mine);
				if (plot.Bugs >= 3 || mine >= 3) return "Đã đủ sâu";
				plot.Bugs++;
				plot.BugsBy[me.Id] = mine + 1;
				return "";
			}
			case 87:
			{
				if (own) return "Không thể lấy trộm của mình";
				if (!plot.Ripe(now)) return "Cây chưa chín";
				if (plot.StolenBy.Contains(me.Id)) return "Bạn đã lấy ở đây rồi";
				int n = Math.Max(1, crop.Yield / 10);
				if (plot.Yield(now) - n < crop.Yield / 2) return "Không còn gì để lấy";
				plot.StolenUnits += n;
				plot.StolenTimes++;
				plot.StolenBy.Add(me.Id);
				me.Add(me.Barn, crop.Id, n);
				me.AddXp(1);
				Deliver(owner, world.AddMail(owner, 4, me.Id, me.DisplayName, me.DisplayName + " đã lấy " + n + " " + crop.Name + " trong nông trại của bạn."));
				return "+" + n + " " + crop.Name;
			}
			}
			return "";
		}

		// Remove one weed / bug; a visitor can't remove what he put there himself.
		private static string Clean(Dictionary<int, int> by, ref int count, Player me, bool own, string what)
		{
			if (count <= 0) return "Không có " + what;
			by.TryGetValue(me.Id, out int mine);
			if (!own && mine > 0) return "Không thể dọn " + what + " của chính mình";
			count--;
			int other = by.Keys.FirstOrDefault(k => k != me.Id && by[k] > 0);
			if (by.ContainsKey(other)) { if (--by[other] == 0) by.Remove(other); }
			me.AddXp(1);
			return "";
		}

		// 15/120: the seed bag (seeds, flowers and fertilisers held).
		private void SeedBag()
		{
			Player me = Player;
			JavaWriter w = new JavaWriter().Int(me.SeedBag.Count);
			foreach (KeyValuePair<int, int> e in me.SeedBag.OrderBy(e => e.Key))
			{
				CatalogueItem it = Catalogue.Get(e.Key);
				w.Int(it.Id).Utf(it.Name).Byte(it.LoadMode).Int(e.Value);
			}
			Send108(15, 120, w);
		}

		// Farm shop: 108/3/{121,122,123} `i8 offset, i8 count` → the tab's list; 108/3/94 `i32 id, i32 qty, i8 currency (0 money, 1 gold)` → 3/94.
		private void Shop(int sub, JavaReader r)
		{
			Player me = Player;
			if (sub >= 121 && sub <= 123)
			{
				int tab = sub - 121;
				int offset = r.Available > 0 ? r.Byte() & 0xFF : 0, count = r.Available > 0 ? r.Byte() & 0xFF : 100;
				List<CatalogueItem> items = Catalogue.Items.Where(i => i.Tab == tab).Skip(offset).Take(count).ToList();
				JavaWriter w = new JavaWriter().Int(items.Count);
				foreach (CatalogueItem it in items)
				{
					w.Int(it.Id).Utf(it.Name).Int(it.PriceMoney).Int(it.PriceGold).Byte(0).Int(it.Level).Byte(0);
					if (tab < 2) w.Int(it.Yield).Byte(1).Int(it.SellPrice).Int(it.GrowSeconds).Int(0);
					else w.Utf(it.Description);
				}
				Send108(3, sub, w);
				return;
			}
			if (sub != 94) return;
			int id = r.Int(), qty = r.Int(), currency = r.Byte();
			CatalogueItem item = Catalogue.Get(id);
			string refusal = null;
			long unit = item == null ? 0 : currency == 1 ? item.PriceGold : item.PriceMoney;
			long cost = unit * qty;
			if (item == null || qty <= 0 || unit <= 0) refusal = "Không mua được món hàng này.";
			else if (me.Level < item.Level) refusal = "Bạn cần đạt cấp " + item.Level + " để mua " + item.Name + ".";
			else if ((currency == 1 ? me.Gold : me.Money) < cost) refusal = "Bạn không đủ tiền để mua " + qty + " " + item.Name + ".";
			if (refusal != null)
			{
				Send108(3, 94, new JavaWriter().Bool(false).Utf(refusal));
				return;
			}
			if (currency == 1) me.Gold -= cost; else me.Money -= cost;
			me.Add(me.SeedBag, id, qty);
			Send108(3, 94, new JavaWriter().Bool(true).Int(id).Utf(item.Name).Int(item.LoadMode).Int(qty));
			SendStats(me);
		}

		// Barn: 18/120 list; 18/93 `i32 id, i32 qty` sell one kind → `i32 ok, i32 id, i32 qty`; 18/92 sell all → `i32 ok`.
		private void Barn(int sub, JavaReader r)
		{
			Player me = Player;
			if (sub == 120)
			{
				JavaWriter w = new JavaWriter().Int(me.Barn.Count);
				foreach (KeyValuePair<int, int> e in me.Barn.OrderBy(e => e.Key))
				{
					CatalogueItem it = Catalogue.Get(e.Key);
					w.Int(it.Id).Utf(it.Name).Int(e.Value).Int(it.SellPrice);
				}
				Send108(18, 120, w);
			}
			else if (sub == 93)
			{
				int id = r.Int(), qty = r.Int();
				CatalogueItem it = Catalogue.Get(id);
				bool ok = it != null && qty > 0 && me.Count(me.Barn, id) >= qty;
				if (ok)
				{
					me.Add(me.Barn, id, -qty);
					me.Money += (long)it.SellPrice * qty;
				}
				Send108(18, 93, new JavaWriter().Int(ok ? 1 : 0).Int(id).Int(ok ? qty : 0));
				if (ok) SendStats(me);
			}
			else if (sub == 92)
			{
				long total = me.Barn.Sum(e => (long)Catalogue.Get(e.Key).SellPrice * e.Value);
				bool ok = me.Barn.Count > 0;
				me.Barn.Clear();
				me.Money += total;
				Send108(18, 92, new JavaWriter().Int(ok ? 1 : 0));
				if (ok) SendStats(me);
			}
		}

		private bool Online(int id) { return server.Sessions().Any(s => s.Player != null && s.Player.Id == id); }

		// Friends and neighbours (group 6).
		private void Buddies(int sub, JavaReader r)
		{
			Player me = Player;
			switch (sub)
			{
			case 1:
			{
				Player who = world.Find(r.Int()) ?? me;
				int offset = r.Available >= 4 ? r.Int() : 0, count = r.Available >= 4 ? r.Int() : 21;
				List<Player> page = who.Friends.Select(world.Find).Where(p => p != null).Skip(offset).Take(count).ToList();
				JavaWriter w = new JavaWriter().Int(page.Count);
				foreach (Player p in page) w.Int(p.Id).Utf(p.DisplayName).Utf(p.AvatarUrl).Bool(Online(p.Id));
				Send108(6, 1, w);
				break;
			}
			case 12:
			{
				string name = r.Utf();
				Player p = world.Find(name) ?? world.ById.Values.FirstOrDefault(x => string.Equals(x.CharacterName, name.Trim(), StringComparison.OrdinalIgnoreCase));
				string text;
				bool ok = false;
				if (p == null) text = "Không tìm thấy người chơi " + name + ".";
				else if (p == me) text = "Không thể tự kết bạn với mình.";
				else if (me.Friends.Contains(p.Id)) text = p.DisplayName + " đã là bạn của bạn.";
				else if (p.Friends.Contains(me.Id)) { me.Friends.Add(p.Id); ok = true; text = "Đã kết bạn với " + p.DisplayName + "."; }
				else
				{
					// Someone who does not list the player gets a friend request (mail kind 1) to accept or decline.
					if (!p.Mailbox.Any(x => x.Kind == 1 && x.FromId == me.Id)) Deliver(p, world.AddMail(p, 1, me.Id, me.DisplayName, "muốn kết bạn với bạn."));
					ok = true;
					text = "Đã gửi lời mời kết bạn tới " + p.DisplayName + ".";
				}
				Send108(6, 12, new JavaWriter().Int(p != null ? p.Id : 0).Bool(ok).Utf(text));
				break;
			}
			case 7:
			{
				int id = r.Int();
				bool ok = me.Friends.Remove(id);
				world.Find(id)?.Friends.Remove(me.Id);
				Send108(6, 7, new JavaWriter().Int(id).Byte(ok ? 1 : 0));
				break;
			}
			case 14:
			{
				JavaWriter w = new JavaWriter().Int(me.Id);
				foreach (Player p in me.Neighbours.Select(world.Find).Where(p => p != null)) w.Int(p.Id).Utf(p.DisplayName).Utf(p.AvatarUrl);
				Send108(6, 14, w);
				break;
			}
			case 15:
			{
				int added = 0;
				while (r.Available > 0)
				{
					int id = r.Int();
					r.Utf(); r.Utf();
					if (id != me.Id && world.Find(id) != null && !me.Neighbours.Contains(id)) { me.Neighbours.Add(id); added++; }
				}
				Send108(6, 15, new JavaWriter().Byte(added > 0 ? 1 : 0).Utf(added > 0 ? "Đã thêm " + added + " hàng xóm." : "Không có hàng xóm mới."));
				break;
			}
			case 4:
			case 5:
				FriendRequest(sub == 4, r.Int());
				break;
			case 16:
			{
				int n = r.Int();
				for (int i = 0; i < n; i++) me.Neighbours.Remove(r.Int());
				break;
			}
			}
		}
	}
}
