// Stand-in for the GoFarm game server: the game jobs beyond the farm (scenes, chat, mail, rankings, fishing, archery, bet, top-up, server-driven dialogs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GameServer
{
	public sealed partial class Session
	{
		public const int RoomCapacity = 10;
		public const string LatestVersion = "1.0";
		private static readonly int[] Areas = { -2, -3, -4, -5, -9 };

		private Scene scene;
		private int team;
		private string clientVersion = "";

		// Group 8 beyond the outfit list (8/5): player info.
		private void Items(int sub, JavaReader r)
		{
			if (sub == 10)
			{
				Player p = world.Find(r.Int());
				if (p == null) return;
				JavaWriter w = new JavaWriter().Int(p.Id).Utf(p.DisplayName).Byte(0)
					.Utf("Cấp: " + p.Level).Utf("Kinh nghiệm: " + p.Xp + "/" + p.XpMax).Utf("Tiền: " + p.Money)
					.Utf("Số ô đất: " + p.Plots.Count).Utf(Online(p.Id) ? "Đang trực tuyến" : "Không trực tuyến");
				Send108(8, 10, w);
			}
		}

		// Groups 5 (mail), 7 (rankings), 9 (scenes, chat, archery), 10 (fishing), 11 (bet).
		private void Social(int group, int sub, JavaReader r)
		{
			switch (group)
			{
			case 5: Mailbox(sub, r); break;
			case 7: Rankings(sub, r); break;
			case 9: Scenes(sub, r); break;
			case 10: if (sub == 7) Fish(); break;
			case 11: if (sub == 1) Bet(r.Int()); break;
			}
		}

		// Top-level commands after login: 44/71/57/79 top-up (refused unless the account was marked paid), 122 dialogs.
		private void Other(Message m, JavaReader r)
		{
			switch (m.Command)
			{
			case 44: TopUpList(); break;
			case 71:
			{
				int kind = r.Byte(), slot = r.Byte();
				string code = r.Utf();
				TopUp(m, kind == 2 ? 5 : 6, kind == 2 ? 10000 : 5000, code.Length > 0);
				break;
			}
			case 79:
			{
				int mode = r.Int(), amount = r.Int();
				Conversion(m, mode, amount);
				break;
			}
			case 122: Dialogs(r); break;
			}
		}

		// Sends a new mail to its owner at once when he is online (5/1 with one entry of its kind).
		private void Deliver(Player to, Mail mail)
		{
			foreach (Session s in server.Sessions().Where(s => s.Player == to))
				s.Send108(5, 1, new JavaWriter().Byte(mail.Kind).Int(1).Int(mail.Id).Int(mail.FromId).Utf(mail.FromName).Utf(mail.Text).Bool(mail.Read).Long(mail.Time));
		}

		private void Mailbox(int sub, JavaReader r)
		{
			Player me = Player;
			switch (sub)
			{
			case 1:
			{
				int kind = r.Byte(), offset = r.Int(), count = r.Int();
				List<Mail> page = me.Mailbox.Where(x => x.Kind == kind).Skip(offset).Take(count).ToList();
				JavaWriter w = new JavaWriter().Byte(kind).Int(page.Count);
				foreach (Mail x in page) w.Int(x.Id).Int(x.FromId).Utf(x.FromName).Utf(x.Text).Bool(x.Read).Long(x.Time);
				Send108(5, 1, w);
				break;
			}
			case 2:
			{
				// Reply: the client sends the mail's sender (its Rank field, the second i32 of the 5/1 entry).
				int fromId = r.Int();
				string text = r.Utf();
				Player to = world.Find(fromId);
				if (to != null && to != me) Deliver(to, world.AddMail(to, 2, me.Id, me.DisplayName, text));
				Send108(5, 2, new JavaWriter().Bool(to != null && to != me));
				break;
			}
			case 5:
			{
				string name = r.Utf(), text = r.Utf();
				Player to = world.Find(name) ?? world.ById.Values.FirstOrDefault(x => string.Equals(x.CharacterName, name.Trim(), StringComparison.OrdinalIgnoreCase));
				if (to != null && to != me) Deliver(to, world.AddMail(to, 2, me.Id, me.DisplayName, text));
				Send108(5, 5, new JavaWriter().Bool(to != null && to != me));
				break;
			}
			case 4:
			{
				int n = r.Int();
				for (int i = 0; i < n; i++) { int id = r.Int(); Mail x = me.Mailbox.FirstOrDefault(y => y.Id == id); if (x != null) x.Read = true; }
				break;
			}
			case 7:
			{
				int n = r.Int();
				for (int i = 0; i < n; i++) { int id = r.Int(); me.Mailbox.RemoveAll(y => y.Id == id); }
				break;
			}
			}
		}

		// 6/4 accept, 6/5 decline a friend request (i32 sender id) → 6/3 `i32 id, bool ok, utf text`.
		private void FriendRequest(bool accept, int fromId)
		{
			Player me = Player;
			Player from = world.Find(fromId);
			Mail request = me.Mailbox.FirstOrDefault(x => x.Kind == 1 && x.FromId == fromId);
			bool ok = from != null && request != null;
			string text = !ok ? "Không có lời mời kết bạn này." : accept ? "Bạn và " + from.DisplayName + " đã là bạn bè." : "Đã từ chối lời mời của " + from.DisplayName + ".";
			if (ok)
			{
				me.Mailbox.Remove(request);
				if (accept)
				{
					if (!me.Friends.Contains(from.Id)) me.Friends.Add(from.Id);
					if (!from.Friends.Contains(me.Id)) from.Friends.Add(me.Id);
				}
			}
			Send108(6, 3, new JavaWriter().Int(fromId).Bool(ok).Utf(text));
		}

		// 7/1 the boards; 7/2 `i32 boardId` one board (top 10).
		private void Rankings(int sub, JavaReader r)
		{
			if (sub == 1)
			{
				Send108(7, 1, new JavaWriter().Int(3).Int(1).Utf("Cấp độ").Utf("Nông dân cấp cao nhất")
					.Int(2).Utf("Giàu có").Utf("Nông dân nhiều tiền nhất")
					.Int(3).Utf("Thu hoạch").Utf("Nông dân thu hoạch nhiều nhất"));
				return;
			}
			if (sub != 2) return;
			int board = r.Int();
			IEnumerable<Player> all = world.ById.Values.Where(p => p.Activated);
			List<Player> top;
			Func<Player, string> value;
			string title;
			switch (board)
			{
			case 2: top = all.OrderByDescending(p => p.Money).ToList(); value = p => p.Money + " tiền"; title = "Giàu có"; break;
			case 3: top = all.OrderByDescending(p => p.TotalHarvest).ToList(); value = p => p.TotalHarvest + " nông sản"; title = "Thu hoạch"; break;
			default: top = all.OrderByDescending(p => p.Level).ThenByDescending(p => p.Xp).ToList(); value = p => "Cấp " + p.Level; title = "Cấp độ"; break;
			}
			top = top.Take(10).ToList();
			JavaWriter w = new JavaWriter().Utf(title).Int(top.Count);
			for (int i = 0; i < top.Count; i++) w.Int(top[i].Id).Utf((i + 1) + ". " + top[i].DisplayName).Utf(top[i].AvatarUrl).Utf(value(top[i]));
			Send108(7, 2, w);
		}

		private IEnumerable<Session> SceneMembers(Scene s)
		{
			return server.Sessions().Where(x => x.scene == s && x.Player != null);
		}

		private static JavaWriter Actor(JavaWriter w, Player p) { return w.Int(p.Id).Utf(p.DisplayName).Byte(p.Gender).Int(p.Level); }

		private void LeaveScene()
		{
			if (scene == null) return;
			Scene old = scene;
			scene = null;
			old.Members.Remove(Player.Id);
			foreach (Session s in SceneMembers(old)) s.Send108(9, 4, new JavaWriter().Int(old.Id).Int(Player.Id));
			if (old.Id / 10000 == -9) RoomState(old);
			if (world.Fights.TryGetValue(old.Id, out Fight fight))
			{
				// Leaving the arena mid-fight loses it: the one left wins the stake.
				Session winner = fight.Fighting ? SceneMembers(old).FirstOrDefault() : null;
				fight.Ready.Remove(Player.Id);
				if (winner != null)
				{
					fight.Fighting = false;
					fight.Ready.Clear();
					long stake = Math.Min(fight.Stake, Player.Money);
					Player.Money -= stake;
					winner.Player.Money += stake;
					ToRoom(old, 5, new JavaWriter().Int(winner.Player.Id).Utf(winner.Player.DisplayName + " thắng " + stake + " tiền!"));
					winner.SendStats(winner.Player);
					SendStats(Player);
				}
			}
		}

		// Scene for a 9/1 id: > 0 the home (or, after 9/29 mode 1, the barn) of that player; an area (-2 … -9) = its first room with room;
		// a room id (area * 10000 - n) = that room.
		private Scene FindScene(int id)
		{
			if (id > 0)
			{
				Player owner = world.Find(id);
				if (owner == null) return null;
				bool barn = Player.SceneMode == 1;
				string key = (barn ? "barn:" : "home:") + id;
				if (!world.Scenes.TryGetValue(key, out Scene s)) world.Scenes[key] = s = new Scene { Id = id, OwnerId = id, Barn = barn };
				return s;
			}
			int roomId = id;
			if (id > -10)
			{
				if (!Areas.Contains(id)) return null;
				int n = 1;
				while (world.Scenes.TryGetValue("room:" + (id * 10000 - n), out Scene full) && full.Members.Count >= RoomCapacity) n++;
				roomId = id * 10000 - n;
			}
			if (!Areas.Contains(roomId / 10000)) return null;
			if (!world.Scenes.TryGetValue("room:" + roomId, out Scene room)) world.Scenes["room:" + roomId] = room = new Scene { Id = roomId };
			return room;
		}

		private void Scenes(int sub, JavaReader r)
		{
			Player me = Player;
			switch (sub)
			{
			case 29:
				me.SceneMode = r.Int();
				break;
			case 1:
			{
				Scene s = FindScene(r.Int());
				if (s == null) return;
				if (s.Members.Count >= RoomCapacity && s.Id < 0)
				{
					Send(new Message(45, new JavaWriter().Byte(0).Byte(0).Utf("Phòng đã đầy.").ToArray()));
					return;
				}
				LeaveScene();
				foreach (Session o in SceneMembers(s)) o.Send108(9, 1, Actor(new JavaWriter(), me));
				scene = s;
				s.Members.Add(me.Id);
				JavaWriter w = new JavaWriter().Int(s.Id).Int(s.OwnerId);
				foreach (int id in s.Members) Actor(w, world.Find(id));
				Send108(9, 2, w);
				if (s.Id / 10000 == -9) RoomState(s);
				break;
			}
			case 3:
				LeaveScene();
				break;
			case 5:
			{
				if (scene == null) return;
				int sceneId = r.Int();
				r.Int();
				int dir = r.Byte(), n = r.Int();
				JavaWriter w = new JavaWriter().Int(sceneId).Int(me.Id).Byte(dir).Int(n);
				for (int i = 0; i < n; i++) w.Short(r.Short()).Short(r.Short());
				foreach (Session o in SceneMembers(scene).Where(o => o != this)) o.Send108(9, 5, w);
				break;
			}
			case 6:
			{
				r.Int();
				string text = r.Utf();
				if (scene == null) return;
				foreach (Session o in SceneMembers(scene)) o.Send108(9, 6, new JavaWriter().Int(scene.Id).Int(me.Id).Utf(me.DisplayName).Utf(text));
				break;
			}
			case 14:
			case 15:
			{
				int target = r.Int();
				if (scene == null || !scene.Members.Contains(target)) return;
				foreach (Session o in SceneMembers(scene)) o.Send108(9, sub, new JavaWriter().Byte(0).Int(me.Id).Int(target));
				break;
			}
			case 16:
			{
				// Emote (request defined here: 108/9/16 `i8 emote`) → 9/16 `i32 actorId, i8 emote` to the scene.
				int emote = r.Byte();
				if (scene == null) return;
				foreach (Session o in SceneMembers(scene)) o.Send108(9, 16, new JavaWriter().Int(me.Id).Byte(emote));
				break;
			}
			case 7:
			{
				int target = r.Int();
				if (scene == null || scene.OwnerId != me.Id || target == me.Id) return;
				Session kicked = SceneMembers(scene).FirstOrDefault(o => o.Player.Id == target);
				if (kicked == null) return;
				kicked.Send108(9, 4, new JavaWriter().Int(scene.Id).Int(target));
				kicked.LeaveScene();
				break;
			}
			case 8:
				// 108/9/8 `i8 hidden` (MenuHandler 42 sends 1 and marks the player hidden, 41 sends 0): a hidden player gets no public chat.
				me.ChatOn = r.Byte() == 0;
				break;
			case 17:
			{
				int area = r.Int();
				if (!Areas.Contains(area)) return;
				JavaWriter w = new JavaWriter().Int(area).Int(5).Int(RoomCapacity);
				for (int n = 1; n <= 5; n++)
				{
					world.Scenes.TryGetValue("room:" + (area * 10000 - n), out Scene s);
					w.Int(area * 10000 - n).Utf("Phòng " + n).Int(s != null ? s.Members.Count : 0);
				}
				Send108(9, 17, w);
				break;
			}
			case 30:
				Chat(r.Utf(), r.Utf());
				break;
			case 12:
			{
				int id = r.Int(), flag = r.Byte();
				if (!BarnAction(id, flag) && !DecoBoardAction(id, flag) && !NpcAction(id, flag)) HomeAction(id, flag);
				break;
			}
			case 23: case 24: case 25: case 26: case 27: case 31:
				Market(sub, r);
				break;
			case 19:
			{
				// Team up with a player in the same scene: both get 9/19 `i32 partnerId`; 9/20 leaves the team (9/20 `i32 id` to both).
				int partner = r.Int();
				Session other = scene == null ? null : SceneMembers(scene).FirstOrDefault(o => o.Player.Id == partner);
				if (other == null || other == this) return;
				team = other.Player.Id;
				other.team = me.Id;
				Send108(9, 19, new JavaWriter().Int(other.Player.Id));
				other.Send108(9, 19, new JavaWriter().Int(me.Id));
				break;
			}
			case 20:
			{
				Session other = server.Sessions().FirstOrDefault(o => o.Player != null && o.Player.Id == team);
				team = 0;
				Send108(9, 20, new JavaWriter().Int(me.Id));
				if (other != null) { other.team = 0; other.Send108(9, 20, new JavaWriter().Int(me.Id)); }
				break;
			}
			case 33:
				Archery(r.Int(), r.Int(), r.Int());
				break;
			}
		}

		// 9/30 `utf sender, utf text`: public chat to everyone online with chat on; `me>name` goes to that player (and back to the sender).
		private void Chat(string sender, string text)
		{
			Player me = Player;
			JavaWriter w = new JavaWriter().Int(1).Utf(sender).Utf(text);
			int arrow = sender.IndexOf('>');
			if (arrow >= 0)
			{
				string to = sender.Substring(arrow + 1);
				Player target = world.Find(to) ?? world.ById.Values.FirstOrDefault(x => string.Equals(x.DisplayName, to, StringComparison.OrdinalIgnoreCase));
				foreach (Session o in server.Sessions().Where(o => o.Player != null && (o.Player == me || o.Player == target))) o.Send108(9, 30, w);
				return;
			}
			foreach (Session o in server.Sessions().Where(o => o.Player != null && (o.Player.ChatOn || o.Player == me))) o.Send108(9, 30, w);
		}

		// 9/33 `i32 target, i32 x, i32 y`: the shot's result (seeded random) → 9/33 `i32 shooter, i32 target, utf text, i32 style` to the scene.
		private void Archery(int target, int x, int y)
		{
			Player me = Player;
			int roll = world.Rng.Next(10);
			int style = roll < 4 ? 0 : roll < 9 ? 1 : 2;
			string text = style == 0 ? "Trượt rồi!" : style == 1 ? "Trúng đích! +2 kinh nghiệm" : "Trúng hồng tâm! +5 kinh nghiệm";
			if (style > 0) { me.AddXp(style == 1 ? 2 : 5); SendStats(me, style == 1 ? 2 : 5); }
			IEnumerable<Session> to = scene != null ? SceneMembers(scene) : new[] { this };
			foreach (Session o in to) o.Send108(9, 33, new JavaWriter().Int(me.Id).Int(target).Utf(text).Int(style));
			if (style == 0) return;
			// A hit shows its popup for a moment; 9/34 `i32 shooter` then closes it.
			Scene at = scene;
			Task.Delay(3000).ContinueWith(_ =>
			{
				lock (world.Lock)
				{
					foreach (Session o in at != null ? SceneMembers(at) : new[] { this }) o.Send108(9, 34, new JavaWriter().Int(me.Id));
				}
			});
		}

		// 10/7 cast (only at the riverside, scene -4xxxx): 10/7 `i32 actor, i8 ok` to the scene, then after 3 s 10/8 with the catch (seeded random).
		private void Fish()
		{
			Player me = Player;
			if (scene == null || scene.Id / 10000 != -4)
			{
				Send108(10, 7, new JavaWriter().Int(me.Id).Byte(0).Utf("Hãy ra bờ sông để câu cá."));
				return;
			}
			Scene at = scene;
			foreach (Session o in SceneMembers(at)) o.Send108(10, 7, new JavaWriter().Int(me.Id).Byte(1));
			int roll = world.Rng.Next(10);
			Task.Delay(3000).ContinueWith(_ =>
			{
				lock (world.Lock)
				{
					JavaWriter w = new JavaWriter().Int(me.Id);
					if (roll < 3) w.Byte(0).Utf("Cá đã sổng mất!");
					else
					{
						CatalogueItem fish = Catalogue.Get(roll < 7 ? 31 : roll < 9 ? 32 : 33);
						me.Add(me.Barn, fish.Id, 1);
						me.AddXp(fish.Xp);
						w.Byte(1).Int(fish.Id).Utf(fish.Name).Utf("").Int(1).Utf(fish.Description);
					}
					foreach (Session o in SceneMembers(at)) o.Send108(10, 8, w);
					if (roll >= 3) SendStats(me);
				}
			});
		}

		// 11/1 `i32 stake`: 11/2 (reels spin), then 11/3 `i32 outcome, i32 reward, 3 × player's reels, 3 × house's reels` (symbols 1-6,
		// seeded random; the higher sum wins the stake). A stake above the money held is refused.
		private void Bet(int stake)
		{
			Player me = Player;
			if (stake <= 0 || stake > me.Money)
			{
				Send(new Message(45, new JavaWriter().Byte(0).Byte(1).Utf("Bạn không đủ tiền để đặt cược " + stake + ".").ToArray()));
				return;
			}
			Send108(11, 2, new JavaWriter());
			int[] mine = { world.Rng.Next(6) + 1, world.Rng.Next(6) + 1, world.Rng.Next(6) + 1 };
			int[] house = { world.Rng.Next(6) + 1, world.Rng.Next(6) + 1, world.Rng.Next(6) + 1 };
			int diff = mine.Sum() - house.Sum();
			int outcome = Math.Sign(diff) == 0 ? 0 : diff > 0 ? 1 : -1;
			int reward = outcome * stake;
			me.Money += reward;
			JavaWriter w = new JavaWriter().Int(outcome).Int(reward).Int(3);
			foreach (int v in mine) w.Int(v);
			w.Int(3);
			foreach (int v in house) w.Int(v);
			Send108(11, 3, w);
			// The client adds a win to the money it shows when the reels stop (BetScreen); a loss comes as stats.
			if (outcome < 0) SendStats(me);
		}

		// cmd 44 → cmd 44 `i32 n`, n × (`i8 kind, i8 slot, utf title, utf provider, utf region, utf summary`) = BuddyEntry fields
		// (kind 0 premium SMS: provider = SMS prefix, region = number; 1 one-code; 2 card: provider/region = the two field labels; 4 phone call).
		private void TopUpList()
		{
			JavaWriter w = new JavaWriter().Int(4)
				.Byte(0).Byte(0).Utf("Nạp qua tin nhắn").Utf("GF NAP ").Utf(SmsNumber).Utf("Gửi tin nhắn nạp 2000 tiền vào tài khoản?")
				.Byte(1).Byte(1).Utf("Nạp bằng mã").Utf("Nhập mã nạp").Utf("").Utf("")
				.Byte(2).Byte(2).Utf("Thẻ cào").Utf("Số serial").Utf("Mã thẻ").Utf("")
				.Byte(4).Byte(3).Utf("Gọi tổng đài").Utf("Gọi tổng đài để nạp tiền?").Utf(HotlineNumber).Utf("");
			Send(new Message(44, w.ToArray()));
		}

		// Top-up result: cmd 121 `i8 sub, bool ok, utf text` (sub 5 card, 6 one-code, 7 premium SMS, 8 conversion). Unpaid accounts are refused.
		private void TopUp(Message m, int sub, int amount, bool valid)
		{
			Player me = Player;
			string text;
			bool ok = me.Paid && valid;
			if (!me.Paid) text = "Giao dịch không thành công: tài khoản chưa được thanh toán.";
			else if (!valid) text = "Mã nạp không hợp lệ.";
			else { me.Money += amount; text = "Nạp thành công " + amount + " tiền."; }
			Send(new Message(121, new JavaWriter().Byte(sub).Bool(ok).Utf(text).ToArray(), m.Encrypted));
			if (ok) SendStats(me);
		}

		// The premium top-up SMS was sent (cmd 57 after login).
		internal void TopUpSms(Message m) { TopUp(m, 7, 2000, true); }

		// cmd 79 `i32 mode, i32 amount`: gold into money (1 gold = 1000), a paid service like the other top-ups.
		private void Conversion(Message m, int mode, int amount)
		{
			Player me = Player;
			string text;
			bool ok = false;
			if (!me.Paid) text = "Giao dịch không thành công: tài khoản chưa được thanh toán.";
			else if (amount <= 0 || amount > me.Gold) text = "Bạn không đủ xu để đổi.";
			else { me.Gold -= amount; me.Money += amount * 1000L; ok = true; text = "Đã đổi " + amount + " xu thành " + amount * 1000L + " tiền."; }
			Send(new Message(121, new JavaWriter().Byte(8).Bool(ok).Utf(text).ToArray()));
			if (ok) SendStats(me);
		}

		// cmd 122: i8 group, i8 sub. Answers to server-driven dialogs, the guide (2/7, paged text 2/3) and the version check (2/8).
		private void Dialogs(JavaReader r)
		{
			int group = r.Byte(), sub = r.Byte();
			if (group == 1 && sub == 2)
			{
				int page = r.Int();
				bool accepted = r.Bool();
				Notice(accepted ? "Bạn đã đồng ý (trang " + page + ")." : "Bạn đã từ chối (trang " + page + ").");
			}
			else if (group == 1 && sub == 9)
			{
				int q = r.Int();
				string answer = r.Utf().Trim();
				Notice(answer == "4" ? "Chính xác! +5 kinh nghiệm" : "Chưa đúng, đáp án là 4.");
				if (answer == "4") { Player.AddXp(5); SendStats(Player, 5); }
			}
			else if (group == 2 && sub == 4)
			{
				r.Int();
				int n = r.Int();
				List<string> values = new List<string>();
				for (int i = 0; i < n; i++) values.Add(r.Utf());
				Player.Feedback.Add(string.Join("|", values));
				Notice("Đã nhận thông tin: " + string.Join(", ", values));
			}
			else if (group == 2 && sub == 6)
			{
				r.Int();
				int choice = r.Int();
				Notice("Cảm ơn bạn đã bình chọn (lựa chọn " + choice + ").");
			}
			else if (group == 2 && sub == 7) Guide(1);
			else if (group == 2 && sub == 3) Guide(r.Int());
			else if (group == 2 && sub == 8)
			{
				if (string.CompareOrdinal(clientVersion, LatestVersion) < 0)
					Send(new Message(45, new JavaWriter().Byte(2).Byte(1).Utf("Đã có phiên bản mới " + LatestVersion + ". Tải về?").Utf("http://127.0.0.1:" + server.HttpPort + "/gofarm.jad").ToArray()));
				else Notice("Bạn đang dùng phiên bản mới nhất.");
			}
		}

		private static readonly string[][] GuidePages =
		{
			new[] { "Trồng cây", "Mua hạt giống ở cửa hàng, chọn túi hạt rồi chọn ô đất trống để gieo." },
			new[] { "Chăm sóc", "Tưới nước khi đất khô, nhổ cỏ và bắt sâu để được nhiều nông sản hơn." },
			new[] { "Thu hoạch", "Cây chín thì thu hoạch vào nhà kho, rồi bán để có tiền." },
		};

		// 122/2/3 paged text: `i32 page, i8 modal, i32 targetPage (next, or previous on the last page), utf title, utf imageName, i32 n, n × utf line`.
		private void Guide(int page)
		{
			page = Math.Max(1, Math.Min(GuidePages.Length, page));
			int target = page < GuidePages.Length ? page + 1 : page - 1;
			Send(new Message(122, new JavaWriter().Byte(2).Byte(3).Int(page).Byte(0).Int(target).Utf("Hướng dẫn " + page + "/" + GuidePages.Length + ": " + GuidePages[page - 1][0])
				.Utf("").Int(1).Utf(GuidePages[page - 1][1]).ToArray()));
		}

		private void Notice(string text) { Send(new Message(45, new JavaWriter().Byte(0).Byte(0).Utf(text).ToArray())); }

		// Server-driven dialogs a test (or operator) asks the stand-in to show to a logged-in player (Server.Show).
		internal void Show(string what)
		{
			switch (what)
			{
			case "notice": Notice("Thông báo: nông trại bảo trì lúc 23h."); break;
			case "ticker": Send(new Message(45, new JavaWriter().Byte(1).Utf("Chúc mừng " + Player.DisplayName + " đã đến với GoFarm!").ToArray())); break;
			case "scroll": Send(new Message(45, new JavaWriter().Byte(5).Utf("Sự kiện thu hoạch đang diễn ra.").ToArray())); break;
			case "page": Guide(1); break;
			case "accept": Send(new Message(122, new JavaWriter().Byte(1).Byte(1).Int(7).Byte(1).Utf("Bạn có đồng ý tham gia sự kiện thu hoạch?").ToArray())); break;
			case "question": Send(new Message(122, new JavaWriter().Byte(1).Byte(9).Int(3).Byte(1).Byte(1).Utf("Câu đố").Utf("2 + 2 = ?").Int(3).Utf("3").Utf("4").Utf("5").ToArray())); break;
			case "form": Send(new Message(122, new JavaWriter().Byte(2).Byte(4).Int(4).Byte(1).Utf("Thông tin liên hệ").Byte(2).Utf("Họ tên").Byte(0).Utf("Số điện thoại").Byte(1).ToArray())); break;
			case "vote":
				Send(new Message(122, new JavaWriter().Byte(1).Byte(15).Int(5).Byte(0).Byte(1).Utf("Bình chọn cây trồng yêu thích").Int(2)
					.Int(1).Utf("Cà rốt").Utf("Dễ trồng").Utf("").Utf("").Byte(1).Utf("")
					.Int(2).Utf("Dâu tây").Utf("Giá cao").Utf("").Utf("").Byte(1).Utf("").ToArray()));
				break;
			case "events":
			{
				long now = world.Now;
				Send(new Message(45, new JavaWriter().Byte(10).Int(1).Int(1).Utf("").Int(0).Long(now + 300000L).Long(7200000L).Utf("Lễ hội thu hoạch")
					.Utf("").Utf("").Int(0).Int(0).ToArray()));
				break;
			}
			}
		}
	}
}
