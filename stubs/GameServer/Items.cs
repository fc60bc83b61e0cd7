// Stand-in for the GoFarm game server: fashion and wardrobe, home items and decorations (group 8, 9/12), market stalls (9/23-9/31).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	// Category: 2 hats, 3 shirts, 4 trousers (gendered), 5 shoes = fashion (tabs 1-3); 1, 20-22 usable home items, 30+ decorations (tab 4); 40, 41 arena potions (tab 5).
	public sealed class Goods
	{
		public int Id;
		public string Name;
		public int Category;
		public int Gender = -1; // -1 either (the client's Restriction), 0 female, 1 male
		public int PriceMoney;
		public int PriceGold;
		public int Level = 1;
		public int DurationSeconds;
		public string Description = "";

		public int Tab { get { return Category >= 40 ? 5 : Category >= 2 && Category <= 5 ? (Category == 2 ? 1 : Category == 5 ? 3 : 2) : 4; } }
		public bool Fashion { get { return Tab < 4; } }
		public bool Home { get { return Tab == 4; } }
		public bool Usable { get { return Category == 1 || (Category >= 20 && Category <= 22); } }

		public static readonly List<Goods> All = new List<Goods>
		{
			new Goods { Id = 201, Name = "Nón lá", Category = 2, PriceMoney = 200, Description = "Nón lá truyền thống" },
			new Goods { Id = 202, Name = "Mũ rơm", Category = 2, PriceMoney = 150, Description = "Mũ rơm đi làm đồng" },
			new Goods { Id = 211, Name = "Áo bà ba", Category = 3, PriceMoney = 300, Description = "Áo bà ba nâu" },
			new Goods { Id = 212, Name = "Quần tây", Category = 4, Gender = 1, PriceMoney = 350, Description = "Quần tây nam" },
			new Goods { Id = 213, Name = "Váy hoa", Category = 4, Gender = 0, PriceMoney = 350, Description = "Váy hoa nữ" },
			new Goods { Id = 221, Name = "Dép tổ ong", Category = 5, PriceMoney = 100, Description = "Dép đi trong nhà" },
			new Goods { Id = 222, Name = "Giày vải", Category = 5, PriceGold = 2, Level = 3, Description = "Giày vải bền" },
			new Goods { Id = 301, Name = "Giường tre", Category = 1, PriceMoney = 800, Description = "Nằm nghỉ cho khỏe" },
			new Goods { Id = 302, Name = "Ti vi", Category = 20, PriceMoney = 1500, Level = 2, DurationSeconds = 7 * 86400, Description = "Xem ti vi giải trí" },
			new Goods { Id = 311, Name = "Cây dừa", Category = 30, PriceMoney = 500, Description = "Cây dừa trang trí" },
			new Goods { Id = 312, Name = "Hàng rào", Category = 31, PriceMoney = 100, Description = "Hàng rào gỗ" },
			new Goods { Id = 401, Name = "Bình máu", Category = 40, PriceMoney = 100, Description = "Hồi 30 máu trong lôi đài" },
			new Goods { Id = 402, Name = "Bình năng lượng", Category = 41, PriceMoney = 100, Description = "Hồi 30 năng lượng trong lôi đài" },
		};

		public static Goods Get(int id) { return All.FirstOrDefault(g => g.Id == id); }
	}

	// One owned piece: worn (fashion), placed at home (home goods), or on the market stall at Price (> 0).
	public sealed class OwnedItem
	{
		public int Id;
		public string Key;
		public Goods Goods;
		public bool Worn;
		public int X = 100, Y = 100;
		public int Durability = 100;
		public long ExpiresMs;
		public int Price;
	}

	public sealed class Stall
	{
		public int OwnerId;
		public string Name = "";
	}

	public sealed partial class Session
	{
		public const int StallsPerMarket = 3;

		private int Remaining(OwnedItem it) { return it.ExpiresMs == 0 ? 0 : (int)Math.Max(0, (it.ExpiresMs - world.Now) / 1000); }

		private JavaWriter WriteOwned(JavaWriter w, OwnedItem it)
		{
			return w.Int(it.Id).Utf(it.Key).Utf(it.Goods.Name).Int(it.X).Int(it.Y).Int(0).Int(it.Goods.Category).Byte(it.Goods.Gender);
		}

		// Home item record I: `i32 id, utf key, utf name, i32 type, i32 x, i32 y, i32 offsetX, i32 offsetY, i32 width, i32 height` (the hit box the
		// client hovers, ShopItem's geometry), `utf duration, utf description, utf icon, i32 secondsLeft, i8 actionFlags`.
		private JavaWriter WriteHomeItem(JavaWriter w, OwnedItem it, Player owner)
		{
			bool own = owner == Player;
			int flags = (it.Goods.Usable ? 1 : 0) | (own && it.Durability < 100 ? 2 : 0) | (own ? 4 : 0) | (own && it.ExpiresMs != 0 ? 8 : 0);
			return w.Int(it.Id).Utf(it.Key).Utf(it.Goods.Name).Int(it.Goods.Category).Int(it.X).Int(it.Y).Int(-20).Int(-40).Int(40).Int(40)
				.Utf(it.ExpiresMs == 0 ? "" : Remaining(it) / 3600 + "h").Utf(it.Goods.Description).Utf("goods_" + it.Goods.Id + ".png").Int(Remaining(it)).Byte(flags);
		}

		private OwnedItem Buy(Player me, Goods g, int currency)
		{
			long price = currency == 1 ? g.PriceGold : g.PriceMoney;
			string refusal = null;
			if (price <= 0) refusal = "Không mua được món hàng này.";
			else if (me.Level < g.Level) refusal = "Bạn cần đạt cấp " + g.Level + " để mua " + g.Name + ".";
			else if ((currency == 1 ? me.Gold : me.Money) < price) refusal = "Bạn không đủ tiền để mua " + g.Name + ".";
			if (refusal != null)
			{
				Notice(refusal);
				return null;
			}
			if (currency == 1) me.Gold -= price; else me.Money -= price;
			OwnedItem it = world.NewItem(me, g);
			if (g.DurationSeconds > 0) it.ExpiresMs = world.Now + g.DurationSeconds * 1000L;
			SendStats(me);
			return it;
		}

		private void Items8(int sub, JavaReader r)
		{
			Player me = Player;
			switch (sub)
			{
			case 3:
			{
				JavaWriter w = new JavaWriter().Int(me.Items.Count);
				foreach (OwnedItem it in me.Items)
					WriteOwned(w, it).Byte(it.Worn ? 1 : 0).Utf(it.ExpiresMs == 0 ? "" : Remaining(it) / 3600 + "h").Utf("goods_" + it.Goods.Id + ".png").Utf("goods_" + it.Goods.Id + "_icon.png");
				Send108(8, 3, w);
				break;
			}
			case 4:
			{
				int n = r.Int();
				HashSet<string> keys = new HashSet<string>();
				for (int i = 0; i < n; i++) keys.Add(r.Utf());
				foreach (OwnedItem it in me.Items.Where(x => x.Goods.Fashion))
				{
					// One piece per category: the last one named wins.
					it.Worn = keys.Contains(it.Key) && !me.Items.Any(o => o != it && o.Goods.Category == it.Goods.Category && keys.Contains(o.Key) && o.Id > it.Id);
				}
				foreach (Session s in server.Sessions().Where(s => s.Player != null && (s == this || (scene != null && s.scene == scene)))) s.SendOutfit(me);
				break;
			}
			case 5:
			{
				Player p = world.Find(r.Int());
				if (p != null) SendOutfit(p);
				break;
			}
			case 7:
			{
				Goods g = Goods.Get(r.Int());
				int currency = r.Byte();
				if (g == null || !g.Home) return;
				OwnedItem it = Buy(me, g, currency);
				if (it == null) return;
				Home.Place(it);
				Send108(8, 7, WriteHomeItem(new JavaWriter(), it, me));
				break;
			}
			case 8:
			{
				// A public room (id < 0) has no home items, only its people (Map.cs).
				int id = r.Int();
				Player owner = world.Find(id);
				if (owner != null) SendHome(owner);
				else SendRoomPeople(id);
				break;
			}
			case 9:
			{
				string key = r.Utf();
				if (me.Items.RemoveAll(x => x.Key == key) > 0) Send108(8, 9, new JavaWriter().Utf(key));
				break;
			}
			case 10:
				Items(sub, r);
				break;
			}
		}

		// 8/5: `i32 ownerId` + worn pieces (`i32 id, utf key, utf name, i32 x, i32 y, i32 0, i32 category, utf icon, bool worn, i32 secondsLeft`).
		internal void SendOutfit(Player p)
		{
			JavaWriter w = new JavaWriter().Int(p.Id);
			foreach (OwnedItem it in p.Items.Where(x => x.Worn))
				w.Int(it.Id).Utf(it.Key).Utf(it.Goods.Name).Int(it.X).Int(it.Y).Int(0).Int(it.Goods.Category).Utf("goods_" + it.Goods.Id + "_icon.png").Bool(true).Int(Remaining(it));
			Send108(8, 5, w);
		}

		private void SendHome(Player owner)
		{
			List<OwnedItem> placed = owner.Items.Where(x => x.Goods.Home).ToList();
			JavaWriter w = new JavaWriter().Int(placed.Count + 1);
			WriteDecoBoard(w, owner);
			foreach (OwnedItem it in placed) WriteHomeItem(w, it, owner);
			Send108(8, 8, w);
		}

		// 9/12 `i32 itemId, i8 flag` on a home item: 1 use, 2 repair (50), 4 delete, 8 renew (a week, 500).
		private void HomeAction(int id, int flag)
		{
			Player me = Player;
			Player owner = scene != null && scene.OwnerId > 0 ? world.Find(scene.OwnerId) : me;
			OwnedItem it = owner?.Items.FirstOrDefault(x => x.Id == id && x.Goods.Home);
			if (it == null) return;
			bool own = owner == me;
			switch (flag)
			{
			case 1:
				if (!it.Goods.Usable) { Notice(it.Goods.Name + " không dùng được."); return; }
				if (it.Durability <= 0) { Notice(it.Goods.Name + " đã hỏng, cần sửa."); return; }
				it.Durability = Math.Max(0, it.Durability - 10);
				me.AddXp(1);
				SendStats(me, 1);
				break;
			case 2:
				if (!own || me.Money < 50) { Notice("Không sửa được."); return; }
				me.Money -= 50;
				it.Durability = 100;
				SendStats(me);
				break;
			case 4:
				if (!own) return;
				owner.Items.Remove(it);
				foreach (Session s in SceneMembers(scene ?? new Scene()).DefaultIfEmpty(this)) s.SendHome(owner);
				return;
			case 8:
				if (!own || it.ExpiresMs == 0 || me.Money < 500) { Notice("Không gia hạn được."); return; }
				me.Money -= 500;
				it.ExpiresMs = Math.Max(it.ExpiresMs, world.Now) + 7 * 86400000L;
				SendStats(me);
				break;
			default:
				return;
			}
			foreach (Session s in (scene != null ? SceneMembers(scene) : new[] { this })) s.Send108(8, 7, s.WriteHomeItem(new JavaWriter(), it, owner));
		}

		// Market stalls of a market room (9/23-9/31). Stall goods are the owner's pieces priced with 9/26.
		private Stall[] Stalls(Scene s)
		{
			if (!world.Stalls.TryGetValue(s.Id, out Stall[] stalls)) world.Stalls[s.Id] = stalls = new Stall[StallsPerMarket];
			return stalls;
		}

		// 9/23: `i32 sceneId, i32 n`, n × (`i32 slot, i32 ownerId, utf shopName`) for the rented stalls.
		private JavaWriter StallList(Stall[] stalls)
		{
			JavaWriter w = new JavaWriter().Int(scene.Id).Int(stalls.Count(x => x != null));
			for (int i = 0; i < stalls.Length; i++)
				if (stalls[i] != null) w.Int(i).Int(stalls[i].OwnerId).Utf(stalls[i].Name);
			return w;
		}

		private void Market(int sub, JavaReader r)
		{
			Player me = Player;
			if (scene == null || scene.Id / 10000 != -5) return;
			Stall[] stalls = Stalls(scene);
			switch (sub)
			{
			case 23:
				Send108(9, 23, StallList(stalls));
				break;
			case 24:
			{
				r.Int(); r.Int();
				int slot = r.Int();
				const int rent = 200;
				if (slot < 0 || slot >= stalls.Length || stalls[slot] != null) { Notice("Sạp này đã có người thuê."); return; }
				if (stalls.Any(x => x != null && x.OwnerId == me.Id)) { Notice("Bạn đã thuê một sạp rồi."); return; }
				if (me.Money < rent) { Notice("Bạn không đủ " + rent + " tiền để thuê sạp."); return; }
				me.Money -= rent;
				stalls[slot] = new Stall { OwnerId = me.Id, Name = me.DisplayName };
				foreach (Session s in SceneMembers(scene)) s.Send108(9, 24, new JavaWriter().Int(scene.Id).Int(me.Id).Int(slot));
				SendStats(me);
				break;
			}
			case 25:
			{
				r.Int();
				int slot = r.Int();
				Stall st = slot >= 0 && slot < stalls.Length ? stalls[slot] : null;
				Player owner = st != null ? world.Find(st.OwnerId) : null;
				if (owner == null) return;
				bool own = owner == me;
				JavaWriter w = new JavaWriter().Int(owner.Id).Utf(st.Name);
				foreach (OwnedItem it in owner.Items.Where(x => own ? !x.Worn : x.Price > 0))
					w.Int(it.Id).Utf(it.Key).Utf(it.Goods.Name).Byte(it.Goods.Category).Bool(it.Price > 0).Byte(it.Goods.Gender == 2 ? -1 : it.Goods.Gender).Int(it.Durability).Int(100).Int(0)
						.Int(it.Price).Int(Remaining(it)).Int(it.Goods.Level).Utf(it.Goods.Description).Utf("goods_" + it.Goods.Id + ".png").Utf("goods_" + it.Goods.Id + "_icon.png");
				Send108(9, 25, w);
				break;
			}
			case 26:
			{
				int n = r.Int();
				for (int i = 0; i < n; i++)
				{
					string key = r.Utf();
					int price = r.Int();
					OwnedItem it = me.Items.FirstOrDefault(x => x.Key == key);
					if (it != null && !it.Worn) it.Price = Math.Max(0, price);
				}
				Notice("Đã cập nhật giá bán.");
				break;
			}
			case 27:
			{
				int slot = r.Int();
				string key = r.Utf();
				Stall st = slot >= 0 && slot < stalls.Length ? stalls[slot] : null;
				Player owner = st != null ? world.Find(st.OwnerId) : null;
				OwnedItem it = owner?.Items.FirstOrDefault(x => x.Key == key && x.Price > 0);
				if (it == null || owner == me) { Notice("Món hàng không còn bán."); return; }
				if (me.Money < it.Price) { Notice("Bạn không đủ tiền để mua " + it.Goods.Name + "."); return; }
				me.Money -= it.Price;
				owner.Money += it.Price;
				owner.Items.Remove(it);
				OwnedItem mine = world.NewItem(me, it.Goods);
				mine.ExpiresMs = it.ExpiresMs;
				mine.Durability = it.Durability;
				foreach (Session s in server.Sessions().Where(s => s.Player != null && (s.scene == scene || s.Player == owner))) s.Send108(9, 28, new JavaWriter().Int(owner.Id).Utf(key));
				Deliver(owner, world.AddMail(owner, 4, me.Id, me.DisplayName, me.DisplayName + " đã mua " + it.Goods.Name + " ở sạp của bạn với giá " + it.Price + "."));
				Notice("Bạn đã mua " + it.Goods.Name + ".");
				SendStats(me);
				foreach (Session s in server.Sessions().Where(s => s.Player == owner)) s.SendStats(owner);
				break;
			}
			case 31:
			{
				string name = r.Utf().Trim();
				Stall st = stalls.FirstOrDefault(x => x != null && x.OwnerId == me.Id);
				if (st == null || name.Length == 0) return;
				st.Name = name;
				foreach (Session s in SceneMembers(scene)) s.Send108(9, 23, StallList(stalls));
				break;
			}
			}
		}
	}
}
