// Stand-in for the GoFarm game server: in-memory accounts, players, farms, barns and the catalogue.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	// One catalogue entry. Tab 0 = seeds (load mode 1), tab 1 = flowers (load mode 2), tab 2 = fertilisers (load mode 3).
	public sealed class CatalogueItem
	{
		public int Id;
		public string Name;
		public int Tab;
		public int PriceMoney;
		public int PriceGold;
		public int Level;
		public int GrowSeconds;
		public int Yield;
		public int SellPrice;
		public int Xp;
		public int BoostStages;
		public string Description = "";

		public int LoadMode { get { return Tab + 1; } }
	}

	public static class Catalogue
	{
		public static readonly List<CatalogueItem> Items = new List<CatalogueItem>
		{
			new CatalogueItem { Id = 1, Name = "Cà rốt", Tab = 0, PriceMoney = 50, Level = 1, GrowSeconds = 600, Yield = 20, SellPrice = 5, Xp = 2 },
			new CatalogueItem { Id = 2, Name = "Cà chua", Tab = 0, PriceMoney = 80, Level = 1, GrowSeconds = 1800, Yield = 24, SellPrice = 6, Xp = 3 },
			new CatalogueItem { Id = 3, Name = "Bắp", Tab = 0, PriceMoney = 120, Level = 2, GrowSeconds = 3600, Yield = 30, SellPrice = 7, Xp = 4 },
			new CatalogueItem { Id = 4, Name = "Dưa hấu", Tab = 0, PriceMoney = 200, PriceGold = 2, Level = 3, GrowSeconds = 7200, Yield = 30, SellPrice = 12, Xp = 6 },
			new CatalogueItem { Id = 5, Name = "Dâu tây", Tab = 0, PriceMoney = 300, Level = 5, GrowSeconds = 14400, Yield = 40, SellPrice = 14, Xp = 8 },
			new CatalogueItem { Id = 11, Name = "Hoa cúc", Tab = 1, PriceMoney = 100, Level = 1, GrowSeconds = 2400, Yield = 18, SellPrice = 10, Xp = 4 },
			new CatalogueItem { Id = 12, Name = "Hoa hồng", Tab = 1, PriceMoney = 150, Level = 2, GrowSeconds = 3600, Yield = 20, SellPrice = 15, Xp = 5 },
			new CatalogueItem { Id = 13, Name = "Hoa sen", Tab = 1, PriceGold = 3, Level = 4, GrowSeconds = 10800, Yield = 25, SellPrice = 20, Xp = 8 },
			new CatalogueItem { Id = 21, Name = "Phân bón thường", Tab = 2, PriceMoney = 30, Level = 1, BoostStages = 1, Description = "Rút ngắn 1 giai đoạn" },
			new CatalogueItem { Id = 22, Name = "Phân bón hảo hạng", Tab = 2, PriceGold = 1, Level = 3, BoostStages = 2, Description = "Rút ngắn 2 giai đoạn" },
			// Tab 3: fish, only caught at the riverside (not sold in the shop; sold from the barn).
			new CatalogueItem { Id = 31, Name = "Cá rô", Tab = 3, SellPrice = 20, Xp = 2, Description = "Cá rô đồng" },
			new CatalogueItem { Id = 32, Name = "Cá chép", Tab = 3, SellPrice = 30, Xp = 3, Description = "Cá chép vàng" },
			new CatalogueItem { Id = 33, Name = "Cá trê", Tab = 3, SellPrice = 40, Xp = 4, Description = "Cá trê to" },
			// Tab 4: animal products (collected in the animal barn; can be moved to the farm barn and sold).
			new CatalogueItem { Id = 101, Name = "Trứng gà", Tab = 4, SellPrice = 30, Description = "Trứng gà tươi" },
			new CatalogueItem { Id = 103, Name = "Sữa bò", Tab = 4, SellPrice = 80, Description = "Sữa bò tươi" },
		};

		public static CatalogueItem Get(int id) { return Items.FirstOrDefault(i => i.Id == id); }
	}

	// One farm plot. CropId 0 = empty, > 0 = growing/ripe crop, < 0 = withered stalks after harvest (dig them up).
	public sealed class Plot
	{
		public long CreatedAt;
		public int CropId;
		public long PlantedAtMs;
		public int BoostSeconds;
		public bool Fertilised;
		public long WaterUntilMs;
		public int Weeds;
		public int Bugs;
		public int StolenUnits;
		public int StolenTimes;
		public readonly HashSet<int> StolenBy = new HashSet<int>();
		public readonly Dictionary<int, int> WeedsBy = new Dictionary<int, int>();
		public readonly Dictionary<int, int> BugsBy = new Dictionary<int, int>();
		public long DrySeconds;
		public long LastUpdateMs;
		public long LastPestMs;
		public long Stamp;

		public CatalogueItem Crop { get { return Catalogue.Get(Math.Abs(CropId)); } }

		public int Duration { get { return CropId != 0 ? Crop.GrowSeconds : 0; } }

		public int GrowthSeconds(long now)
		{
			if (CropId <= 0) return CropId < 0 ? Duration : 0;
			long s = (now - PlantedAtMs) / 1000 + BoostSeconds;
			return (int)Math.Max(0, Math.Min(Duration, s));
		}

		public bool Ripe(long now) { return CropId > 0 && GrowthSeconds(now) >= Duration; }

		public int Stage(long now) { return CropId > 0 && Duration > 0 ? Math.Min(5, GrowthSeconds(now) * 5 / Duration) : 0; }

		public int WaterSeconds(long now) { return (int)Math.Max(0, (WaterUntilMs - now) / 1000); }

		// Yield still on the plot: the crop's yield, less 10% per weed and per bug, less 20% if it stood dry over half its growth, less what was stolen.
		public int Yield(long now)
		{
			if (CropId <= 0) return 0;
			int percent = 100 - 10 * (Weeds + Bugs) - (DrySeconds * 2 > Duration ? 20 : 0);
			return Math.Max(0, Crop.Yield * Math.Max(percent, 10) / 100 - StolenUnits);
		}

		// Bring the plot to 'now': count dry growing time, and let weeds and bugs come (one draw per hour of growth).
		public void Update(long now, Random rng)
		{
			if (CropId > 0)
			{
				long ripeAt = PlantedAtMs + (Duration - BoostSeconds) * 1000L;
				long end = Math.Min(now, ripeAt);
				long dryFrom = Math.Max(LastUpdateMs, WaterUntilMs);
				if (end > dryFrom) DrySeconds += (end - dryFrom) / 1000;
				while (LastPestMs + 3600000L <= end)
				{
					LastPestMs += 3600000L;
					if (Weeds < 3 && rng.Next(3) == 0) Weeds++;
					if (Bugs < 3 && rng.Next(4) == 0) Bugs++;
				}
			}
			LastUpdateMs = now;
		}

		public void Touch(long now) { Stamp = Math.Max(Stamp + 1, now); }

		public void Clear()
		{
			CropId = 0;
			BoostSeconds = 0;
			Fertilised = false;
			Weeds = Bugs = StolenUnits = StolenTimes = 0;
			StolenBy.Clear();
			WeedsBy.Clear();
			BugsBy.Clear();
			DrySeconds = 0;
		}
	}

	// One mailbox entry. Kind: 0 news, 1 friend request, 2 message, 3 gift, 4 notification (MessageScreen's categories).
	public sealed class Mail
	{
		public int Id;
		public int Kind;
		public int FromId;
		public string FromName;
		public string Text;
		public bool Read;
		public long Time;
	}

	// A place players stand in: a home or barn (id > 0, the owner's id) or a public room (id = area * 10000 - n).
	public sealed class Scene
	{
		public int Id;
		public int OwnerId;
		public bool Barn;
		public readonly List<int> Members = new List<int>();
	}

	public sealed class Player
	{
		public int Id;
		public string UserName;
		public string Password;
		public bool Activated;
		public bool Paid;
		public string CharacterName = "";
		public int Gender = 1;
		public int Level = 1;
		public int Xp;
		public long Money = 2000;
		public long Gold = 5;
		public string AvatarUrl = "";
		public readonly List<Plot> Plots = new List<Plot>();
		public readonly Dictionary<int, int> SeedBag = new Dictionary<int, int>();
		public readonly Dictionary<int, int> Barn = new Dictionary<int, int>();
		public readonly List<int> Neighbours = new List<int>();
		public readonly List<int> Friends = new List<int>();
		public readonly List<string> Feedback = new List<string>();
		public readonly List<Mail> Mailbox = new List<Mail>();
		public readonly List<Animal> Animals = new List<Animal>();
		public readonly List<OwnedItem> Items = new List<OwnedItem>();
		public readonly Dictionary<int, int> Products = new Dictionary<int, int>();
		public bool ChatOn = true;
		public int SceneMode;
		public long TotalHarvest;

		public bool HasCharacter { get { return CharacterName.Length > 0; } }
		public string DisplayName { get { return HasCharacter ? CharacterName : UserName; } }
		public int XpMax { get { return Level * 100; } }
		// The way to the next level in hundredths of a percent (the client shows 1234 as "Lv.5 : 12.34%").
		public int Progress { get { return Xp * 10000 / XpMax; } }

		public void AddXp(int xp)
		{
			Xp += xp;
			while (Xp >= XpMax) { Xp -= XpMax; Level++; }
		}

		public void Add(Dictionary<int, int> bag, int id, int n)
		{
			bag.TryGetValue(id, out int have);
			if (have + n <= 0) bag.Remove(id); else bag[id] = have + n;
		}

		public int Count(Dictionary<int, int> bag, int id) { bag.TryGetValue(id, out int have); return have; }
	}

	public sealed class World
	{
		public readonly object Lock = new object();
		public readonly Dictionary<string, Player> ByName = new Dictionary<string, Player>();
		public readonly Dictionary<int, Player> ById = new Dictionary<int, Player>();
		public readonly Random Rng = new Random(12345);
		public long ClockOffsetMs;
		public readonly Dictionary<string, Scene> Scenes = new Dictionary<string, Scene>();
		private int nextId = 1000;
		private int nextMail = 1;
		private long nextCreated;

		public const int InitialPlots = 6;
		public const int MaxPlots = 16;

		public World()
		{
			nextCreated = RealNow();
			Seed();
		}

		private static long RealNow() { return (DateTime.UtcNow.Ticks - 621355968000000000L) / 10000; }

		public long Now { get { return RealNow() + ClockOffsetMs; } }

		public long NewCreatedAt() { return ++nextCreated; }

		public Player Find(string userName)
		{
			ByName.TryGetValue((userName ?? "").Trim().ToLowerInvariant(), out Player p);
			return p;
		}

		public Player Find(int id) { ById.TryGetValue(id, out Player p); return p; }

		public Player Create(string userName, string password, int id = 0)
		{
			Player p = new Player { Id = id != 0 ? id : nextId++, UserName = userName.Trim().ToLowerInvariant(), Password = password };
			for (int i = 0; i < InitialPlots; i++) p.Plots.Add(NewPlot());
			p.SeedBag[1] = 4;
			AddMail(p, 0, 0, "GoFarm", "Chào mừng bạn đến với nông trại!");
			ByName[p.UserName] = p;
			ById[p.Id] = p;
			// New accounts: the seeded players are neighbours, all but the last are friends, the last one asks to be a friend.
			List<Player> seeded = id != 0 ? new List<Player>() : ById.Values.Where(x => x.Id < 1000).OrderBy(x => x.Id).ToList();
			foreach (Player s in seeded)
			{
				p.Neighbours.Add(s.Id);
				if (s != seeded.Last()) p.Friends.Add(s.Id);
				else AddMail(p, 1, s.Id, s.DisplayName, "muốn kết bạn với bạn.");
			}
			return p;
		}

		public Mail AddMail(Player to, int kind, int fromId, string fromName, string text)
		{
			Mail m = new Mail { Id = nextMail++, Kind = kind, FromId = fromId, FromName = fromName, Text = text, Time = Now };
			to.Mailbox.Insert(0, m);
			return m;
		}

		private int nextAnimal = 1;
		private int nextItem = 1;
		public readonly Dictionary<int, Stall[]> Stalls = new Dictionary<int, Stall[]>();
		public readonly Dictionary<int, Fight> Fights = new Dictionary<int, Fight>();

		public OwnedItem NewItem(Player owner, Goods g)
		{
			int id = nextItem++;
			OwnedItem it = new OwnedItem { Id = id, Key = "item" + id, Goods = g };
			owner.Items.Add(it);
			return it;
		}

		public Animal NewAnimal(Player owner, Species s, long bornMs)
		{
			Animal a = new Animal { Key = s.Name + " " + nextAnimal++, OwnerId = owner.Id, Species = s, Gender = Rng.Next(2), BornMs = bornMs, LastUpdateMs = Now, LastProduceMs = Now };
			owner.Animals.Add(a);
			return a;
		}

		public Plot NewPlot()
		{
			long now = Now;
			return new Plot { CreatedAt = NewCreatedAt(), LastUpdateMs = now, LastPestMs = now, Stamp = now };
		}

		public void Plant(Plot plot, int cropId, long now)
		{
			plot.Clear();
			plot.CropId = cropId;
			plot.PlantedAtMs = now;
			plot.LastUpdateMs = now;
			plot.LastPestMs = now;
		}

		public void UpdateFarm(Player p)
		{
			long now = Now;
			foreach (Plot plot in p.Plots) plot.Update(now, Rng);
		}

		// Price and required level of the next plot.
		public static int PlotPrice(int count) { return 1000 << Math.Max(0, count - InitialPlots); }
		public static int PlotLevel(int count) { return Math.Max(1, count - InitialPlots + 2); }

		// Players other than the one logged in: seeded accounts with farms of their own (ripe, growing, weedy), friends and neighbours of everyone.
		private void Seed()
		{
			long now = Now;
			string[][] seeds =
			{
				new[] { "11", "nongdan_an", "Nông dân An", "1" },
				new[] { "12", "nongdan_binh", "Nông dân Bình", "0" },
				new[] { "13", "bahoteo", "Bá hộ Tèo", "1" },
			};
			foreach (string[] s in seeds)
			{
				Player p = Create(s[1], "123456", int.Parse(s[0]));
				p.Activated = true;
				p.CharacterName = s[2];
				p.Gender = int.Parse(s[3]);
				p.Level = 5;
				p.Money = 50000;
				p.Gold = 20;
				p.Barn[2] = 10;
				Plant(p.Plots[0], 1, now - 3600000L);
				Plant(p.Plots[1], 2, now - 3600000L);
				Plant(p.Plots[2], 3, now - 1800000L);
				p.Plots[2].Weeds = 1;
				p.Plots[2].Bugs = 1;
				Plant(p.Plots[3], 12, now - 600000L);
				p.Plots[3].WaterUntilMs = now + 4 * 3600000L;
				foreach (Plot plot in p.Plots) plot.LastUpdateMs = plot.LastPestMs = now;
				NewAnimal(p, Species.Get(10001), now - 4 * 3600000L);
				NewItem(p, Goods.Get(202)).Worn = true;
				NewItem(p, Goods.Get(211)).Worn = true;
				NewItem(p, Goods.Get(221)).Price = 150;
				NewItem(p, Goods.Get(311));
				Home.Place(NewItem(p, Goods.Get(302))).ExpiresMs = now + 86400000L;
				NewAnimal(p, Species.Get(30001), now - 3600000L);
			}
			foreach (Player p in ById.Values)
			{
				p.Neighbours.Clear();
				p.Friends.Clear();
				foreach (Player o in ById.Values) if (o != p) { p.Neighbours.Add(o.Id); p.Friends.Add(o.Id); }
			}
		}
	}
}
