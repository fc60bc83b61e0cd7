// Stand-in for the GoFarm game server: animal husbandry in the barn scene (group 4): animals with hunger, health, growth and products.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	// Kind = Seq / 10000 (Animal.GetKind): 1 poultry, 2 pigs, 3 cattle. PricePerUnit: per gram for kind 1, per kilogram otherwise (Animal.SumWeights).
	public sealed class Species
	{
		public int Seq;
		public string Name;
		public int PriceMoney;
		public int PriceGold;
		public int StageSeconds;
		public int AdultWeight;
		public int PricePerUnit;
		public int ProductId;
		public int ProduceSeconds;
		public string Sound;

		public int Kind { get { return Seq / 10000; } }

		public static readonly List<Species> All = new List<Species>
		{
			new Species { Seq = 10001, Name = "Gà", PriceMoney = 300, StageSeconds = 1800, AdultWeight = 2000, PricePerUnit = 1, ProductId = 101, ProduceSeconds = 3600, Sound = "Cục tác!" },
			new Species { Seq = 20001, Name = "Heo", PriceMoney = 800, StageSeconds = 3600, AdultWeight = 80000, PricePerUnit = 20, Sound = "Ụt ịt!" },
			new Species { Seq = 30001, Name = "Bò", PriceMoney = 1500, PriceGold = 5, StageSeconds = 7200, AdultWeight = 300000, PricePerUnit = 10, ProductId = 103, ProduceSeconds = 7200, Sound = "Ò ò!" },
		};

		public static Species Get(int seq) { return All.FirstOrDefault(s => s.Seq == seq); }
	}

	public sealed class Animal
	{
		public string Key;
		public int OwnerId;
		public Species Species;
		public int Gender;
		public long BornMs;
		public int Food = 1000;
		public int Health = 1000;
		public long LastUpdateMs;
		public long LastProduceMs;
		public string Note = "";

		public int AgeSeconds(long now) { return (int)((now - BornMs) / 1000); }
		public int Status(long now) { return Math.Min(2, AgeSeconds(now) / Species.StageSeconds); }
		public long ToNextStage(long now) { return Status(now) >= 2 ? 0 : (long)(Status(now) + 1) * Species.StageSeconds - AgeSeconds(now); }

		// Weight in grams: grows with age up to the adult weight, less when in poor health.
		public int Weight(long now)
		{
			double grown = Math.Min(1.0, AgeSeconds(now) / (2.0 * Species.StageSeconds));
			return (int)(Species.AdultWeight * (0.1 + 0.9 * grown) * (0.5 + Health / 2000.0));
		}

		public long Value(long now)
		{
			long v = Species.Kind == 1 ? (long)Species.PricePerUnit * Weight(now) : (long)Species.PricePerUnit * (Weight(now) / 1000);
			return Status(now) >= 2 ? v : v * 3 / 10;
		}

		public string Hint { get { return Food < 300 ? "Đói quá!" : Health < 500 ? "Mệt quá..." : ""; } }

		// Hunger falls by 100 an hour; an empty stomach costs 100 health an hour; fed adults give a product per ProduceSeconds.
		public void Update(long now, Player owner)
		{
			long hours = (now - LastUpdateMs) / 3600000L;
			if (hours > 0)
			{
				int hungryHours = (int)Math.Max(0, hours - Food / 100);
				Food = (int)Math.Max(0, Food - 100 * hours);
				Health = Math.Max(0, Health - 100 * hungryHours);
				LastUpdateMs += hours * 3600000L;
			}
			if (Species.ProductId != 0 && Status(now) >= 2)
			{
				long adultAt = BornMs + 2L * Species.StageSeconds * 1000;
				if (LastProduceMs < adultAt) LastProduceMs = adultAt;
				if (Food <= 0) LastProduceMs = now;
				long n = (now - LastProduceMs) / (Species.ProduceSeconds * 1000L);
				if (n > 0)
				{
					owner.Add(owner.Products, Species.ProductId, (int)n);
					LastProduceMs += n * Species.ProduceSeconds * 1000L;
				}
			}
		}
	}

	public sealed partial class Session
	{
		public const int MaxAnimals = 10;

		private Player BarnOwner(int sceneId) { return world.Find(sceneId) ?? Player; }

		private void UpdateAnimals(Player owner)
		{
			long now = world.Now;
			foreach (Animal a in owner.Animals) a.Update(now, owner);
		}

		// Record A (4/2), or with `utf hint` after the subtitle and a trailing `i8 flags` (4/3).
		private void WriteAnimal(JavaWriter w, Animal a, bool full)
		{
			long now = world.Now;
			w.Int(a.OwnerId).Int(a.Species.Seq).Int(a.Status(now)).Utf(a.Key).Utf(a.Species.Name);
			if (full) w.Utf(a.Hint);
			w.Int(a.Gender).Int(a.Species.PricePerUnit).Utf(a.Species.Name + (a.Status(now) >= 2 ? " trưởng thành" : " non"))
				.Long(a.ToNextStage(now)).Long(a.BornMs).Long(a.LastUpdateMs).Long(a.LastProduceMs)
				.Int(a.Food).Int(a.Health).Int(a.Weight(now)).Int(0);
			if (full) w.Byte(AnimalFlags(a));
		}

		// The actions the client offers on an animal (Record.Flags): own barn 1 feed (poultry; cattle and pigs eat at the trough),
		// 2 sell, 4 tonic; someone else's barn 8 tease.
		private int AnimalFlags(Animal a)
		{
			return a.OwnerId == Player.Id ? (a.Species.Kind == 1 ? 1 : 0) | 2 | 4 : 8;
		}

		// 4/8: `i32 n` × (`utf name, i32 status, i64 × 4, i32 food, i32 health, i32 weight, utf hint, utf note, i8 flags`).
		private void SendAnimalUpdates(Player owner, IEnumerable<Animal> which)
		{
			long now = world.Now;
			List<Animal> list = which.ToList();
			JavaWriter w = new JavaWriter().Int(list.Count);
			foreach (Animal a in list)
			{
				w.Utf(a.Key).Int(a.Status(now)).Long(a.ToNextStage(now)).Long(a.BornMs).Long(a.LastUpdateMs).Long(a.LastProduceMs)
					.Int(a.Food).Int(a.Health).Int(a.Weight(now)).Utf(a.Hint).Utf(a.Note).Byte(AnimalFlags(a));
				a.Note = "";
			}
			Send108(4, 8, w);
		}

		// The barn's two boards (4/10, item record I), below the pens: the animal shop and the products store; "use" (9/12 flag 1) opens them in one's own barn.
		public const int ShopBoard = 9001, StoreBoard = 9002;

		private void SendBarnBoards(Player owner)
		{
			int flags = owner == Player ? 1 : 0;
			JavaWriter w = new JavaWriter().Int(2);
			w.Int(ShopBoard).Utf("board_shop").Utf("Cửa hàng thú nuôi").Int(0).Int(250).Int(320).Int(-20).Int(-40).Int(40).Int(40).Utf("").Utf("Mua gà, heo, bò").Utf("board.png").Int(0).Byte(flags);
			w.Int(StoreBoard).Utf("board_store").Utf("Kho sản phẩm").Int(0).Int(330).Int(320).Int(-20).Int(-40).Int(40).Int(40).Utf("").Utf("Trứng, sữa").Utf("board.png").Int(0).Byte(flags);
			Send108(4, 10, w);
		}

		// 9/12 on a barn board: the animal shop list (4/1) or the products (4/11), as the requests 108/4/1 and 108/4/11 answer.
		private bool BarnAction(int id, int flag)
		{
			if (scene == null || !scene.Barn || scene.OwnerId != Player.Id || flag != 1 || (id != ShopBoard && id != StoreBoard)) return false;
			Animals(id == ShopBoard ? 1 : 11, null);
			return true;
		}

		private void Animals(int sub, JavaReader r)
		{
			Player me = Player;
			long now = world.Now;
			switch (sub)
			{
			case 1:
			{
				// Animal shop (request 108/4/1, no payload): `i32 seq, utf name, i32 gender(-1 = either), i32 priceMoney, i32 priceGold, i64 × 3, utf title, utf imageKey` until the end.
				JavaWriter w = new JavaWriter();
				foreach (Species s in Species.All)
					w.Int(s.Seq).Utf(s.Name).Int(-1).Int(s.PriceMoney).Int(s.PriceGold).Long(s.StageSeconds).Long(2L * s.StageSeconds).Long(s.ProduceSeconds)
						.Utf(s.Name + (s.ProductId != 0 ? ", cho " + Catalogue.Get(s.ProductId).Name : "")).Utf("animal_" + s.Seq + ".png");
				Send108(4, 1, w);
				break;
			}
			case 2:
			{
				Species s = Species.Get(r.Int());
				int currency = r.Byte();
				long price = s == null ? 0 : currency == 1 ? s.PriceGold : s.PriceMoney;
				string refusal = null;
				if (s == null || price <= 0) refusal = "Không mua được con vật này.";
				else if (me.Animals.Count >= MaxAnimals) refusal = "Chuồng đã đầy (tối đa " + MaxAnimals + " con).";
				else if ((currency == 1 ? me.Gold : me.Money) < price) refusal = "Bạn không đủ tiền để mua " + s.Name + ".";
				if (refusal != null)
				{
					Notice(refusal);
					return;
				}
				if (currency == 1) me.Gold -= price; else me.Money -= price;
				Animal a = world.NewAnimal(me, s, now);
				JavaWriter w = new JavaWriter();
				WriteAnimal(w, a, false);
				Send108(4, 2, w);
				SendStats(me);
				break;
			}
			case 3:
			{
				Player owner = BarnOwner(r.Int());
				UpdateAnimals(owner);
				JavaWriter w = new JavaWriter().Int(owner.Animals.Count);
				foreach (Animal a in owner.Animals) WriteAnimal(w, a, true);
				Send108(4, 3, w);
				SendBarnBoards(owner);
				break;
			}
			case 8:
			{
				Player owner = BarnOwner(r.Int());
				UpdateAnimals(owner);
				SendAnimalUpdates(owner, owner.Animals);
				break;
			}
			case 4:
			{
				int sceneId = r.Int(), mode = r.Int();
				Player owner = BarnOwner(sceneId);
				UpdateAnimals(owner);
				List<Animal> fed = owner.Animals.Where(a => (mode == 0) == (a.Species.Kind == 1)).ToList();
				long cost = 10L * fed.Count;
				if (fed.Count == 0 || me.Money < cost)
				{
					Notice(fed.Count == 0 ? "Không có con vật nào để cho ăn." : "Bạn không đủ tiền mua thức ăn.");
					return;
				}
				me.Money -= cost;
				foreach (Animal a in fed) { a.Food = 1000; a.Note = "Ngon quá!"; }
				me.AddXp(1);
				Send108(4, 4, new JavaWriter().Int(sceneId).Int(mode));
				SendAnimalUpdates(owner, fed);
				SendStats(me, 1);
				break;
			}
			case 5:
			case 15:
			{
				int value = r.Int();
				string name = r.Utf();
				Animal a = me.Animals.FirstOrDefault(x => x.Key == name) ?? world.ById.Values.SelectMany(p => p.Animals).FirstOrDefault(x => x.Key == name);
				if (a == null) return;
				Player owner = world.Find(a.OwnerId);
				a.Update(now, owner);
				if (sub == 5)
				{
					if (me.Money < 50) { Notice("Bạn không đủ tiền mua thuốc bổ."); return; }
					me.Money -= 50;
					a.Health = 1000;
					a.Note = "Khỏe quá!";
					Send108(4, 5, new JavaWriter().Int(value).Utf(name));
					SendStats(me);
				}
				else a.Note = a.Species.Sound;
				SendAnimalUpdates(owner, new[] { a });
				break;
			}
			case 6:
			{
				string name = r.Utf();
				Animal a = me.Animals.FirstOrDefault(x => x.Key == name);
				if (a == null) return;
				a.Update(now, me);
				me.Money += a.Value(now);
				me.Animals.Remove(a);
				Send108(4, 6, new JavaWriter().Int(me.Id).Utf(name));
				SendStats(me);
				break;
			}
			case 11:
			{
				UpdateAnimals(me);
				JavaWriter w = new JavaWriter().Int(me.Products.Count);
				foreach (KeyValuePair<int, int> e in me.Products.OrderBy(e => e.Key))
				{
					CatalogueItem it = Catalogue.Get(e.Key);
					w.Int(it.Id).Utf(it.Name).Utf(it.Description).Utf("product_" + it.Id + ".png").Int(e.Value).Int(it.SellPrice).Byte(1 | 2 | (it.Id == 101 ? 16 : 4));
				}
				Send108(4, 11, w);
				break;
			}
			case 12:
			case 14:
			{
				// 4/12 sell `i32 id, i32 qty` (-1: all); 4/14 pack (flags 16 box, 4 bottle) and move `i32 id, i32 qty` to the farm barn. Reply `i32 id, i32 left`.
				int id = r.Int(), qty = r.Int();
				CatalogueItem it = Catalogue.Get(id);
				if (qty == -1) qty = me.Count(me.Products, id);
				if (it == null || qty <= 0 || me.Count(me.Products, id) < qty)
				{
					Notice("Không đủ " + (it != null ? it.Name : "sản phẩm") + ".");
					return;
				}
				me.Add(me.Products, id, -qty);
				if (sub == 12) me.Money += (long)it.SellPrice * qty;
				else me.Add(me.Barn, id, qty);
				Send108(4, sub, new JavaWriter().Int(id).Int(me.Count(me.Products, id)));
				if (sub == 12) SendStats(me);
				break;
			}
			}
		}
	}
}
