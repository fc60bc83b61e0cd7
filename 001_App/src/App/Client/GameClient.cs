/*
 * Routes incoming server messages to screens, scene state and menus, builds outgoing requests, and
 * keeps small values in the platform record store. As an instance, it also cycles an array of
 * GameMessageHub frames on a timer. DispatchPacket reads a group byte and, for most groups, a sub
 * byte from the message's input stream. It handles some groups inline and passes groups 8, 9, 10,
 * 11, 15, 18/120 and 19 to private handlers, which keep reading from the same stream in a fixed
 * field order. Each Send method creates a MessageWriter, writes a group byte, a sub byte and its
 * arguments, then hands the writer to the shared static Outbox and calls d on it. Several incoming
 * handlers answer by calling these Send methods, so Outbox must be set before any packet is
 * dispatched.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;
using java.util;
using App.Barn;
using App.Battle;
using App.Bet.Screens;
using App.Buddy.Screens;
using App.Callbacks;
using App.Contacts.Items;
using App.Dialogs;
using App.Dispatch;
using App.Effects;
using App.Game.Farm.Messages;
using App.Game.Sprites;
using App.Game.Views;
using App.Me.Messaging;
using App.Me.Screens;
using App.Screens;
using App.Widgets.Animation;
using global::Game.Services;
using vn.me.Callbacks;
using vn.me.Ui;

namespace App.Client
{
	/// <summary>
	/// The static members share state through GameState, FarmScene, MapScreen, BattleController,
	/// ShopScreen.itemLists and the current screen, so the order in which packets arrive decides
	/// what each handler sees and changes.
	/// </summary>
	[SourceFile(null)]
	public sealed class GameClient : global::java.lang.Object
	{
		/// <summary>
		/// Frames are cycled by AdvanceFrame and drawn by ForwardToFrame. The array must hold at
		/// least one entry before ForwardToFrame runs with Active set, because currentFrame always
		/// indexes into it.
		/// </summary>
		public GameMessageHub[] Frames;

		public int Slot;

		public byte Kind;

		/// <summary>
		/// Index of the frame ForwardToFrame draws. The wrap in AdvanceFrame keeps it within 0 to
		/// Frames.Length - 1.
		/// </summary>
		private int currentFrame;

		/// <summary>
		/// AdvanceFrame changes frames only when both Enabled and Active are true. ForwardToFrame
		/// checks only Active, so a disabled instance still draws its frozen frame.
		/// </summary>
		public bool Enabled;

		/// <summary>
		/// Wall-clock milliseconds of the last frame change, compared with the current time on each
		/// AdvanceFrame call.
		/// </summary>
		private long lastFrameTime;

		/// <summary>
		/// Minimum gap between frame changes in milliseconds. Both constructors set 300, so frames
		/// change at most a little over three times per second.
		/// </summary>
		public long FrameIntervalMs;

		public bool Active;

		/// <summary>
		/// Shared sink for every outgoing request: each Send method passes its finished
		/// MessageWriter to Outbox.a. Assign it before any request is sent, including the automatic
		/// replies made while dispatching packets.
		/// </summary>
		public static App.Me.Messaging.NetworkClient Outbox;

		// Returns the built-in text for a message id.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string LookupText(int i)
		{
			// Ids with no case fall to the default and come back as their decimal digits, so
			// LookupText(999) returns "999" rather than null. Callers can therefore always display
			// something for any id.
			switch (i)
			{
			case 30: return "Game cần mở trình duyệt web. Hãy thoát game nếu như không thấy hiển thị trang web.";
			case 40: return "Gọi tổng đài";
			case 41: return "Thôi";
			case 46: return "Không thể gởi tin nhắn đăng ký. Xin kiểm tra tiền và thử khởi động lại game.";
			case 63: return "Xóa dữ liệu";
			case 64: return "Đóng";
			case 73: return "Bạn muốn xoá dữ liệu?";
			case 82: return "Kết nối thất bại. Xin kiểm tra lại GPRS, 3G, Wifi hoặc cập nhật lại máy chủ.";
			case 83: return "Đang kết nối...";
			case 87: return "Tiếp tục";
			case 103: return "Hủy";
			case 116: return "Tải";
			case 132: return "Vui lòng nhập Nick ID muốn đăng ký vào ô trên.";
			case 133: return "Bạn phải nhập password đăng ký.";
			case 138: return "Sự kiện";
			case 139: return "Thoát game";
			case 140: return "Kb, bạn có muốn thoát khỏi ứng dụng không?";
			case 154: return "Quên mật khẩu";
			case 167: return "đã được người khác sử dụng. Xin chọn tên khác.";
			case 174: return "Bạn phải dùng số điện thoại đăng ký nick để lấy mật khẩu.";
			case 178: return "Tên muốn lấy mật khẩu không được rỗng!";
			case 205: return "Hỗ trợ";
			case 214: return "Bạn của tôi";
			case 220: return "Thông tin";
			case 222: return "Giới thiệu";
			case 223: return "Không thể lấy thông tin\nVui lòng xem thông tin tại đia chỉ\nhttp://portal.example.";
			case 249: return "Quy định";
			case 265: return "Đang đăng nhập...";
			case 266: return "Đăng nhập";
			case 275: return "Menu";
			case 291: return "Bạn cần có ít nhất 1000 đồng trong tài khoản chính để lấy mật khẩu.";
			case 298: return "Tên";
			case 299: return "Chuyển cho";
			case 300: return "Không";
			case 322: return "Password bạn vừa gõ không khớp với password phía trên.";
			case 330: return "Nếu chưa có tên,";
			case 331: return "Nếu chưa có tên, xin đăng ký";
			case 337: return "OK";
			case 348: return "M.Kh:";
			case 350: return "Thành công, xin vui lòng chờ hệ thống gởi tin nhắn mật khẩu mới cho bạn";
			case 352: return "Xin chờ...";
			case 353: return "Bản quyền 2012 Northwind Studio.";
			case 354: return "Giấy phép cung cấp MXH số 35/GXN-TTĐT. Cấp ngày 06/05/2011.";
			case 356: return "Số điện thoại này có phải là số dùng để đăng ký nick không?";
			case 362: return "xin đăng ký.";
			case 363: return "Xin chờ";
			case 371: return "Tên chương trình";
			case 375: return "Mật khẩu";
			case 376: return "Số lượng";
			case 385: return "Đăng ký";
			case 386: return "Đang đăng ký...";
			case 387: return "Đã gửi thông tin đăng ký thành công. Xin thoát game và chờ giây lát.";
			case 390: return "Xóa bộ nhớ tạm thành công.";
			case 393: return "Tên không được trống.";
			case 394: return "Mật khẩu không được rỗng.";
			case 397: return "Nhập lại";
			case 428: return "Chọn máy chủ";
			case 435: return "Đang gửi tin nhắn...";
			case 482: return "Gõ lại";
			case 488: return "Nhớ thông tin";
			case 503: return "Tặng bạn bè";
			case 519: return "Nhập tên cần lấy lại mật khẩu";
			case 548: return "Cập nhật";
			case 552: return "Kết nối thất bại. Bạn có muốn cập nhật thông tin máy chủ không?";
			case 553: return "Không thể cập nhật danh sách máy chủ. Mời bạn thử lại sau";
			case 557: return "Phiên bản";
			case 580: return "Có";
			case 604: return "Bạn đã dùng ";
			case 605: return "Trợ giúp";
			default: return global::java.lang.String.valueOf(i);
			}
		}

		// saves data to record
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SaveRecord(string str, byte[] barr)
		{
			// Opening with true creates the store when it is missing. ReadRecord only ever reads
			// record 1, so the payload lives there: a store that already has records has record 1
			// overwritten, and an empty store gets the bytes added.
			global::game.platform.IRecordStore rs;
			if ((rs = global::game.platform.DriverManager.recordManager.openRecordStore(str, true)).getNumRecords() > 0)
			{
				// barr must be non-null, and its whole length is written.
				rs.setRecord(1, barr, 0, barr.Length);
			}
			else
			{
				rs.addRecord(barr, 0, barr.Length);
			}
			// Nothing in this method catches exceptions, so a failed open or write propagates to
			// the caller. SaveStringRecord and SaveImageRecord catch and drop such failures.
			rs.closeRecordStore();
		}

		// loads data from record source
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string LoadString(string str)
		{
			byte[] barr;
			// A null result means the store is missing or unreadable, because ReadRecord turns
			// those failures into null.
			if ((barr = ReadRecord(str)) == null)
			{
				return null;
			}
			// Decodes with the platform default charset, whereas LoadStringRecord tries UTF-8
			// first. Text saved by SaveStringRecord can therefore read differently here when the
			// default charset is not UTF-8.
			return global::java.lang.String.newhelper(barr);
		}

		/// <summary>
		/// Removes every record store except the ones named "nick" and "pass", including the image_
		/// stores that SaveImageRecord writes. A null listing means there is nothing to delete, and
		/// the method returns at once.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DeleteOtherRecords()
		{
			string[] array;
			if ((array = global::game.platform.DriverManager.recordManager.listRecordStores()) == null)
			{
				return;
			}
			for (int num = 0; num < array.Length; num++)
			{
				// The comparison is exact and case-sensitive, so a store named "Nick" or "pass2"
				// would be deleted.
				if (!global::java.lang.String.instancehelper_equals(array[num], (object)"nick") && !global::java.lang.String.instancehelper_equals(array[num], (object)"pass"))
				{
					// Each deletion is guarded on its own, so a store that cannot be deleted does
					// not stop the loop from trying the remaining names.
					try
					{
						global::game.platform.DriverManager.recordManager.deleteRecordStore(array[num]);
					}
					catch (Exception ex)
					{
						// Only exceptions that IKVM maps to java.lang.Exception are swallowed
						// here. Anything outside that hierarchy is rethrown unchanged. Every catch
						// block in this class uses this same pattern.
						if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
						{
							throw;
						}
					}
				}
			}
		}

		// default construct
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GameClient()
		{
			// Frames stays null after this constructor, so it must be assigned before
			// ForwardToFrame is called on an active instance.
			Enabled = true;
			FrameIntervalMs = 300L;
			Active = true;
		}

		// construct with paramater data
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GameClient(byte b, GameMessageHub[] arr, int i)
		{
			// The byte is cast to sbyte and back, which leaves its bits unchanged, so Kind always
			// equals b.
			sbyte b2 = (sbyte)b;
			Enabled = true;
			FrameIntervalMs = 300L;
			Active = true;
			Kind = (byte)b2;
			Frames = arr;
			Slot = i;
			// Back-dates the last frame time by Util.NextIndex(400) milliseconds. With the 300 ms
			// interval, a back-date above 300 (for example 350) means the very first AdvanceFrame
			// call already advances.
			lastFrameTime = global::java.lang.System.currentTimeMillis() - Util.NextIndex(400);
		}

		/// <summary>
		/// Moves to the next frame once more than FrameIntervalMs has passed since the last change,
		/// and does nothing on earlier calls, so callers can invoke it every tick without speeding
		/// the animation up. After a long pause it still advances only one frame, because
		/// lastFrameTime is reset to now rather than stepped forward by the interval.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AdvanceFrame()
		{
			if (!Enabled || !Active)
			{
				return;
			}
			long num;
			// The gap must be strictly greater than the interval: with the default 300 ms, a gap
			// of exactly 300 ms does not advance, while 301 ms does.
			if ((num = global::java.lang.System.currentTimeMillis()) - lastFrameTime <= FrameIntervalMs)
			{
				return;
			}
			lastFrameTime = num;
			currentFrame++;
			// Wraps with a bounds check rather than modulo. For 4 frames the index runs 0, 1, 2,
			// 3, 0, and for a single frame it stays at 0.
			if (currentFrame >= Frames.Length)
			{
				currentFrame = 0;
			}
		}

		/// <summary>
		/// Passes i to the current frame's Draw. It is skipped when the instance is inactive or the
		/// current frame has no image yet, so frames whose images are still missing are simply not
		/// drawn.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ForwardToFrame(int i)
		{
			if (Active && Frames[currentFrame].image != null)
			{
				Frames[currentFrame].Draw(i);
			}
		}

		/// <summary>
		/// Sends group 19, sub 6 followed by the fixed int -9. HandleBattlePacket calls it when a
		/// battle sub-9 message names the current player.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendPingRequest()
		{
			MessageWriter obj = new MessageWriter(108);
			// A write failure that maps to java.lang.Exception is swallowed at this point, and the
			// writer is still handed to Outbox afterwards.
			try
			{
				obj.c().writeByte(19);
				obj.c().writeByte(6);
				obj.c().writeInt(-9);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			// Every Send method ends this way: Outbox.a receives the finished writer first, and d
			// is called on it afterwards, in this order.
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 2, sub 6 with two ints in argument order. It uses a MessageWriter created with
		/// 122, as do SendRefreshRequest, SendUseRequest and SendFlagRequest; the other requests
		/// use 108.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendRangeRequest(int i1, int i2)
		{
			MessageWriter obj = new MessageWriter(122);
			try
			{
				obj.c().writeByte(2);
				obj.c().writeByte(6);
				obj.c().writeInt(i1);
				obj.c().writeInt(i2);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 9, sub 1 with a single int.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendItemRequest(int i)
		{
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(9);
				obj.c().writeByte(1);
				obj.c().writeInt(i);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 9, sub 8 with the flag encoded as one byte: 1 for true, 0 for false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendToggleRequest(bool b)
		{
			int num = (b ? 1 : 0);
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(9);
				obj.c().writeByte(8);
				obj.c().writeByte((num == 0) ? 0 : 1);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 9, sub 3 followed by two ints in argument order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendTradeRequest(int i1, int i2)
		{
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(9);
				obj.c().writeByte(3);
				obj.c().writeInt(i1);
				obj.c().writeInt(i2);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 1, sub 96 with one id. DispatchPacket sends it for the current player when a group
		/// 1, sub 91 message carries 27 or 29.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendCancelRequest(int i)
		{
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(1);
				obj.c().writeByte(96);
				obj.c().writeInt(i);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 2, sub 8 with no payload after the two header bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendRefreshRequest()
		{
			MessageWriter obj = new MessageWriter(122);
			try
			{
				obj.c().writeByte(2);
				obj.c().writeByte(8);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 2, sub 3 with one int.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendUseRequest(int i)
		{
			MessageWriter obj = new MessageWriter(122);
			try
			{
				obj.c().writeByte(2);
				obj.c().writeByte(3);
				obj.c().writeInt(i);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Reads the first four bytes of record 1 as a big-endian int and boxes it; for example,
		/// bytes 00 00 01 2C give 300. If the record is missing or shorter than four bytes, the
		/// read failure is swallowed and the final return gives null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.lang.Integer LoadInt(string str)
		{
			byte[] barr;
			if ((barr = ReadRecord(str)) != null)
			{
				global::java.io.DataInputStream dataInputStream = new global::java.io.DataInputStream((global::java.io.InputStream)new global::java.io.ByteArrayInputStream(barr));
				try
				{
					// Returning from inside try still runs the finally block, so the stream is
					// closed on both the success path and the failure path.
					return global::java.lang.Integer.valueOf(dataInputStream.readInt());
				}
				catch (Exception ex)
				{
					if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
					{
						throw;
					}
				}
				finally
				{
					try
					{
						((global::java.io.FilterInputStream)dataInputStream).close();
					}
					catch (Exception ex)
					{
						if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
						{
							throw;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Sends group 1 followed by a single sub byte and nothing else. SendLeaveRequest passes 93
		/// and SendCancelAll passes 94.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SendSimpleCommand(byte n)
		{
			// The sbyte cast sign-extends, so 200 becomes -56. writeByte keeps only the low eight
			// bits, so 200 still goes on the wire.
			int num = (sbyte)n;
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(1);
				obj.c().writeByte(num);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Sends group 9, sub 5: two ints, a byte, the count i3, then i3 pairs of shorts taken from
		/// sarr[k][0] and sarr[k][1]. sarr needs at least i3 rows of at least two entries each, and
		/// i3 is sent as given. HandleFarmPacket uses it to send one cell holding the local actor's
		/// position; incoming farm sub 5 reads the same byte, count and short pairs into an actor's
		/// path.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendBlockCells(int i1, int i2, byte b, int i3, short[][] sarr)
		{
			int num = (sbyte)b;
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(9);
				obj.c().writeByte(5);
				obj.c().writeInt(i1);
				obj.c().writeInt(i2);
				obj.c().writeByte(num);
				obj.c().writeInt(i3);
				for (int i = 0; i < i3; i++)
				{
					obj.c().writeShort(sarr[i][0]);
					obj.c().writeShort(sarr[i][1]);
				}
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Opens the store with create set to false, so a missing store throws inside the try and
		/// the method returns null instead of creating an empty store. Any java.lang.Exception from
		/// opening or reading also becomes null, and every caller treats null as absent data.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] ReadRecord(string str)
		{
			global::game.platform.IRecordStore recordStore = null;
			try
			{
				// Only record 1 is read, matching the single-record layout that SaveRecord keeps.
				return (recordStore = global::game.platform.DriverManager.recordManager.openRecordStore(str, false)).getRecord(1);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			finally
			{
				// recordStore is still null when opening failed, so only a store that actually
				// opened gets closed. A failure while closing is swallowed as well.
				if (recordStore != null)
				{
					try
					{
						recordStore.closeRecordStore();
					}
					catch (Exception ex)
					{
						if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
						{
							throw;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Puts item into the group in v whose first entry has the same ShopId and Category, or
		/// starts a new one-item group at the end. Items keep their arrival order within a group,
		/// and groups stay in first-seen order. For A(ShopId 5, Category 1), B(7, 1) and C(5, 1), v
		/// ends as [[A, C], [B]].
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void GroupItem(Vector v, ShopItem item)
		{
			int num = v.size();
			// Scans from the last group backwards. When v is built only by this method, each
			// ShopId/Category pair has at most one group, so the scan direction does not change
			// which group matches.
			while (--num >= 0)
			{
				ShopItem[] array = (ShopItem[])(object)v.elementAt(num);
				if (array[0].ShopId == item.ShopId && array[0].Category == item.Category)
				{
					// Arrays have a fixed size, so the group grows by copying into an array one
					// longer, appending item, and swapping the copy into the same position with
					// setElementAt.
					ShopItem[] array2 = new ShopItem[array.Length + 1];
					ByteCodeHelper.arraycopy_fast((Array)array, 0, (Array)array2, 0, array.Length);
					array2[array.Length] = item;
					v.setElementAt((object)array2, num);
					return;
				}
			}
			// No existing group matched, so a new one-element array becomes the last group.
			v.addElement((object)new ShopItem[1] { item });
		}

		/// <summary>
		/// Handles group 11. Sub 2 reloads the profile and sub 3 reconfigures the screen, both only
		/// while the current screen's Title equals BetScreen.ScreenId. Other subs are ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void HandleBetPacket(MessageWriter message)
		{
			sbyte b = (sbyte)message.b().readByte();
			switch (b)
			{
			case 2:
				// Casting CurrentScreen to GameScreen assumes every screen that can be current is
				// a GameScreen. The Title comparison then guards the narrower cast to BetScreen.
				if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)BetScreen.ScreenId))
				{
					((BetScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).LoadProfile();
				}
				break;
			case 3:
			{
				// Layout: two ints, then a count-prefixed int list, then a second count-prefixed
				// int list. A payload of 1, 2, [2: 10, 20], [1: 5] gives Configure(1, 2, {10, 20},
				// {5}). Everything is read before the screen check, so it is consumed even when
				// the bet screen is not showing.
				int num = message.b().readInt();
				int num2 = message.b().readInt();
				int num3;
				int[] array = new int[num3 = message.b().readInt()];
				for (int i = 0; i < num3; i++)
				{
					array[i] = message.b().readInt();
				}
				int[] array2 = new int[num3 = message.b().readInt()];
				for (int j = 0; j < num3; j++)
				{
					array2[j] = message.b().readInt();
				}
				if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)BetScreen.ScreenId))
				{
					((BetScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Configure(num, num2, array, array2);
				}
				break;
			}
			}
		}

		/// <summary>
		/// Handles group 15. Sub 91 replaces the active popup with an alert showing a server
		/// string. Sub 120 builds two index-aligned lists, ImagePanel entries and their counts, and
		/// passes them to the farm screen's menu when GameState.State is 27.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void HandleCatalogPacket(MessageWriter message)
		{
			sbyte b = (sbyte)message.b().readByte();
			if (b == 91)
			{
				((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
				AlertBox.Show(message.b().readUTF());
				return;
			}
			if (b != 120)
			{
				return;
			}
			int num = message.b().readInt();
			Vector vector = new Vector();
			Vector vector2 = new Vector();
			ImagePanel panel;
			ImagePanel panel2;
			// In state 28, two fixed entries are added before the server's entries: ImageIds -1
			// and -2, texts 135 and 136, and a count of -1 each.
			if ((sbyte)GameState.State == 28)
			{
				(panel = new ImagePanel()).ImageId = -1;
				panel.Name = GameMessageHub.GetText(135);
				panel.LoadMode = 0;
				panel.Image = Assets.Images.pq;
				vector.addElement((object)panel);
				vector2.addElement((object)global::java.lang.Integer.valueOf(-1));
				(panel2 = new ImagePanel()).ImageId = -2;
				panel2.Name = GameMessageHub.GetText(136);
				panel2.LoadMode = 0;
				panel2.Image = Assets.Images.pp;
				vector.addElement((object)panel2);
				vector2.addElement((object)global::java.lang.Integer.valueOf(-1));
			}
			// Each entry is read in full even when it is dropped, which keeps the stream aligned
			// for the next entry. Only entries with a count above 0 are kept and start loading
			// their image. vector and vector2 stay index-aligned because they are always appended
			// together.
			for (int i = 0; i < num; i++)
			{
				(panel2 = new ImagePanel()).ImageId = message.b().readInt();
				panel2.Name = message.b().readUTF();
				panel2.LoadMode = (sbyte)message.b().readByte();
				int num2;
				if ((num2 = message.b().readInt()) > 0)
				{
					vector.addElement((object)panel2);
					vector2.addElement((object)global::java.lang.Integer.valueOf(num2));
					panel2.RefreshImage();
				}
			}
			// The farm menu is rebuilt only in state 27.
			if ((sbyte)GameState.State == 27)
			{
				FarmScreen.GetInstance().RebuildMenu(vector, vector2);
			}
		}

		/// <summary>
		/// Handles group 18, sub 120: a count-prefixed list that replaces ShopScreen.itemLists[0]
		/// with PageThumbnail entries and then shows it. The handler runs only in state 27, or
		/// while a shop screen with shopType 4 is current. In any other case it returns without
		/// reading the payload.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void HandleShopListPacket(MessageWriter message)
		{
			int num = (((sbyte)GameState.State != 27) ? 0 : 1);
			ShopScreen screen = null;
			// In state 27 this check is skipped, so screen stays null and a new ShopScreen(27, 1,
			// 0) is created even if a shop screen is already showing. The current shop screen is
			// reused only outside state 27.
			if (num == 0 && global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"SHOP_SCREEN"))
			{
				if ((sbyte)(screen = (ShopScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).shopType == 4)
				{
					num = 1;
				}
			}
			if (num == 0)
			{
				return;
			}
			if (screen == null)
			{
				screen = new ShopScreen(27, 1, 0);
			}
			int num2 = message.b().readInt();
			// The shared tab-0 list is created on first use, with the incoming count as its
			// capacity, and emptied before refilling, so entries from an earlier list are dropped.
			if (ShopScreen.itemLists[0] == null)
			{
				ShopScreen.itemLists[0] = new Vector(num2);
			}
			ShopScreen.itemLists[0].removeAllElements();
			for (int i = 0; i < num2; i++)
			{
				PageThumbnail thumbnail;
				(thumbnail = new PageThumbnail(0)).ImageId = message.b().readInt();
				thumbnail.Name = message.b().readUTF();
				thumbnail.Amount = message.b().readInt();
				thumbnail.t = message.b().readInt();
				thumbnail.LoadMode = 0;
				// Info is text 9 followed by a colon and the amount; for Amount 12 it ends in ":
				// 12".
				thumbnail.Info = new global::java.lang.StringBuffer().append(GameMessageHub.GetText(9)).append(": ").append(thumbnail.Amount)
					.toString();
				ShopScreen.itemLists[0].addElement((object)thumbnail);
			}
			((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
			// The active popup is removed first, then the view refreshes and the screen navigates
			// to page 0.
			screen.RefreshView();
			((GameScreen)screen).Navigate(0);
		}

		/// <summary>
		/// Reads an int length, then that many bytes into a new array. A length of 0 returns an
		/// empty array, which callers check through Length before storing anything.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static byte[] ReadBytes(MessageWriter message)
		{
			byte[] array = new byte[message.b().readInt()];
			message.b().read(array);
			return array;
		}

		/// <summary>
		/// Handles group 8, which builds ShopItem records for shop tabs, panels and farm entities.
		/// Each sub has its own field order, so any change to a read must match the sender's layout
		/// exactly. Subs 1, 5 and 6 read items until available() reports no bytes left, so their
		/// item lists must be the last thing in the message.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void HandleItemPacket(MessageWriter message)
		{
			switch ((sbyte)message.b().readByte())
			{
			case 1:
			{
				// The tab byte picks the destination list. On a shop screen, tab t from 1 up to
				// itemLists.Length, except 4, goes to index t - 1; tab 4 and any larger value go
				// to index 0.
				int num = (sbyte)message.b().readByte();
				Vector vector = new Vector();
				while (((global::java.io.FilterInputStream)message.b()).available() > 0)
				{
					ShopItem item;
					(item = new ShopItem()).qx = 0;
					item.ShopId = message.b().readInt();
					item.Name = message.b().readUTF();
					item.Category = (sbyte)message.b().readByte();
					item.Restriction = (byte)(sbyte)message.b().readByte();
					item.Y = message.b().readInt();
					item.X = message.b().readInt();
					item.j = message.b().readInt();
					item.Silver = message.b().readInt();
					item.Gold = message.b().readInt();
					// The duration arrives in seconds and is shown in whole hours, truncated: 5400
					// becomes "1h" and 7200 becomes "2h".
					item.Note = new global::java.lang.StringBuffer().append(message.b().readInt() / 3600).append("h")
						.toString();
					item.Level = message.b().readInt();
					item.Extra = message.b().readUTF();
					item.ImageUrl = message.b().readUTF();
					item.IconKey = message.b().readUTF();
					item.BuildStatusText();
					vector.addElement((object)item);
				}
				AlertBox.CloseIfPending();
				// The pending alert is closed before either branch, so the loading indicator goes
				// away whether the list lands on an open shop screen or a new one.
				if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"SHOP_SCREEN"))
				{
					if (num != 4 && num <= ShopScreen.itemLists.Length)
					{
						ShopScreen.itemLists[num - 1] = vector;
						((ShopScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).SelectTab(num - 1);
					}
					else
					{
						ShopScreen.itemLists[0] = vector;
						((ShopScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).SelectTab(0);
					}
					break;
				}
				// Away from a shop screen the list always goes to tab 0, and a new ShopScreen is
				// pushed whose third argument is 2, 5 or 7 for tabs 4, 5 and 6.
				ShopScreen.itemLists[0] = vector;
				ShopScreen obj = null;
				if (num == 4)
				{
					obj = new ShopScreen(unchecked((byte)(-1)), 0, 2);
				}
				else if (num == 5)
				{
					obj = new ShopScreen(unchecked((byte)(-1)), 0, 5);
				}
				else if (num == 6)
				{
					obj = new ShopScreen(unchecked((byte)(-1)), 0, 7);
				}
				obj.SelectTab(0);
				((GameScreen)obj).PushScreen(1, true);
				break;
			}
			case 2:
			{
				// Sub 2 carries a single item. It is added to the open shop screen, passed to
				// Actor.y on the profile screen, or dropped on any other screen.
				AlertBox.CloseIfPending();
				ShopItem obj2;
				(obj2 = new ShopItem()).qx = 0;
				obj2.ShopId = message.b().readInt();
				obj2.Key = message.b().readUTF();
				obj2.Name = message.b().readUTF();
				obj2.X = message.b().readInt();
				obj2.Y = message.b().readInt();
				obj2.j = message.b().readInt();
				obj2.Category = message.b().readInt();
				obj2.Restriction = (byte)(sbyte)message.b().readByte();
				obj2.ImageUrl = message.b().readUTF();
				obj2.IconKey = message.b().readUTF();
				obj2.BuildStatusText();
				if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"SHOP_SCREEN"))
				{
					((ShopScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).AddPendingItem(obj2);
				}
				else if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"PROFILE_SCREEN"))
				{
					Actor.y.a(obj2);
				}
				break;
			}
			case 3:
			{
				int num = message.b().readInt();
				Vector vector = new Vector();
				for (int i = 0; i < num; i++)
				{
					ShopItem obj4;
					(obj4 = new ShopItem()).qx = 0;
					obj4.ShopId = message.b().readInt();
					obj4.Key = message.b().readUTF();
					obj4.Name = message.b().readUTF();
					obj4.X = message.b().readInt();
					obj4.Y = message.b().readInt();
					obj4.j = message.b().readInt();
					obj4.Category = message.b().readInt();
					obj4.Restriction = (byte)(sbyte)message.b().readByte();
					if ((sbyte)message.b().readByte() == 1)
					{
						obj4.ShowOverlay = true;
					}
					else
					{
						obj4.ShowOverlay = false;
					}
					obj4.Note = message.b().readUTF();
					obj4.ImageUrl = message.b().readUTF();
					obj4.IconKey = message.b().readUTF();
					obj4.BuildStatusText();
					// Filters by Category. With GameMenu.ProfileOpen set, categories 30 and above
					// and 1, 20, 21 and 22 are skipped; otherwise only 1, 20, 21 and 22 are kept.
					// Category 25 passes only in the first mode, and 20 only in the second.
					if (GameMenu.ProfileOpen)
					{
						if (obj4.Category >= 30 || obj4.Category == 1 || obj4.Category == 20 || obj4.Category == 21 || obj4.Category == 22)
						{
							continue;
						}
					}
					else if (obj4.Category != 1 && obj4.Category != 20 && obj4.Category != 21 && obj4.Category != 22)
					{
						continue;
					}
					vector.addElement((object)obj4);
				}
				AlertBox.CloseIfPending();
				HomeScreen.OpenPanel(vector);
				break;
			}
			case 5:
			{
				Vector vector = new Vector();
				int num = message.b().readInt();
				while (((global::java.io.FilterInputStream)message.b()).available() > 0)
				{
					ShopItem item;
					(item = new ShopItem()).qx = 0;
					item.ShopId = message.b().readInt();
					item.Key = message.b().readUTF();
					item.Name = message.b().readUTF();
					item.X = message.b().readInt();
					item.Y = message.b().readInt();
					item.j = message.b().readInt();
					item.Category = message.b().readInt();
					item.IconKey = message.b().readUTF();
					item.Selected = message.b().readBoolean();
					item.l = message.b().readInt();
					item.ShowOverlay = true;
					item.BuildStatusText();
					vector.addElement((object)item);
				}
				// A waiting MenuHandler listener receives the id and the list as a two-element
				// array and is then cleared, so each listener answers exactly one reply. With no
				// listener, the list goes to the farm entity with that id if the scene has one.
				if (MenuHandler.Instance.Listener != null)
				{
					MenuHandler.Instance.Listener.Receive(new object[2]
					{
						global::java.lang.Integer.valueOf(num),
						vector
					});
					MenuHandler.Instance.Listener = null;
				}
				else
				{
					Actor obj5;
					if ((object)(obj5 = FarmScene.FindFarmEntityById(num)) != null)
					{
						obj5.a(vector);
					}
				}
				break;
			}
			case 6:
			{
				// The leading byte is read and discarded.
				message.b().readByte();
				Vector vector = new Vector();
				while (((global::java.io.FilterInputStream)message.b()).available() > 0)
				{
					ShopItem item;
					(item = new ShopItem()).qx = 1;
					item.ShopId = message.b().readInt();
					item.Name = message.b().readUTF();
					item.Category = message.b().readInt();
					item.X = message.b().readInt();
					item.Y = message.b().readInt();
					item.OffsetX = message.b().readInt();
					item.OffsetY = message.b().readInt();
					item.Width = message.b().readInt();
					item.Height = message.b().readInt();
					item.Silver = message.b().readInt();
					item.Gold = message.b().readInt();
					item.Note = new global::java.lang.StringBuffer().append(message.b().readInt() / 3600).append("h")
						.toString();
					item.Level = message.b().readInt();
					item.Extra = message.b().readUTF();
					item.ImageUrl = message.b().readUTF();
					item.IconKey = message.b().readUTF();
					item.g();
					item.BuildStatusText();
					vector.addElement((object)item);
				}
				((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).ClearPopups();
				// The trade panel opens only when a place is selected and the game is not in
				// single mode. In both cases the items are parsed and all popups are cleared
				// first.
				if (GameState.SelectedId > 0 && GameState.IsNotSingleMode())
				{
					TradeScreen obj6;
					(obj6 = new TradeScreen(2)).SetItems(vector);
					((AlertBox)obj6).Activate(true);
				}
				break;
			}
			case 7:
			{
				AlertBox.CloseIfPending();
				ShopItem obj7;
				(obj7 = new ShopItem()).ShopId = message.b().readInt();
				obj7.Key = message.b().readUTF();
				obj7.Name = message.b().readUTF();
				obj7.Category = message.b().readInt();
				obj7.X = message.b().readInt();
				obj7.Y = message.b().readInt();
				obj7.OffsetX = message.b().readInt();
				obj7.OffsetY = message.b().readInt();
				obj7.Width = message.b().readInt();
				obj7.Height = message.b().readInt();
				obj7.Note = message.b().readUTF();
				obj7.Extra = message.b().readUTF();
				obj7.IconKey = message.b().readUTF();
				obj7.o = message.b().readInt();
				obj7.State = (byte)(sbyte)message.b().readByte();
				obj7.g();
				// Sub 7 carries one entity record, which is added to the scene or replaces the
				// existing one, but only outside single mode.
				if (GameState.IsNotSingleMode())
				{
					FarmScene.AddOrReplaceItem(obj7);
				}
				break;
			}
			case 8:
			{
				int num = message.b().readInt();
				Vector vector = new Vector();
				for (int i = 0; i < num; i++)
				{
					ShopItem obj9;
					(obj9 = new ShopItem()).ShopId = message.b().readInt();
					obj9.Key = message.b().readUTF();
					obj9.Name = message.b().readUTF();
					obj9.Category = message.b().readInt();
					obj9.X = message.b().readInt();
					obj9.Y = message.b().readInt();
					obj9.OffsetX = message.b().readInt();
					obj9.OffsetY = message.b().readInt();
					obj9.Width = message.b().readInt();
					obj9.Height = message.b().readInt();
					obj9.Note = message.b().readUTF();
					obj9.Extra = message.b().readUTF();
					obj9.IconKey = message.b().readUTF();
					obj9.o = message.b().readInt();
					obj9.State = (byte)(sbyte)message.b().readByte();
					obj9.g();
					vector.addElement((object)obj9);
					// If this entity is the one HintPopup.selectedId points at while Actor.y has a
					// D popup, FarmScene.PendingEntity is cleared.
					if (obj9.ShopId == HintPopup.selectedId && (object)Actor.y.D != null)
					{
						FarmScene.PendingEntity = null;
					}
				}
				if (GameState.IsNotSingleMode())
				{
					FarmScene.SyncEntities(vector);
				}
				break;
			}
			case 9:
			{
				string str = message.b().readUTF();
				Actor.y.c(str);
				break;
			}
			case 10:
			{
				AlertBox.CloseIfPending();
				int num3 = message.b().readInt();
				string str = message.b().readUTF();
				int num4 = (sbyte)message.b().readByte();
				Vector vector = new Vector();
				// Every remaining string becomes a menu option. With no strings no menu opens,
				// although the header fields have already been consumed.
				while (((global::java.io.FilterInputStream)message.b()).available() > 0)
				{
					vector.addElement((object)message.b().readUTF());
				}
				int num5;
				if ((num5 = vector.size()) > 0)
				{
					string[] array = new string[num5];
					for (int i = 0; i < num5; i++)
					{
						array[i] = (string)(object)vector.elementAt(i);
					}
					MenuHandler.Instance.OpenMenuById(num3, (byte)num4, str, array, (MenuCommand)null, (MenuCommand)null, (MenuCommand)null);
				}
				break;
			}
			case 11:
			{
				int num = message.b().readInt();
				for (int i = 0; i < num; i++)
				{
					// Each entry is an entity id, an int and a string. Entries for entities not in
					// the scene are read and dropped.
					int num3 = message.b().readInt();
					int num4 = message.b().readInt();
					string str = message.b().readUTF();
					Actor obj10;
					if ((object)(obj10 = FarmScene.FindFarmEntityById(num3)) != null)
					{
						obj10.a(num4, str);
					}
				}
				break;
			}
			case 12:
			{
				int num3 = message.b().readInt();
				string str = message.b().readUTF();
				// Only the current player's Url is updated; other ids are ignored.
				if (num3 == GameState.CurrentPlayer.Id)
				{
					GameState.CurrentPlayer.Url = str;
				}
				break;
			}
			}
		}

		/// <summary>
		/// Handles group 9: players entering and leaving places, movement paths, portals, player
		/// shops, menus, dialogs and chat in the shared scene. Most subs look entities up with
		/// FarmScene.FindFarmEntityById and skip those that are not present. Sub 2 is the largest:
		/// it switches the client into a new place and rebuilds the scene from the message.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void HandleFarmPacket(MessageWriter message)
		{
			switch ((sbyte)message.b().readByte())
			{
			case 1:
			{
				// Sub 1 announces one player. Its id, name, flag byte and int are all read before
				// any check, so the message is fully consumed even when the player is not shown.
				int num3 = message.b().readInt();
				string str = message.b().readUTF();
				int num4 = (sbyte)message.b().readByte();
				int num5 = message.b().readInt();
				Actor obj = new Actor(num3, 0);
				obj.B = BuddyScreen.HasRecord(num3);
				obj.o = str;
				obj.p = (byte)num4;
				obj.q = num5;
				// While visiting a selected place in single mode, the newcomer is not added.
				if (GameState.SelectedId > 0 && !GameState.IsNotSingleMode())
				{
					return;
				}
				FarmScene.AddFarmEntity(obj, false);
				GameMessageHub.SendCropAction(num3);
				// Replies with SendBlockCells for the selected place: a one-cell path holding
				// Actor.y's L and M, plus its n and kz.
				short[][] cells = new short[1][] { new short[2] };
				cells[0][0] = (short)Actor.y.L;
				cells[0][1] = (short)Actor.y.M;
				SendBlockCells(GameState.SelectedId, Actor.y.n, (byte)(sbyte)Actor.y.kz, 1, cells);
				break;
			}
			case 2:
			{
				int num2;
				int num;
				// SelectedId and PendingCount take the two header ints. LastTarget is set only
				// when the second int is the current player's id.
				GameState.SelectedId = num2 = message.b().readInt();
				GameState.PendingCount = num = message.b().readInt();
				if (GameState.CurrentPlayer.Id == num)
				{
					GameState.LastTarget = num2;
				}
				// Session, hint and pending-entity state are reset and all entities are removed
				// before the new place is built.
				GameMenu.ResetSession();
				Actor.A = false;
				FarmScene.ShowHint = false;
				if ((object)Actor.y != null)
				{
					Actor.y.ky = global::java.lang.System.currentTimeMillis();
				}
				FarmScene.ClearEntities();
				GameMenu.IsMinigameActive = false;
				FarmScene.PendingEntity = null;
				// visiting is 1 only for a positive SelectedId in single mode. It is stored back
				// into num, which later limits the trailing player list to the current player. The
				// request for the place is sent only when not visiting.
				int visiting = ((GameState.SelectedId <= 0 || GameState.IsNotSingleMode()) ? 0 : 1);
				num = visiting;
				if (visiting == 0)
				{
					GameMessageHub.SendIntRequest(num2);
				}
				// A negative id names a public map. Dividing by 10000 truncates toward zero, so
				// -50012 becomes -5 and -90001 becomes -9. Low-power mode is turned off and the
				// map state reset first, and battle effects are enabled only for -9.
				if (num2 < 0)
				{
					num2 /= 10000;
					if (MapScreen.lowPowerMode)
					{
						MapScreen.lowPowerMode = false;
						MapScreen.ResetMapState();
					}
					// EffectsEnabled also makes farm sub 5 ignore movement paths, and it gates the
					// item dialog in battle sub 11.
					BattleController.EffectsEnabled = num2 == -9;
					switch (num2)
					{
					case -9:
						BattleController.Initialize();
						// Every map case follows the same rule. From another screen, it loads the
						// scene and opens a new MapScreen. Already on the map screen, it reloads
						// only when the scene differs. InitSpawnTable then runs on whichever map
						// screen is current.
						if (!global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)MapScreen.PublicMapName))
						{
							FarmScene.LoadScene((byte)35);
							new MapScreen().Navigate(1);
						}
						else if ((sbyte)FarmScene.SceneId != 35)
						{
							FarmScene.LoadScene((byte)35);
						}
						((MapScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).InitSpawnTable();
						break;
					case -5:
						if (!global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)MapScreen.PublicMapName))
						{
							FarmScene.LoadScene((byte)33);
							new MapScreen().Navigate(1);
						}
						else if ((sbyte)FarmScene.SceneId != 33)
						{
							FarmScene.LoadScene((byte)33);
						}
						((MapScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).InitSpawnTable();
						// Existing portals are reset with Configure(0, ""); missing ones are
						// created. Each portal is then added to FarmScene.Entities, which was
						// cleared above. New portals step 256 apart on x, so slots 0, 1 and 2 sit
						// at 224, 480 and 736.
						for (int i = 0; i < MapScreen.portals.Length; i++)
						{
							App.Callbacks.MenuItem obj2;
							if ((object)(obj2 = MapScreen.portals[i]) != null)
							{
								obj2.Configure(0, "");
							}
							else
							{
								// The market's stalls stand on the road, below where players appear (y 120-180, FarmScene.AddFarmEntity), free until 9/23 names their renters.
								obj2 = MapScreen.portals[i] = new App.Callbacks.MenuItem(224 + (i << 8), 240, i, GameMessageHub.GetText(536), ImageLoader.a("/bg.dat", 46));
							}
							FarmScene.Entities.addElement(obj2);
						}
						break;
					// Map -4 tracks whether its scene is loaded through lowPowerMode rather than
					// SceneId. It clears GameScene's pending messages on every entry.
					case -4:
						if (!global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)MapScreen.PublicMapName))
						{
							MapScreen.lowPowerMode = true;
							FarmScene.LoadScene((byte)32);
							new MapScreen().Navigate(1);
						}
						else if (!MapScreen.lowPowerMode)
						{
							MapScreen.lowPowerMode = true;
							FarmScene.LoadScene((byte)32);
						}
						((MapScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).InitSpawnTable();
						GameScene.pendingMessages.removeAllElements();
						break;
					case -3:
						if (!global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)MapScreen.PublicMapName))
						{
							FarmScene.LoadScene((byte)31);
							new MapScreen().Navigate(1);
						}
						else if ((sbyte)FarmScene.SceneId != 31)
						{
							FarmScene.LoadScene((byte)31);
						}
						((MapScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).InitSpawnTable();
						break;
					case -2:
						if (!global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)MapScreen.PublicMapName))
						{
							FarmScene.LoadScene((byte)30);
							new MapScreen().Navigate(1);
						}
						else if ((sbyte)FarmScene.SceneId != 30)
						{
							FarmScene.LoadScene((byte)30);
						}
						((MapScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).InitSpawnTable();
						// The pond's fishing sign: its command (ResetSettingsHandler) takes the player to the fishing place (-4).
						App.Callbacks.SpeechBubble2 sign = new App.Callbacks.SpeechBubble2(736, 300, -50, -36, 103, 51, ImageLoader.a("/bg.dat", 46));
						sign.SetText("Câu cá");
						sign.Passable = 1;
						sign.Command = new MenuCommand("Câu cá", new App.Callbacks.ResetSettingsHandler());
						FarmScene.Entities.addElement(sign);
						break;
					}
				}
				else if (GameState.IsNotSingleMode())
				{
					// A non-negative id outside single mode sets state 29 and opens a new
					// HomeScreen, unless the profile screen is already current.
					if (!global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"PROFILE_SCREEN"))
					{
						GameState.State = 29;
						HomeScreen home;
						(home = new HomeScreen()).Navigate(1);
						home.UpdateLockCommand();
					}
				}
				else
				{
					// The single-mode path rebuilds scene 34 around a new Actor for the current
					// player, copying key, flags and index from GameState.CurrentPlayer. It then
					// opens the map, adds the actor, initializes spawns and sends SendEnterRequest
					// for the selected place.
					FarmScene.ClearEntities();
					FarmScene.LoadScene((byte)34);
					Actor.lc();
					Actor self;
					(self = new Actor(GameState.CurrentPlayer.Id, 0)).o = GameState.CurrentPlayer.Key;
					self.p = (byte)(sbyte)GameState.CurrentPlayer.Flags;
					self.q = GameState.CurrentPlayer.Index;
					GameMessageHub.SendCropAction(self.n);
					FarmScene.CreateActorGroup();
					new MapScreen().Navigate(1);
					FarmScene.AddFarmEntity(self, false);
					((MapScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).InitSpawnTable();
					SendEnterRequest(GameState.SelectedId);
				}
				// These steps run after every branch above. Low-power mode loads its background,
				// and entering scene 33 resets LastStateParam to -1 and requests the portal list
				// once.
				if (MapScreen.lowPowerMode)
				{
					MapScreen.LoadBackground();
				}
				if ((sbyte)FarmScene.SceneId == 33)
				{
					MapScreen.LastStateParam = -1;
					SendPortalRequest();
				}
				// The rest of the message is a player list with the same four fields as sub 1.
				// When num holds the visiting flag 1, only the current player's entry is added;
				// otherwise every entry is added and gets a SendCropAction.
				while (((global::java.io.FilterInputStream)message.b()).available() > 0)
				{
					int num3 = message.b().readInt();
					string str = message.b().readUTF();
					int num4 = (sbyte)message.b().readByte();
					int num5 = message.b().readInt();
					Actor obj3 = new Actor(num3, 0);
					obj3.B = BuddyScreen.HasRecord(num3);
					obj3.o = str;
					obj3.p = (byte)num4;
					obj3.q = num5;
					if ((num != 0 && num3 == GameState.CurrentPlayer.Id) || num == 0)
					{
						FarmScene.AddFarmEntity(obj3, false);
						GameMessageHub.SendCropAction(num3);
					}
				}
				if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"PROFILE_SCREEN"))
				{
					((HomeScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).UpdateLockCommand();
				}
				// Once the place is built, a stopped StripeBackdrop is queued on the shared
				// animation list and any pending alert is closed.
				StripeBackdrop obj4;
				(obj4 = new StripeBackdrop()).Stop();
				GameScreen.Animations.addElement((object)obj4);
				AlertBox.CloseIfPending();
				break;
			}
			case 4:
			{
				int num2 = message.b().readInt();
				int num4 = message.b().readInt();
				// Sub 4 removes a player only when the message concerns the selected place. In
				// scene 33, a portal whose Mode equals the leaving id triggers a portal request
				// and is reset with Configure(0, ""). The loop advances past a slot only when it
				// does not match, so a slot that was just reset is checked again. One more portal
				// request follows after all three slots.
				if (num2 == GameState.SelectedId)
				{
					FarmScene.RemoveFarmEntityById(num4);
					if ((sbyte)FarmScene.SceneId == 33)
					{
						for (int i = 0; i < 3; )
						{
							if ((object)MapScreen.portals[i] == null || MapScreen.portals[i].Mode != num4)
							{
								i++;
							}
							else
							{
								SendPortalRequest();
								MapScreen.portals[i].Configure(0, "");
							}
						}
						SendPortalRequest();
					}
				}
				if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"PROFILE_SCREEN"))
				{
					// On the profile screen the game menu is closed and the lock command
					// refreshed, whether or not the player was in the selected place.
					GameMenu.SetMenuOpen(false);
					((HomeScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).UpdateLockCommand();
				}
				break;
			}
			case 5:
			{
				// Movement paths are ignored entirely while battle effects are on, without reading
				// the rest of the message.
				if (BattleController.EffectsEnabled)
				{
					break;
				}
				int num2 = message.b().readInt();
				int num5 = message.b().readInt();
				// The path is read only for the selected place. It is copied into a new target.t
				// array when the entity exists and is not lb, with u taken from the byte and v
				// reset to -1.
				if (num2 == GameState.SelectedId)
				{
					int num6 = (sbyte)message.b().readByte();
					int num7 = message.b().readInt();
					short[][] sarr = new short[num7][];
					for (int i = 0; i < num7; i++)
					{
						sarr[i] = new short[2];
						sarr[i][0] = message.b().readShort();
						sarr[i][1] = message.b().readShort();
					}
					Actor target;
					if ((object)(target = FarmScene.FindFarmEntityById(num5)) != null && !target.lb)
					{
						target.t = new short[num7][];
						for (int i = 0; i < num7; i++)
						{
							target.t[i] = new short[2];
							target.t[i][0] = sarr[i][0];
							target.t[i][1] = sarr[i][1];
						}
						target.u = num6;
						target.v = -1;
					}
				}
				break;
			}
			case 6:
			{
				int num3 = message.b().readInt();
				int num7 = message.b().readInt();
				// The first string is read and discarded; the second becomes the new name passed
				// to GameMenu.RenameItem.
				message.b().readUTF();
				string str = message.b().readUTF();
				if (GameState.SelectedId == num3)
				{
					GameMenu.RenameItem(num7, str);
				}
				break;
			}
			case 9:
			{
				AlertBox.CloseIfPending();
				int num2 = message.b().readInt();
				Vector vector = new Vector();
				for (int i = 0; i < num2; i++)
				{
					LazyImage obj5;
					(obj5 = new LazyImage()).Id = message.b().readInt();
					obj5.Key = message.b().readUTF();
					obj5.Url = message.b().readUTF();
					vector.addElement((object)obj5);
				}
				TradeScreen obj6;
				(obj6 = new TradeScreen(3)).SetItems(vector);
				((AlertBox)obj6).Activate(true);
				break;
			}
			case 14:
			{
				int num8 = (sbyte)message.b().readByte();
				int num3 = message.b().readInt();
				int num4 = message.b().readInt();
				Actor first = FarmScene.FindFarmEntityById(num3);
				Actor second = FarmScene.FindFarmEntityById(num4);
				// Sub 14 schedules interaction type 2 at 0, 0, and sub 15 schedules type 1 at the
				// two entities' midpoint. Both are skipped unless both entities are in the scene.
				if ((object)first != null && (object)second != null)
				{
					FarmScene.ScheduleInteraction(2, 0, 0, first, second, (byte)num8);
				}
				break;
			}
			case 15:
			{
				int num8 = (sbyte)message.b().readByte();
				int num3 = message.b().readInt();
				int num4 = message.b().readInt();
				Actor first = FarmScene.FindFarmEntityById(num3);
				Actor second = FarmScene.FindFarmEntityById(num4);
				if ((object)first != null && (object)second != null)
				{
					// The midpoint uses a right shift, which rounds down: L values 100 and 141
					// give 241 >> 1 = 120.
					int num9 = first.L + second.L >> 1;
					int num10 = first.M + second.M >> 1;
					FarmScene.ScheduleInteraction(1, num9, num10, first, second, (byte)num8);
				}
				break;
			}
			case 16:
			{
				int num3 = message.b().readInt();
				int num8 = (sbyte)message.b().readByte();
				Actor target;
				if ((object)(target = FarmScene.FindFarmEntityById(num3)) != null)
				{
					// Action 7 applies even to an lb entity; any other action applies only to
					// entities that are not lb.
					if (!target.lb || num8 == 7)
					{
						target.a(num8, false);
					}
				}
				break;
			}
			case 17:
			{
				int num3 = message.b().readInt();
				int num11;
				// The shared int after the count is read only when the count is positive, and
				// every MenuItem receives it as its last argument. C# evaluates constructor
				// arguments left to right, so each item's int, string and int are read in that
				// order.
				if ((num11 = message.b().readInt()) > 0)
				{
					int num6 = message.b().readInt();
					Vector vector2 = new Vector();
					for (int i = 0; i < num11; i++)
					{
						App.Game.Views.MenuItem obj7 = new App.Game.Views.MenuItem(message.b().readInt(), message.b().readUTF(), message.b().readInt(), num6);
						vector2.addElement((object)obj7);
					}
					TradeScreen obj8;
					(obj8 = new TradeScreen(4)).SetItemsForId(num3, vector2);
					((AlertBox)obj8).Activate(true);
				}
				break;
			}
			case 18:
			{
				int num7 = message.b().readInt();
				string str = message.b().readUTF();
				Actor obj9;
				if ((object)(obj9 = FarmScene.FindFarmEntityById(num7)) != null)
				{
					obj9.a(2, false);
					obj9.a(str);
				}
				break;
			}
			case 19:
				GameMenu.SetPendingSelection(message.b().readInt());
				break;
			case 20:
				message.b().readInt();
				GameMenu.ResetTarget();
				break;
			case 23:
			{
				// Sub 23 applies portal settings only for the selected place. Each slot index
				// comes straight from the message and indexes MapScreen.portals directly.
				if (message.b().readInt() == GameState.SelectedId)
				{
					int num12 = message.b().readInt();
					Bootstrap.b();
					for (int i = 0; i < num12; i++)
					{
						int num13 = message.b().readInt();
						int num5 = message.b().readInt();
						string str = message.b().readUTF();
						MapScreen.portals[num13].Configure(num5, str);
					}
				}
				break;
			}
			case 24:
			{
				AlertBox.CloseIfPending();
				int num3 = message.b().readInt();
				int num4 = message.b().readInt();
				// LastStateParam takes the slot index even when nothing else matches. The portal
				// shows the current player's key only when the place, the player and an existing
				// portal all match.
				int num14 = (MapScreen.LastStateParam = message.b().readInt());
				if (GameState.SelectedId == num3 && num4 == GameState.CurrentPlayer.Id && (object)MapScreen.portals[num14] != null)
				{
					MapScreen.portals[num14].Configure(num4, GameState.CurrentPlayer.Key);
				}
				break;
			}
			case 25:
			{
				int num4 = message.b().readInt();
				string str = message.b().readUTF();
				Vector vector = new Vector();
				// Sub 25 opens the shop of player num4. An item's overlay flag is honoured only
				// when that player is the current player.
				bool flag = num4 == GameState.CurrentPlayer.Id;
				while (((global::java.io.FilterInputStream)message.b()).available() > 0)
				{
					ShopItem obj10;
					(obj10 = new ShopItem()).ShopId = message.b().readInt();
					obj10.Key = message.b().readUTF();
					obj10.Name = message.b().readUTF();
					obj10.Category = (sbyte)message.b().readByte();
					int num5 = (message.b().readBoolean() ? 1 : 0);
					if (flag && num5 != 0)
					{
						obj10.ShowOverlay = true;
					}
					obj10.Restriction = (byte)(sbyte)message.b().readByte();
					obj10.OffsetX = message.b().readInt();
					obj10.OffsetY = message.b().readInt();
					obj10.j = message.b().readInt();
					obj10.Gold = message.b().readInt();
					obj10.o = message.b().readInt();
					// o is a duration in seconds, shown as whole hours: 9000 gives "2h".
					obj10.Note = new global::java.lang.StringBuffer().append(obj10.o / 3600).append("h")
						.toString();
					obj10.Level = message.b().readInt();
					obj10.Extra = message.b().readUTF();
					obj10.BuildStatusText();
					obj10.ImageUrl = message.b().readUTF();
					obj10.IconKey = message.b().readUTF();
					vector.addElement((object)obj10);
				}
				// All shop lists are cleared before tab 0 is filled. The third ShopScreen argument
				// is 3 for the player's own shop and 4 for anyone else's, and the owner id and
				// name are stored on the screen.
				ShopScreen.ClearAll();
				ShopScreen obj11 = new ShopScreen(unchecked((byte)(-1)), (byte)0, (num4 != GameState.CurrentPlayer.Id) ? ((byte)4) : ((byte)3));
				ShopScreen.itemLists[0] = vector;
				obj11.shopId = num4;
				obj11.shopName = str;
				obj11.SelectTab(0);
				((GameScreen)obj11).PushScreen(1, true);
				break;
			}
			case 28:
			{
				int num4 = message.b().readInt();
				string str = message.b().readUTF();
				if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"SHOP_SCREEN"))
				{
					((ShopScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).RemoveItemByName(num4, str);
				}
				// The current player's own actor is Actor.y; any other id is looked up in the
				// scene, and an absent actor is skipped.
				Actor obj12 = ((GameState.CurrentPlayer.Id != num4) ? FarmScene.FindFarmEntityById(num4) : Actor.y);
				if ((object)obj12 != null)
				{
					obj12.c(str);
				}
				break;
			}
			case 30:
			{
				int num13 = message.b().readInt();
				for (int i = 0; i < num13; i++)
				{
					string str2 = message.b().readUTF();
					string str = message.b().readUTF();
					ChatScreen.AddEntry(str2, str);
				}
				break;
			}
			case 32:
			{
				int num15 = message.b().readInt();
				for (int i = 0; i < num15; i++)
				{
					// Arguments are evaluated left to right, so each dialog reads an int, an int
					// and a string, in that order.
					FarmScene.ShowCharacterDialog(message.b().readInt(), message.b().readInt(), message.b().readUTF());
				}
				break;
			}
			case 33:
			{
				int num16 = message.b().readInt();
				int num17 = message.b().readInt();
				string str = message.b().readUTF();
				int num18 = message.b().readInt();
				Actor obj13;
				if ((object)(obj13 = FarmScene.FindFarmEntityById(num16)) != null)
				{
					// For an lb entity, a nonzero value opens its existing D popup and clears the
					// menu centre; zero resets D, shows the shoot menu and an alert with the text.
					// For any other entity, a nonzero value creates a new HintPopup, and zero does
					// nothing.
					if (obj13.lb)
					{
						AlertBox.CloseIfPending();
						if (num18 != 0)
						{
							if ((object)obj13.D != null)
							{
								obj13.D.Open(num18, str);
								GameMenu.ClearCenter();
							}
							break;
						}
						obj13.D.Reset();
						GameMenu.ShowShootMenu();
						AlertBox.ShowCommandDefault(str);
					}
					else if (num18 != 0)
					{
						obj13.D = new HintPopup(obj13);
						obj13.D.OpenFor(num17, num18, str);
					}
				}
				break;
			}
			case 34:
			{
				// Sub 34 ends a hint popup. For an lb entity, its D popup is reset and the shoot
				// menu shown. For others, a(false) is called and D is dropped.
				Actor obj14;
				if ((obj14 = FarmScene.FindFarmEntityById(message.b().readInt())).lb)
				{
					if ((object)obj14.D != null)
					{
						obj14.D.Reset();
						GameMenu.ShowShootMenu();
					}
				}
				else
				{
					obj14.a(false);
					obj14.D = null;
				}
				break;
			}
			case 101:
			{
				int num17 = message.b().readInt();
				int num19 = message.b().readInt();
				FarmScene.SendPlacementPacket(num17, num19);
				break;
			}
			case 102:
			{
				try
				{
					// The active popup is removed before the platform request is made. A
					// ConnectionNotFoundException is ignored; other failures reach
					// DispatchPacket's catch.
					string url = message.b().readUTF();
					((GameScreen)(object)vn.me.core.BaseCanvas.GetScreen()).RemovePopup(GameScreen.ActivePopup);
					vn.me.core.BaseCanvas.Application.m.platformRequest(url);
				}
				catch (global::javax.microedition.io.ConnectionNotFoundException)
				{
				}
				break;
			}
			}
		}

		/// <summary>
		/// Handles group 10. Sub 7 is about GameScene sequences. For the current player, 1 restarts
		/// an existing sequence, and any other value stops fishing and may show a message. For
		/// another entity, 1 creates and starts a new GameScene at its position. Sub 8 forwards a
		/// message to an entity's existing GameScene.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void HandleScenePacket(MessageWriter message)
		{
			sbyte b = (sbyte)message.b().readByte();
			if (b == 7)
			{
				int num3 = message.b().readInt();
				int num20 = (sbyte)message.b().readByte();
				if (num3 == GameState.CurrentPlayer.Id)
				{
					AlertBox.CloseIfPending();
					if (num20 == 1)
					{
						if ((object)Actor.y.C != null)
						{
							Actor.y.C.StartSequence();
						}
						return;
					}
					GameMenu.StopFishing();
					string str;
					// The trailing string is read only on the stop path and shown only when it is
					// non-empty.
					if (global::java.lang.String.instancehelper_length(str = message.b().readUTF()) > 0)
					{
						AlertBox.ShowCommandDefault(str);
					}
					return;
				}
				Actor target;
				if ((object)(target = FarmScene.FindFarmEntityById(num3)) != null && num20 == 1)
				{
					GameScene.ClassInit();
					target.C = new GameScene(target.L, target.M, target);
					target.C.StartSequence();
					target.a(true);
				}
			}
			else if (b == 8)
			{
				Actor target = FarmScene.FindFarmEntityById(message.b().readInt());
				if ((object)target != null && (object)target.C != null)
				{
					int kind = (sbyte)message.b().readByte();
					// Kind 1 carries a value, title, extra text, amount and text; the title is
					// passed in both text slots of ShowMessage. Any other kind carries a single
					// line, with zeros and empty strings for the rest.
					if (kind == 1)
					{
						int value = message.b().readInt();
						string title = message.b().readUTF();
						string extra = message.b().readUTF();
						int amount = message.b().readInt();
						string text = message.b().readUTF();
						target.C.ShowMessage((byte)kind, title, value, title, amount, text, extra);
						return;
					}
					string line = message.b().readUTF();
					target.C.ShowMessage((byte)kind, line, 0, "", 0, "", "");
				}
			}
		}

		/// <summary>
		/// Sends group 9, sub 23 with no payload. Incoming group 9, sub 23 is the message
		/// HandleFarmPacket uses to fill MapScreen.portals.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SendPortalRequest()
		{
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(9);
				obj.c().writeByte(23);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Handles group 19: the turn flow of a battle, filling BattleController fields and actor
		/// stats. Most subs act only when the message's place id equals GameState.SelectedId. Those
		/// that change turn state finish by rebuilding the battle menu.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void HandleBattlePacket(MessageWriter message)
		{
			switch ((sbyte)message.b().readByte())
			{
			case 1:
			{
				int num3 = message.b().readInt();
				int num21 = message.b().readInt();
				int num20 = (sbyte)message.b().readByte();
				Actor target = FarmScene.FindFarmEntityById(num21);
				// Sub 1 sets the entity's E flag from the byte, where 1 means true. For an lb
				// entity the pending alert closes; otherwise its n goes into
				// BattleController.SpareCounter. The main menu is rebuilt even when the ids do not
				// match.
				if (num3 == GameState.SelectedId && (object)target != null)
				{
					target.E = num20 == 1;
					if (target.lb)
					{
						AlertBox.CloseIfPending();
					}
					else
					{
						BattleController.SpareCounter = target.n;
					}
				}
				BattleController.BuildMainMenu();
				break;
			}
			case 2:
				AlertBox.CloseIfPending();
				message.b().readInt();
				BattleController.PendingCount = message.b().readInt();
				break;
			case 3:
				AlertBox.CloseIfPending();
				if (message.b().readInt() == GameState.SelectedId)
				{
					BattleController.StartTurn(message.b().readInt());
				}
				break;
			case 5:
			{
				BattleController.IsSelectingUnit = false;
				int num3 = message.b().readInt();
				message.b().readUTF();
				global::game.platform.IImage[] icons = BattleController.GetIcons();
				global::game.platform.IImage icon;
				// The icon and Actor.y's animation depend on whether the id is the current player:
				// icons[0] with a(1, true) if it is, icons[1] with a(5, true) if not.
				if (num3 == GameState.CurrentPlayer.Id)
				{
					icon = icons[0];
					Actor.y.a(1, true);
				}
				else
				{
					icon = icons[1];
					Actor.y.a(5, true);
				}
				int[] offsets = new int[2] { 0, 0 };
				if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)MapScreen.PublicMapName))
				{
					offsets = ((MapScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).GetScrollOffsets();
				}
				// The tooltip is centred on Actor.y and placed 75 pixels plus the icon height
				// above it, minus the map's scroll offsets. With L 200, M 300, a 40 by 20 icon and
				// offsets 50 and 10: x = 200 - 20 - 50 = 130 and y = 300 - 75 - 20 - 10 = 195.
				Tooltip obj2;
				(obj2 = new Tooltip(Actor.y.L - (icon.getWidth() >> 1) - offsets[0], Actor.y.M - 75 - icon.getHeight() - offsets[1], icon)).IsAnimated = false;
				obj2.Stop();
				BattleController.AddFloatingText(obj2);
				// Afterwards E is cleared on Actor.y when it is not the local turn, and otherwise
				// on the first available entity, if there is one.
				if (!BattleController.IsLocalTurn)
				{
					Actor.y.E = false;
				}
				else
				{
					Actor target;
					if ((object)(target = FarmScene.FindAvailableFarmEntity()) != null)
					{
						target.E = false;
					}
				}
				BattleController.BuildMainMenu();
				break;
			}
			case 6:
			{
				Vector vector = new Vector();
				int num3 = message.b().readInt();
				for (int i = 0; i < num3; i++)
				{
					int num22 = message.b().readInt();
					message.b().readInt();
					int num24 = message.b().readInt();
					int num25 = message.b().readInt();
					RemoteImage[] array3 = null;
					// Each arena entry keeps at most two participant images. Further participants
					// are read and dropped so the stream stays aligned, and with no participants
					// the array stays null.
					if (num25 > 0)
					{
						array3 = new RemoteImage[2];
					}
					for (int num26 = 0; num26 < num25; num26++)
					{
						int num23 = message.b().readInt();
						string str = message.b().readUTF();
						string str2 = message.b().readUTF();
						if (num26 < 2)
						{
							array3[num26] = new RemoteImage();
							array3[num26].Id = num23;
							array3[num26].IsReady = BuddyScreen.HasRecord(num23);
							array3[num26].Name = str;
							array3[num26].Url = str2;
						}
					}
					int num20 = (sbyte)message.b().readByte();
					int num27 = message.b().readInt();
					OptionSelector selector;
					(selector = new OptionSelector(num22, array3)).Extra = num24;
					selector.State = (byte)num20;
					selector.SetSelection(num27);
					vector.addElement((object)selector);
				}
				if (num3 > 0)
				{
					MenuHandler.ShowArenaList(vector);
				}
				break;
			}
			case 7:
			{
				AlertBox.CloseIfPending();
				int num3 = message.b().readInt();
				if (GameState.SelectedId == num3)
				{
					message.b().readInt();
					BattleController.ActorId = message.b().readInt();
					// The gold value is divided by 1000 with truncation, so 25500 becomes 25.
					BattleController.StartingGold = message.b().readInt() / 1000;
					while (((global::java.io.FilterInputStream)message.b()).available() > 0)
					{
						int num22 = message.b().readInt();
						message.b().readLong();
						Actor target;
						// For an entity found in the scene, the id and the long are followed by
						// reads of MaxHp, Hp, MaxMp, Mp and F, in that order.
						if ((object)(target = FarmScene.FindFarmEntityById(num22)) != null)
						{
							target.MaxHp = message.b().readInt();
							target.Hp = message.b().readInt();
							target.MaxMp = message.b().readInt();
							target.Mp = message.b().readInt();
							target.F = message.b().readInt();
						}
					}
					BattleController.EndTurn();
				}
				break;
			}
			case 8:
			{
				if (message.b().readInt() == GameState.SelectedId)
				{
					// Sub 8 refreshes each listed entity's E flag, values through c and b, and its
					// maximums. It then sets the active actor and rebuilds the menu.
					int num4 = message.b().readInt();
					BattleController.PendingCount = message.b().readInt();
					while (((global::java.io.FilterInputStream)message.b()).available() > 0)
					{
						int num21 = message.b().readInt();
						int num20 = (sbyte)message.b().readByte();
						int num27 = message.b().readInt();
						int num28 = message.b().readInt();
						int num29 = message.b().readInt();
						int num30 = message.b().readInt();
						Actor target;
						if ((object)(target = FarmScene.FindFarmEntityById(num21)) != null)
						{
							target.E = num20 == 1;
							target.c(num30);
							target.b(num28);
							target.MaxMp = num29;
							target.MaxHp = num27;
							if (!target.lb)
							{
								BattleController.SpareCounter = target.n;
							}
						}
					}
					BattleController.SetActiveActor(num4);
					BattleController.BuildMainMenu();
				}
				break;
			}
			case 9:
				message.b().readInt();
				// Sub 9 answers with SendPingRequest only when its second int is the current
				// player's id.
				if (message.b().readInt() == GameState.CurrentPlayer.Id)
				{
					SendPingRequest();
				}
				break;
			case 10:
			{
				int num3 = message.b().readInt();
				AlertBox.CloseIfPending();
				if (num3 == GameState.SelectedId)
				{
					int num6 = message.b().readInt();
					int num7 = message.b().readInt();
					int num4 = message.b().readInt();
					int num22 = message.b().readInt();
					int num23 = message.b().readInt();
					int num24 = message.b().readInt();
					int num31 = message.b().readInt();
					int num20 = message.b().readInt();
					int num32 = message.b().readInt();
					// Nine ints arrive in this order: three attacker values, three defender
					// values, two values for BeginAttack, then a final defender value. The calls
					// group them differently from the read order, so the reads must keep this
					// sequence.
					BattleController.SetAttacker(num6, num7, num4);
					BattleController.SetDefender(num22, num23, num24, num32);
					BattleController.BeginAttack(num31, num20);
				}
				break;
			}
			case 11:
			{
				Vector vector = new Vector();
				while (((global::java.io.FilterInputStream)message.b()).available() > 0)
				{
					ShopItem item;
					(item = new ShopItem()).ShopId = message.b().readInt();
					item.Key = message.b().readUTF();
					item.Name = message.b().readUTF();
					item.OffsetY = message.b().readInt();
					item.OffsetX = message.b().readInt();
					item.j = message.b().readInt();
					item.Category = message.b().readInt();
					item.Restriction = (byte)(sbyte)message.b().readByte();
					if ((sbyte)message.b().readByte() == 0)
					{
						item.ShowOverlay = false;
					}
					else
					{
						item.ShowOverlay = true;
					}
					item.Extra = message.b().readUTF();
					item.ImageUrl = message.b().readUTF();
					item.IconKey = message.b().readUTF();
					// Items are grouped by ShopId and Category through GroupItem, so the use
					// dialog receives arrays of matching items. It opens only on the map screen
					// with battle effects on.
					GroupItem(vector, item);
				}
				AlertBox.CloseIfPending();
				if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)MapScreen.PublicMapName) && BattleController.EffectsEnabled)
				{
					((MapScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).ShowUseDialog(vector);
				}
				break;
			}
			case 12:
			{
				int num3 = message.b().readInt();
				string str = message.b().readUTF();
				int num4 = message.b().readInt();
				int num22 = message.b().readInt();
				int num23 = message.b().readInt();
				Actor target;
				if ((object)(target = FarmScene.FindFarmEntityById(num3)) != null)
				{
					target.b(num22);
					target.c(num23);
				}
				if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)MapScreen.PublicMapName))
				{
					((MapScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).HandlePointer(num3, str, num4);
				}
				break;
			}
			case 13:
				if (message.b().readInt() == GameState.SelectedId)
				{
					int num20 = message.b().readInt();
					// Sub 13 reads three fields it does not use and starts the effect named by the
					// first value.
					message.b().readInt();
					message.b().readUTF();
					message.b().readUTF();
					BattleController.StartEffect(num20);
				}
				break;
			}
		}

		/// <summary>
		/// Group 4, sub 3 with the place id. It is sent at the end of the single-mode path of farm
		/// sub 2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SendEnterRequest(int i)
		{
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(4);
				obj.c().writeByte(3);
				obj.c().writeInt(i);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Entry point for every incoming message. It reads a group byte and then, for most groups,
		/// a sub byte, and either handles the fields here or passes the message to a handler that
		/// keeps reading from the same stream. Bytes are cast to sbyte, so values above 127 compare
		/// as negative: a leading 0xFF matches case -1. Unknown groups and subs are not read
		/// further and are ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DispatchPacket(MessageWriter message)
		{
			// Any java.lang.Exception while reading or handling, such as running out of bytes,
			// ends processing of this message silently. State changed before the failure stays
			// changed.
			try
			{
				switch ((sbyte)message.b().readByte())
				{
				case -1:
					// Group -1 has no sub byte; it shows the local clock in milliseconds.
					AlertBox.ShowSimple(global::java.lang.Long.toString(global::java.lang.System.currentTimeMillis()));
					break;
				case 1:
					switch ((sbyte)message.b().readByte())
					{
					case 88:
					{
						LazyImage player;
						// The old index, position and length are kept so that the changes can be
						// shown as floating numbers after the new values are stored.
						int oldIndex = (player = GameState.CurrentPlayer).Index;
						long oldPosition = player.Position;
						long oldLength = player.Length;
						player.Flags = (byte)(sbyte)message.b().readByte();
						player.Index = message.b().readInt();
						player.Version = message.b().readInt();
						int bonus = message.b().readInt();
						player.Position = message.b().readLong();
						player.Length = message.b().readLong();
						player.Width = message.b().readInt();
						player.Scale = message.b().readInt();
						player.Key = message.b().readUTF();
						long positionDelta = player.Position - oldPosition;
						long lengthDelta = player.Length - oldLength;
						Tooltip tip;
						// A change is shown only when the old value was nonzero, so the first load
						// does not pop up the whole balance. Gains get text 80 in front and losses
						// keep their minus sign: 1000 to 1250 shows text 80 followed by 250, and
						// 1000 to 900 shows -100.
						if (oldPosition != 0L && positionDelta != 0L)
						{
							(tip = new Tooltip(vn.me.core.BaseCanvas.CenterX, vn.me.core.BaseCanvas.CenterY, (positionDelta <= 0L) ? global::java.lang.Long.toString(positionDelta) : new global::java.lang.StringBuffer().append(GameMessageHub.GetText(80)).append(positionDelta).toString(), Assets.Images.pa, (SpriteStrip)null)).Stop();
							GameScreen.Animations.addElement((object)tip);
						}
						if (oldLength != 0L && lengthDelta != 0L)
						{
							(tip = new Tooltip(vn.me.core.BaseCanvas.CenterX, vn.me.core.BaseCanvas.CenterY - 10, (lengthDelta <= 0L) ? global::java.lang.Long.toString(lengthDelta) : new global::java.lang.StringBuffer().append(GameMessageHub.GetText(80)).append(lengthDelta).toString(), (global::game.platform.IImage)null, new SpriteStrip(Assets.Images.pc))).Stop();
							GameScreen.Animations.addElement((object)tip);
						}
						// The bonus int gets its own tooltip whenever it is nonzero, 10 pixels
						// below the centre, while the length change sits 10 pixels above.
						if (bonus != 0)
						{
							(tip = new Tooltip(vn.me.core.BaseCanvas.CenterX, vn.me.core.BaseCanvas.CenterY + 10, (bonus <= 0) ? global::java.lang.Long.toString((long)bonus) : new global::java.lang.StringBuffer().append(GameMessageHub.GetText(80)).append(bonus).toString(), (global::game.platform.IImage)null, new SpriteStrip(Assets.Images.pd))).Stop();
							GameScreen.Animations.addElement((object)tip);
						}
						// A level-up burst with text 99 and the new index appears when the index
						// rises, except when the old index was -1.
						if (oldIndex != -1 && player.Index > oldIndex)
						{
							ParticleBurst burst;
							(burst = new ParticleBurst(new global::java.lang.StringBuffer().append(GameMessageHub.GetText(99)).append(GameState.CurrentPlayer.Index).append("!!!").toString())).Stop();
							GameScreen.Animations.addElement((object)burst);
						}
						break;
					}
					case 89:
					{
						int ownerId = message.b().readInt();
						string sceneName;
						// An empty scene name means no sprite list follows. In state 27 the farm
						// is entered instead, if the farm screen is not already current.
						if (global::java.lang.String.instancehelper_length(sceneName = message.b().readUTF()) > 0)
						{
							Vector sprites = new Vector();
							while (((global::java.io.FilterInputStream)message.b()).available() > 0)
							{
								OffsetSprite sprite;
								(sprite = new OffsetSprite()).Label = message.b().readUTF();
								sprite.Kind = (byte)(sbyte)message.b().readByte();
								sprite.X = message.b().readInt();
								sprite.Y = message.b().readInt();
								sprites.addElement((object)sprite);
							}
							sbyte state = (sbyte)GameState.State;
							if (state == 27)
							{
								// In state 27 the scene is applied only for the owner whose farm
								// is loaded: the current player's when the roster's IsDirty flag
								// is set, otherwise the previous player's. Sub 96 sets that flag.
								if ((MonsterRoster.GetInstance().IsDirty && ownerId == GameState.CurrentPlayer.Id) || (!MonsterRoster.GetInstance().IsDirty && ownerId == GameState.PreviousPlayer.Id))
								{
									FarmScene.EnterScene((byte)27, sceneName, sprites);
								}
							}
							else if (state == 28)
							{
								FarmScene.EnterScene((byte)28, sceneName, sprites);
							}
							break;
						}
						if ((sbyte)GameState.State == 27 && !global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"FARM_SCREEN"))
						{
							FarmScreen.GetInstance().EnterFarm();
						}
						break;
					}
					case 90:
					{
						int group = (sbyte)message.b().readByte();
						int kind = (sbyte)message.b().readByte();
						// Only asset group 27 is handled. Kind 1 stores an asset with a variant
						// byte, kind 2 stores one without, and empty payloads are skipped.
						// SendNodeRequest asks for kind 2.
						if (group == 27)
						{
							byte[] barr;
							if (kind == 1)
							{
								int id = message.b().readInt();
								int variant = (sbyte)message.b().readByte();
								if ((barr = ReadBytes(message)).Length > 0)
								{
									Assets.a(id, (byte)variant, barr);
								}
							}
							else if (kind == 2)
							{
								int id = message.b().readInt();
								if ((barr = ReadBytes(message)).Length > 0)
								{
									Assets.a(id, barr);
								}
							}
						}
						break;
					}
					case 91:
						// Values 27 and 29 reset the tutorial flag and send SendCancelRequest for
						// the current player; any other value does nothing.
						switch (message.b().readInt())
						{
						case 27:
						case 29:
							FarmScreen.IsTutorialDone = false;
							SendCancelRequest(GameState.CurrentPlayer.Id);
							break;
						}
						break;
					case 92:
					{
						long created;
						// Sub 92 adds a character only while IsDirty is clear, and sub 93 only
						// while it is set. Both close the active popup when created is nonzero,
						// and show text 50 when it is zero.
						if ((created = message.b().readLong()) != 0L)
						{
							if (!MonsterRoster.GetInstance().IsDirty)
							{
								CharacterData character = new CharacterData();
								MonsterRoster.GetInstance().Add(character);
								// The slot is Count - 1 read after Add, and SeenFlags at that slot
								// is set once the character is reset and stamped.
								int slot = (sbyte)MonsterRoster.GetInstance().Count - 1;
								character.Reset();
								character.CreatedAt = created;
								FarmScreen.GetInstance().ClearPlotBusy();
								MonsterRoster.GetInstance().SeenFlags[slot] = true;
							}
							((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).CloseActivePopup();
							break;
						}
						AlertBox.Show(GameMessageHub.GetText(50));
						break;
					}
					case 93:
					{
						long created;
						if ((created = message.b().readLong()) != 0L)
						{
							if (MonsterRoster.GetInstance().IsDirty)
							{
								CharacterData character = new CharacterData();
								MonsterRoster.GetInstance().Add(character);
								int slot = (sbyte)MonsterRoster.GetInstance().Count - 1;
								character.Reset();
								character.CreatedAt = created;
								FarmScreen.GetInstance().ClearPlotBusy();
								MonsterRoster.GetInstance().SeenFlags[slot] = true;
							}
							((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).CloseActivePopup();
							break;
						}
						AlertBox.Show(GameMessageHub.GetText(50));
						break;
					}
					case 94:
					{
						int price = message.b().readInt();
						int level = message.b().readInt();
						FarmScreen farm = FarmScreen.GetInstance();
						Vector lines = new Vector();
						int affordable = 1;
						// The dialog lists the price and the required level with the same wording
						// either way. affordable drops to 0 when Position is below the price or
						// Index is below the level. For example, Position 500 against a price of
						// 800 gives no confirm command.
						if (GameState.CurrentPlayer.Position < price)
						{
							lines.addElement((object)new global::java.lang.StringBuilder().append(GameMessageHub.GetText(107)).append(Util.FormatGrouped((long)price)).append(" ").append(GameMessageHub.GetText(84)).toString());
							affordable = 0;
						}
						else
						{
							lines.addElement((object)new global::java.lang.StringBuilder().append(GameMessageHub.GetText(107)).append(Util.FormatGrouped((long)price)).append(" ").append(GameMessageHub.GetText(84)).toString());
						}
						if (GameState.CurrentPlayer.Index < level)
						{
							lines.addElement((object)new global::java.lang.StringBuilder().append(GameMessageHub.GetText(108)).append(level).toString());
							affordable = 0;
						}
						else
						{
							lines.addElement((object)new global::java.lang.StringBuilder().append(GameMessageHub.GetText(108)).append(level).toString());
						}
						MenuCommand confirm = null;
						if (affordable != 0)
						{
							MenuCommand.StaticInit();
							confirm = new MenuCommand(10, GameMessageHub.GetText(59), (IDataCallback)farm);
						}
						string[] texts = new string[lines.size()];
						for (int i = 0; i < texts.Length; i++)
						{
							texts[i] = (string)(object)lines.elementAt(i);
						}
						// The dialog gets no left command, the confirm command (or null) in the
						// middle, and the shared cancel command.
						MenuHandler.Instance.OpenDialog("", GameMessageHub.GetText(106), texts, (MenuCommand)null, confirm, MenuCommand.CancelInstance, false);
						break;
					}
					case 96:
					{
						FarmScreen.GetInstance();
						int wasDirty = MonsterRoster.GetInstance().IsDirty ? 1 : 0;
						int currentId = GameState.CurrentPlayer.Id;
						// wasDirty, currentId and previousId capture the state before this
						// message, so the end of this case can tell whether a different farm is
						// now shown.
						int previousId = ((object)GameState.PreviousPlayer == null) ? 0 : GameState.PreviousPlayer.Id;
						int ownerId = message.b().readInt();
						if ((object)GameState.PreviousPlayer == null)
						{
							GameState.PreviousPlayer = new LazyImage();
						}
						LazyImage owner;
						// If a nonzero current player id differs from the owner, the data
						// describes another player's farm: it goes into PreviousPlayer and IsDirty
						// is cleared. Otherwise it is the current player's own farm, and IsDirty
						// is set.
						if (GameState.CurrentPlayer.Id != 0 && GameState.CurrentPlayer.Id != ownerId)
						{
							MonsterRoster.GetInstance().IsDirty = false;
							owner = GameState.PreviousPlayer;
						}
						else
						{
							MonsterRoster.GetInstance().IsDirty = true;
							owner = GameState.CurrentPlayer;
						}
						owner.Id = ownerId;
						owner.Key = message.b().readUTF();
						owner.Index = message.b().readInt();
						owner.Url = message.b().readUTF();
						MonsterRoster roster = MonsterRoster.GetInstance();
						int count = (sbyte)message.b().readByte();
						long now = global::java.lang.System.currentTimeMillis();
						roster.Count = (byte)count;
						// The roster is rebuilt with count empty entries before filling, so slots
						// from an earlier farm are discarded. Each record names its own slot,
						// which must be below count.
						roster.Items = new Vector(count);
						for (int i = 0; i < (sbyte)roster.Count; i++)
						{
							roster.Items.addElement((object)new CharacterData());
						}
						for (int i = 0; i < count; i++)
						{
							int slot = (sbyte)message.b().readByte();
							CharacterData character;
							(character = MonsterRoster.GetInstance().GetItem(slot)).EndMillis = message.b().readLong();
							message.b().readInt();
							character.CreatedAt = message.b().readLong();
							character.Kind = message.b().readInt();
							character.DisplayName = message.b().readUTF();
							character.Attack = (byte)(sbyte)message.b().readByte();
							character.Stamina = (byte)(sbyte)message.b().readByte();
							character.Luck = (byte)(sbyte)message.b().readByte();
							character.Cost = message.b().readInt();
							character.FrameLimit = message.b().readInt();
							character.Defense = (byte)(sbyte)message.b().readByte();
							character.Speed = (byte)(sbyte)message.b().readByte();
							character.Reward = message.b().readInt();
							character.ElapsedBase = message.b().readInt();
							character.Duration = message.b().readInt();
							character.Variant = (byte)(sbyte)message.b().readByte();
							character.Mode = (byte)(sbyte)message.b().readByte();
							character.ElapsedSeconds = 0;
							// Every character restarts its local timer from the same now, with
							// ElapsedSeconds at 0, before Tick and RefreshIcon bring it up to
							// date.
							character.StartMillis = now;
							character.Tick();
							character.RefreshIcon();
							roster.SeenFlags[slot] = true;
						}
						FarmScreen.MarkSaveTime();
						// The farm reloads when the farm screen is not showing, or when the owner
						// differs from the one shown before: the current player if the flag was
						// set, the previous player if it was not. The reload loads scene 27 and
						// sends a request built from 1, 89, 27 and the owner id through a and b,
						// matching the header of the sub 89 reply above.
						if (!global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"FARM_SCREEN") || (wasDirty != 0 && ownerId != currentId) || (wasDirty == 0 && ownerId != previousId))
						{
							FarmScene.LoadScene((byte)27);
							MessageWriter request;
							(request = new MessageWriter(108)).a(1);
							request.a(89);
							request.a(27);
							request.b(ownerId);
							Outbox.a(request);
							request.d();
							FarmScreen.GetInstance().ClearPlotBusy();
							FarmScreen.GetInstance().EnterFarm();
						}
						break;
					}
					case 97:
					{
						// Only a refusal shows anything: a message box with the server text and an
						// OK command. Acceptance only closes the pending alert.
						int accepted = message.b().readBoolean() ? 1 : 0;
						string text = message.b().readUTF();
						AlertBox.CloseIfPending();
						if (accepted == 0)
						{
							MenuCommand.StaticInit();
							MenuCommand ok = new MenuCommand("OK", (IDataCallback)new MenuCallback());
							new MessageBox(text, null, ok, null, 0).Activate(true);
						}
						break;
					}
					}
					break;
				case 2:
				{
					sbyte sub = (sbyte)message.b().readByte();
					if (sub == 79)
					{
						// Sub 79 adds a character with an int creation value while IsDirty is
						// clear, like sub 92 but without closing a popup or handling zero.
						int created = message.b().readInt();
						if (!MonsterRoster.GetInstance().IsDirty)
						{
							CharacterData character = new CharacterData();
							MonsterRoster.GetInstance().Add(character);
							int slot = (sbyte)MonsterRoster.GetInstance().Count - 1;
							character.Reset();
							character.CreatedAt = created;
							FarmScreen.GetInstance().ClearPlotBusy();
							MonsterRoster.GetInstance().SeenFlags[slot] = true;
						}
					}
					else if (sub == 80)
					{
						MonsterRoster roster = MonsterRoster.GetInstance();
						int slot = (sbyte)message.b().readByte();
						long endMillis = message.b().readLong();
						CharacterData character = roster.GetItem(slot);
						// An update applies only if its end time is not older than the stored one
						// and its creation value matches the character in that slot. Otherwise
						// reading stops after the check that failed.
						if (endMillis >= character.EndMillis)
						{
							character.EndMillis = endMillis;
							message.b().readInt();
							long created = message.b().readLong();
							if (character.CreatedAt == created)
							{
								character.Kind = message.b().readInt();
								character.DisplayName = message.b().readUTF();
								character.Attack = (byte)(sbyte)message.b().readByte();
								character.Stamina = (byte)(sbyte)message.b().readByte();
								character.Luck = (byte)(sbyte)message.b().readByte();
								character.Cost = message.b().readInt();
								character.FrameLimit = message.b().readInt();
								character.Defense = (byte)(sbyte)message.b().readByte();
								character.Speed = (byte)(sbyte)message.b().readByte();
								character.Reward = message.b().readInt();
								character.ElapsedBase = message.b().readInt();
								character.Duration = message.b().readInt();
								character.Variant = (byte)(sbyte)message.b().readByte();
								character.Mode = (byte)(sbyte)message.b().readByte();
								string note = message.b().readUTF();
								// A non-empty note is shown on the farm for that slot before the
								// character's timer restarts.
								if (note != null && !global::java.lang.String.instancehelper_equals(note, (object)""))
								{
									FarmScreen.GetInstance();
									FarmScreen.ShowMessage((byte)slot, note);
								}
								FarmScreen.GetInstance().ClearPlotBusy();
								character.ElapsedSeconds = 0;
								character.StartMillis = global::java.lang.System.currentTimeMillis();
								character.Tick();
								character.RefreshIcon();
							}
						}
					}
					break;
				}
				case 3:
					switch ((sbyte)message.b().readByte())
					{
					case 94:
					{
						((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).CloseActivePopup();
						// A false flag shows the server's reason as a modal alert and stops. On
						// success, the bought item is announced. In state 27, its amount is then
						// added to the menu cell whose panel has the same LoadMode: a cell showing
						// 3 with amount 2 becomes 5. With no matching cell, a new ItemEntry is
						// appended and the first child gets focus.
						if (!message.b().readBoolean())
						{
							AlertBox.ShowCommandDefault(message.b().readUTF());
							AlertBox popup = GameScreen.ActivePopup;
							GameScreen.ActivePopup.Modal = true;
							popup.showing = true;
							return;
						}
						ImagePanel panel;
						(panel = new ImagePanel()).ImageId = message.b().readInt();
						panel.Name = message.b().readUTF();
						panel.LoadMode = message.b().readInt();
						int amount = message.b().readInt();
						AlertBox.Show(new global::java.lang.StringBuffer().append(GameMessageHub.GetText(28)).append(" ").append(amount).append(" ").append(panel.Name).append(" ").append(GameMessageHub.GetText(104)).toString());
						panel.RefreshImage();
						if ((sbyte)GameState.State != 27)
						{
							return;
						}
						ItemListPanel list = FarmScreen.GetInstance().MainMenu;
						int childCount = list.GetChildCount();
						for (int i = 0; i < childCount; i++)
						{
							Widget child;
							if ((object)(child = list.GetChild(i)) is BoardCell)
							{
								BoardCell cell = (BoardCell)(object)child;
								if ((object)cell != null && (object)cell.SelectCommand != null && cell.SelectCommand.Data != null)
								{
									// The cell's command data is an object array holding the
									// ImagePanel at index 0 and the boxed total at index 1. The
									// label and data[1] are updated together so they stay in step.
									object[] data = (object[])cell.SelectCommand.Data;
									ImagePanel existing = (ImagePanel)data[0];
									int total = ((global::java.lang.Integer)data[1]).intValue();
									if (existing.LoadMode == panel.LoadMode)
									{
										total += amount;
										((ScrollingLabel)cell).SetText(global::java.lang.String.valueOf(total));
										data[1] = global::java.lang.Integer.valueOf(total);
										return;
									}
								}
							}
						}
						ItemEntry entry;
						(entry = new ItemEntry(list, (object)panel, amount)).SetBounds(Theme.IconPadding, 0, list.ItemWidth, list.ItemHeight);
						MenuCommand.StaticInit();
						entry.SelectCommand = new MenuCommand(1, GameMessageHub.GetText(10), (IDataCallback)list);
						entry.Margin = 2;
						((Container)list).AddChild((Widget)entry);
						((Container)list).Navigating = true;
						list.HorizontallyScrollable = true;
						list.SetLayoutMode(0);
						if (list.GetChildCount() > 0)
						{
							list.GetChild(0).Focus();
						}
						break;
					}
					case 121:
					{
						int count = message.b().readInt();
						Vector pages = new Vector();
						// Subs 121, 122 and 123 fill ShopScreen tabs 0, 1 and 2 and select that
						// tab. They reuse the current shop screen or open a new ShopScreen(27, 0,
						// 0). SendGameChoice requests them.
						for (int i = 0; i < count; i++)
						{
							PageThumbnail page;
							(page = new PageThumbnail(0)).ImageId = message.b().readInt();
							page.Name = message.b().readUTF();
							page.Price = message.b().readInt();
							page.p = message.b().readInt();
							page.BuildStatusText();
							page.LoadMode = (sbyte)message.b().readByte();
							page.Level = message.b().readInt();
							page.Kind = (byte)(sbyte)message.b().readByte();
							page.Index = message.b().readInt();
							page.Quality = (byte)(sbyte)message.b().readByte();
							page.t = message.b().readInt();
							page.SetLeftPage(message.b().readInt());
							page.SetRightPage(message.b().readInt());
							pages.addElement((object)page);
						}
						((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).CloseActivePopup();
						ShopScreen shop;
						if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"SHOP_SCREEN"))
						{
							shop = (ShopScreen)(object)vn.me.core.BaseCanvas.CurrentScreen;
						}
						else
						{
							shop = new ShopScreen(27, 0, 0);
						}
						ShopScreen.itemLists[0] = pages;
						shop.SelectTab(0);
						((GameScreen)shop).Navigate(1);
						break;
					}
					case 122:
					{
						int count = message.b().readInt();
						Vector pages = new Vector();
						for (int i = 0; i < count; i++)
						{
							PageThumbnail page;
							(page = new PageThumbnail(1)).ImageId = message.b().readInt();
							page.Name = message.b().readUTF();
							page.Price = message.b().readInt();
							page.p = message.b().readInt();
							page.BuildStatusText();
							page.LoadMode = (sbyte)message.b().readByte();
							page.Level = message.b().readInt();
							page.Kind = (byte)(sbyte)message.b().readByte();
							page.Index = message.b().readInt();
							page.Quality = (byte)(sbyte)message.b().readByte();
							page.t = message.b().readInt();
							page.SetLeftPage(message.b().readInt());
							page.SetRightPage(message.b().readInt());
							pages.addElement((object)page);
						}
						((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).CloseActivePopup();
						ShopScreen shop;
						if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"SHOP_SCREEN"))
						{
							shop = (ShopScreen)(object)vn.me.core.BaseCanvas.CurrentScreen;
						}
						else
						{
							shop = new ShopScreen(27, 0, 0);
						}
						ShopScreen.itemLists[1] = pages;
						shop.SelectTab(1);
						((GameScreen)shop).Navigate(1);
						break;
					}
					case 123:
					{
						int count = message.b().readInt();
						Vector pages = new Vector();
						for (int i = 0; i < count; i++)
						{
							PageThumbnail page;
							(page = new PageThumbnail(2)).ImageId = message.b().readInt();
							page.Name = message.b().readUTF();
							page.Price = message.b().readInt();
							page.p = message.b().readInt();
							page.BuildStatusText();
							page.LoadMode = (sbyte)message.b().readByte();
							page.Level = message.b().readInt();
							page.Kind = (byte)(sbyte)message.b().readByte();
							// Tab 2 entries carry an Info string in place of the index, quality
							// and page fields that tabs 0 and 1 read.
							page.Info = message.b().readUTF();
							pages.addElement((object)page);
						}
						((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).CloseActivePopup();
						ShopScreen shop;
						if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"SHOP_SCREEN"))
						{
							shop = (ShopScreen)(object)vn.me.core.BaseCanvas.CurrentScreen;
						}
						else
						{
							shop = new ShopScreen(27, 0, 0);
						}
						ShopScreen.itemLists[2] = pages;
						shop.SelectTab(2);
						((GameScreen)shop).Navigate(1);
						break;
					}
					}
					break;
				case 4:
					switch ((sbyte)message.b().readByte())
					{
					case 1:
					{
						// Sub 1 reads image items to the end of the message. They are shown in a
						// new shop screen only when the player is in their own place, in single
						// mode, in scene 34; otherwise they are dropped.
						Vector items = new Vector();
						while (((global::java.io.FilterInputStream)message.b()).available() > 0)
						{
							ImageItem item;
							(item = new ImageItem()).Sequence = message.b().readInt();
							item.Subtitle = message.b().readUTF();
							item.Kind = (byte)(sbyte)message.b().readInt();
							item.Index = message.b().readInt();
							item.Total = message.b().readInt();
							item.CreatedTicks = message.b().readLong();
							item.UpdatedTicks = message.b().readLong();
							item.AccessedTicks = message.b().readLong();
							item.Title = message.b().readUTF();
							item.ImageKey = message.b().readUTF();
							items.addElement((object)item);
						}
						((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).CloseActivePopup();
						if (GameState.SelectedId == GameState.CurrentPlayer.Id && !GameState.IsNotSingleMode() && (sbyte)FarmScene.SceneId == 34)
						{
							ShopScreen.itemLists[0] = items;
							ShopScreen shop;
							(shop = new ShopScreen(28, 0, 6)).SelectTab(0);
							((GameScreen)shop).PushScreen(1, true);
						}
						break;
					}
					case 2:
					{
						((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).CloseActivePopup();
						ImageItem item;
						(item = new ImageItem()).Priority = message.b().readInt();
						item.Sequence = message.b().readInt();
						item.Status = (byte)(sbyte)message.b().readInt();
						item.Text = message.b().readUTF();
						item.Subtitle = message.b().readUTF();
						item.Kind = (byte)(sbyte)message.b().readInt();
						item.Index = message.b().readInt();
						item.Title = message.b().readUTF();
						item.ExpiresTicks = message.b().readLong();
						item.CreatedTicks = message.b().readLong();
						item.UpdatedTicks = message.b().readLong();
						item.AccessedTicks = message.b().readLong();
						item.Page = message.b().readInt();
						item.PageSize = message.b().readInt();
						item.Offset = message.b().readInt();
						item.Length = message.b().readInt();
						// A single item becomes a queued Animal only in single mode with scene 34.
						// The active popup is closed regardless.
						if (!GameState.IsNotSingleMode() && (sbyte)FarmScene.SceneId == 34)
						{
							FarmScene.QueueActor(Animal.Create(item));
						}
						break;
					}
					case 3:
					{
						int count = message.b().readInt();
						FarmScene.ClearActors();
						// visible is computed once. Every item is still parsed to keep the stream
						// aligned, but only queued when visible is 1. Existing actors are cleared
						// either way.
						int visible = (GameState.IsNotSingleMode() || (sbyte)FarmScene.SceneId != 34) ? 0 : 1;
						for (int i = 0; i < count; i++)
						{
							ImageItem item;
							(item = new ImageItem()).Priority = message.b().readInt();
							item.Sequence = message.b().readInt();
							item.Status = (byte)(sbyte)message.b().readInt();
							item.Text = message.b().readUTF();
							item.Subtitle = message.b().readUTF();
							item.Hint = message.b().readUTF();
							item.Kind = (byte)(sbyte)message.b().readInt();
							item.Index = message.b().readInt();
							item.Title = message.b().readUTF();
							item.ExpiresTicks = message.b().readLong();
							item.CreatedTicks = message.b().readLong();
							item.UpdatedTicks = message.b().readLong();
							item.AccessedTicks = message.b().readLong();
							item.Page = message.b().readInt();
							item.PageSize = message.b().readInt();
							item.Offset = message.b().readInt();
							item.Length = message.b().readInt();
							item.Flags = (byte)(sbyte)message.b().readByte();
							if (visible != 0)
							{
								FarmScene.QueueActor(Animal.Create(item));
							}
						}
						break;
					}
					case 4:
						message.b().readInt();
						Animal.RefreshPens(message.b().readInt());
						break;
					case 5:
					{
						message.b().readInt();
						Animal animal;
						if ((object)(animal = FarmScene.FindActorByName(message.b().readUTF())) != null)
						{
							animal.StartEffect((byte)1);
						}
						break;
					}
					case 6:
						message.b().readInt();
						FarmScene.RemoveActorByName(message.b().readUTF());
						break;
					case 8:
					{
						int count = message.b().readInt();
						for (int i = 0; i < count; i++)
						{
							Animal animal = FarmScene.FindActorByName(message.b().readUTF());
							Animal updated;
							if ((object)animal != null)
							{
								Animal transformed;
								// Transform may return a replacement animal. Only then is the
								// result passed to UpdateActor; otherwise the fields are updated
								// on the existing animal.
								if ((object)(transformed = Animal.Transform(animal, (byte)(sbyte)message.b().readInt())) != null)
								{
									animal = transformed;
								}
								animal.Record.ExpiresTicks = message.b().readLong();
								animal.Record.CreatedTicks = message.b().readLong();
								animal.Record.UpdatedTicks = message.b().readLong();
								animal.Record.AccessedTicks = message.b().readLong();
								animal.Record.Page = message.b().readInt();
								animal.Record.PageSize = message.b().readInt();
								animal.Record.Offset = message.b().readInt();
								animal.Record.Hint = message.b().readUTF();
								string note;
								// The note is shown only when it contains characters other than
								// spaces.
								if (global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(note = message.b().readUTF())) > 0)
								{
									animal.ShowMessage(note);
								}
								animal.Record.Flags = (byte)(sbyte)message.b().readByte();
								updated = ((object)transformed == null) ? null : animal;
							}
							else
							{
								// When the animal is missing, the same sequence of fields is read
								// and discarded: an int, four longs, three ints, two strings and a
								// byte. This keeps the next entry's name at the right place.
								message.b().readInt();
								message.b().readLong();
								message.b().readLong();
								message.b().readLong();
								message.b().readLong();
								message.b().readInt();
								message.b().readInt();
								message.b().readInt();
								message.b().readUTF();
								message.b().readUTF();
								message.b().readByte();
								updated = null;
							}
							if ((object)updated != null)
							{
								FarmScene.UpdateActor(updated);
							}
						}
						break;
					}
					case 9:
					{
						int count = message.b().readInt();
						for (int i = 0; i < count; i++)
						{
							Animal animal;
							if ((object)(animal = FarmScene.FindActorByName(message.b().readUTF())) != null)
							{
								// Arguments are read left to right: an int, then a string.
								animal.ShowDialog(message.b().readInt(), message.b().readUTF());
							}
							else
							{
								message.b().readInt();
								message.b().readUTF();
							}
						}
						break;
					}
					case 10:
					{
						int count = message.b().readInt();
						Vector items = new Vector();
						for (int i = 0; i < count; i++)
						{
							ShopItem item;
							(item = new ShopItem()).ShopId = message.b().readInt();
							item.Key = message.b().readUTF();
							item.Name = message.b().readUTF();
							item.Category = message.b().readInt();
							item.X = message.b().readInt();
							item.Y = message.b().readInt();
							item.OffsetX = message.b().readInt();
							item.OffsetY = message.b().readInt();
							item.Width = message.b().readInt();
							item.Height = message.b().readInt();
							item.Note = message.b().readUTF();
							item.Extra = message.b().readUTF();
							item.IconKey = message.b().readUTF();
							item.o = message.b().readInt();
							item.State = (byte)(sbyte)message.b().readByte();
							item.g();
							items.addElement((object)item);
						}
						if (!GameState.IsNotSingleMode() && (sbyte)FarmScene.SceneId == 34)
						{
							// Entity lists replace the scene's entities only in single mode with
							// scene 34.
							FarmScene.SyncEntities(items);
						}
						break;
					}
					case 11:
					{
						((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).CloseActivePopup();
						int count = message.b().readInt();
						Vector items = new Vector();
						for (int i = 0; i < count; i++)
						{
							ShopItem item;
							(item = new ShopItem()).ShopId = message.b().readInt();
							item.Name = message.b().readUTF();
							string status = message.b().readUTF();
							item.Extra = status;
							item.Status = status;
							item.ImageUrl = message.b().readUTF();
							item.Quantity = message.b().readInt();
							item.Gold = message.b().readInt();
							item.Description = new global::java.lang.StringBuffer().append(item.Name).append(" (").append(item.Quantity).append(")").toString();
							item.State = (byte)(sbyte)message.b().readByte();
							// Entries with zero or negative quantity are parsed but not listed.
							// Description takes the form "Name (3)".
							if (item.Quantity > 0)
							{
								items.addElement((object)item);
							}
						}
						ShopScreen.itemLists[0] = items;
						ShopScreen shop;
						if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"SHOP_SCREEN"))
						{
							// On an open shop screen, any shopType other than 4 is switched to 3
							// and the view refreshed. Otherwise a new ShopScreen(28, 1, 3) is
							// refreshed and pushed.
							if ((sbyte)(shop = (ShopScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).shopType != 4)
							{
								shop.shopType = 3;
							}
							shop.RefreshView();
							break;
						}
						(shop = new ShopScreen(28, 1, 3)).RefreshView();
						((GameScreen)shop).PushScreen(1, true);
						break;
					}
					case 12:
					{
						int itemId = message.b().readInt();
						int itemCount = message.b().readInt();
						if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"SHOP_SCREEN"))
						{
							((ShopScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).UpdateItemCount(itemId, itemCount);
						}
						break;
					}
					case 14:
					{
						int itemId = message.b().readInt();
						int itemCount = message.b().readInt();
						if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"SHOP_SCREEN"))
						{
							((ShopScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).UpdateItemCount(itemId, itemCount);
						}
						break;
					}
					}
					break;
				case 5:
					switch ((sbyte)message.b().readByte())
					{
					case 1:
					{
						// Sub 1 builds a chat list whose entries all share the kind byte. On the
						// message screen, a waiting SharedListener gets the list and is cleared;
						// without one, the screen shows the list with its current status text. On
						// other screens the list goes to MessageScreen.DistributeEntries.
						int kind = (sbyte)message.b().readByte();
						Vector entries = new Vector();
						int count = message.b().readInt();
						for (int i = 0; i < count; i++)
						{
							ChatListItem entry;
							(entry = new ChatListItem()).UnreadCount = message.b().readInt();
							entry.Rank = message.b().readInt();
							entry.Name = message.b().readUTF();
							entry.Preview = message.b().readUTF();
							entry.UseSecondaryIcon = message.b().readBoolean();
							entry.Timestamp = message.b().readLong();
							entry.Kind = (byte)kind;
							entries.addElement((object)entry);
						}
						if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"MESSAGE_SCREEN"))
						{
							if (MessageDispatcher.SharedListener != null)
							{
								MessageDispatcher.SharedListener.Receive(entries);
								MessageDispatcher.SharedListener = null;
								break;
							}
							MessageScreen screen = (MessageScreen)(object)vn.me.core.BaseCanvas.CurrentScreen;
							screen.ShowEntries(entries, screen.StatusText);
							break;
						}
						MessageScreen.DistributeEntries(entries);
						break;
					}
					case 2:
					case 5:
					{
						// Subs 2 and 5 report success with text 232 and failure with text 240.
						int success = message.b().readBoolean() ? 1 : 0;
						AlertBox.CloseIfPending();
						if (success != 0)
						{
							AlertBox.Show(GameMessageHub.GetText(232));
						}
						else
						{
							AlertBox.Show(GameMessageHub.GetText(240));
						}
						break;
					}
					}
					break;
				case 6:
				{
					switch ((sbyte)message.b().readByte())
					{
					case 1:
					{
						// Sub 1 switches BuddyScreen to mode 1 and hands the buddy list to
						// SharedListener if one is set. Unlike the chat list, it leaves the
						// listener in place.
						BuddyScreen.Mode = 1;
						AlertBox.CloseIfPending();
						int count = message.b().readInt();
						Vector buddies = new Vector();
						for (int i = 0; i < count; i++)
						{
							LazyImage buddy;
							(buddy = new LazyImage()).Id = message.b().readInt();
							buddy.Key = message.b().readUTF();
							buddy.Url = message.b().readUTF();
							buddy.IsReady = message.b().readBoolean();
							buddies.addElement((object)buddy);
						}
						if (MessageDispatcher.SharedListener != null)
						{
							MessageDispatcher.SharedListener.Receive(buddies);
						}
						return;
					}
					// Subs 3 and 12 read an id and a flag, close the popup, then fall through to
					// the shared alert after the switch, which reads one more string.
					case 3:
					case 12:
						message.b().readInt();
						message.b().readBoolean();
						((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).CloseActivePopup();
						break;
					case 7:
					{
						int buddyId = message.b().readInt();
						// A zero result shows text 292 as a modal alert. Otherwise text 293 is
						// shown, and the buddy is removed from the buddy screen if it is open.
						if ((sbyte)message.b().readByte() == 0)
						{
							AlertBox.ShowCommandDefault(GameMessageHub.GetText(292));
							AlertBox popup = GameScreen.ActivePopup;
							GameScreen.ActivePopup.Modal = true;
							popup.showing = true;
							return;
						}
						AlertBox.Show(GameMessageHub.GetText(293));
						if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"BUDDY_SCREEN"))
						{
							((BuddyScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).RemoveRecord(buddyId);
						}
						return;
					}
					case 14:
					{
						AlertBox.CloseIfPending();
						int ownerId;
						// Only the current player's pending list is rebuilt. Entries for another
						// owner are read and dropped, and the pending list is shown either way.
						if ((ownerId = message.b().readInt()) == GameState.CurrentPlayer.Id)
						{
							BuddyScreen.Pending.removeAllElements();
						}
						while (((global::java.io.FilterInputStream)message.b()).available() > 0)
						{
							LazyImage buddy;
							(buddy = new LazyImage()).Id = message.b().readInt();
							buddy.Key = message.b().readUTF();
							buddy.Url = message.b().readUTF();
							if (ownerId == GameState.CurrentPlayer.Id)
							{
								BuddyScreen.Pending.addElement((object)buddy);
							}
						}
						MenuHandler.ShowItemsScreen(BuddyScreen.Pending);
						return;
					}
					case 15:
						// Sub 15 with a zero byte shows the server text modally. Any other value
						// falls to the shared alert below, which reads its own string.
						if ((sbyte)message.b().readByte() == 0)
						{
							AlertBox.ShowCommandDefault(message.b().readUTF());
							AlertBox popup = GameScreen.ActivePopup;
							GameScreen.ActivePopup.Modal = true;
							popup.showing = true;
							return;
						}
						break;
					default:
						return;
					}
					// Reached only from subs 3 and 12 and from a nonzero sub 15. These messages
					// end with the text shown here.
					AlertBox.Show(message.b().readUTF());
					break;
				}
				case 7:
				{
					sbyte sub = (sbyte)message.b().readByte();
					if (sub == 1)
					{
						AlertBox.CloseIfPending();
						int count;
						// Rankings open only when the count is positive. All entries share one
						// icon loaded from "/common.dat" and use variant 1.
						if ((count = message.b().readInt()) > 0)
						{
							global::game.platform.IImage icon = ImageLoader.a("/common.dat", 22);
							Vector ranks = new Vector();
							for (int i = 0; i < count; i++)
							{
								ItemDefinition rank;
								(rank = new ItemDefinition()).Level = message.b().readInt();
								rank.Caption = message.b().readUTF();
								rank.Description = message.b().readUTF();
								rank.Variant = 1;
								rank.Image = icon;
								ranks.addElement((object)rank);
							}
							MenuHandler.Instance.ShowSelectableList((byte)2, -1, "Bảng xếp hạng", ranks, true, false, (MenuCommand)null, (MenuCommand)null, (MenuCommand)null);
						}
					}
					else if (sub == 2)
					{
						AlertBox.CloseIfPending();
						string title = message.b().readUTF();
						int count;
						// An empty list still opens the list screen, passing null entries.
						if ((count = message.b().readInt()) > 0)
						{
							Vector entries = new Vector();
							for (int i = 0; i < count; i++)
							{
								RemoteImage entry;
								(entry = new RemoteImage()).Id = message.b().readInt();
								entry.Name = message.b().readUTF();
								entry.Url = message.b().readUTF();
								entry.Title = message.b().readUTF();
								entries.addElement((object)entry);
							}
							MenuHandler.ShowListScreen(title, entries);
							break;
						}
						MenuHandler.ShowListScreen(title, (Vector)null);
					}
					break;
				}
				case 8:
					HandleItemPacket(message);
					break;
				case 9:
					HandleFarmPacket(message);
					break;
				case 10:
					HandleScenePacket(message);
					break;
				case 11:
					HandleBetPacket(message);
					break;
				case 15:
					HandleCatalogPacket(message);
					break;
				case 18:
				{
					// Group 18 forwards shop changes to the current shop screen when one is
					// showing. Sub 120 goes to HandleShopListPacket, which makes its own screen
					// checks.
					sbyte sub = (sbyte)message.b().readByte();
					if (sub == 92)
					{
						int shopId = message.b().readInt();
						if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"SHOP_SCREEN"))
						{
							((ShopScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).ResetInventory(shopId);
						}
					}
					else if (sub == 93)
					{
						int first = message.b().readInt();
						int second = message.b().readInt();
						int third = message.b().readInt();
						if (global::java.lang.String.instancehelper_equals(((GameScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).Title, (object)"SHOP_SCREEN"))
						{
							((ShopScreen)(object)vn.me.core.BaseCanvas.CurrentScreen).ReduceStock(first, second, third);
						}
					}
					else if (sub == 120)
					{
						HandleShopListPacket(message);
					}
					break;
				}
				case 19:
					HandleBattlePacket(message);
					break;
				}
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Maps tab index 0, 1 and 2 to sub 121, 122 and 123, the subs whose replies DispatchPacket
		/// puts into those tabs. Any other index falls back to 121. The request is group 3, the
		/// sub, then bytes 0 and 100.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendGameChoice(int i)
		{
			switch (i)
			{
			case 0:
				i = 121;
				break;
			case 1:
				i = 122;
				break;
			case 2:
				i = 123;
				break;
			default:
				i = 121;
				break;
			}
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(3);
				obj.c().writeByte(i);
				obj.c().writeByte(0);
				obj.c().writeByte(100);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Sends one group 2 message covering a whole list of ChunkHeader entries; a null or empty
		/// list sends nothing. The header passes 2 and the first entry's Index to a. Each entry
		/// then adds its Offset as a long, plus its Size as an int when that entry's Index is 84 or
		/// 85.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendBatchUpdates(Vector v)
		{
			if (v == null || v.isEmpty())
			{
				return;
			}
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.a(2);
				ChunkHeader obj2 = (ChunkHeader)(object)v.elementAt(0);
				obj.a(obj2.Index);
				for (int i = 0; i < v.size(); i++)
				{
					obj2 = (ChunkHeader)(object)v.elementAt(i);
					obj.c().writeLong(obj2.Offset);
					// The 84/85 test is made per entry, so in a mixed list only those entries add
					// a Size.
					if (obj2.Index == 84 || obj2.Index == 85)
					{
						obj.c().writeInt(obj2.Size);
					}
				}
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendLeaveRequest()
		{
			SendSimpleCommand((byte)93);
		}

		/// <summary>
		/// Group 3, sub 94 with two ints and a byte. The group 3, sub 94 reply handled in
		/// DispatchPacket announces the bought item.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendTargetedRequest(int i1, int i2, byte b)
		{
			int num = (sbyte)b;
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(3);
				obj.c().writeByte(94);
				obj.c().writeInt(i1);
				obj.c().writeInt(i2);
				obj.c().writeByte(num);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Asks for a group 27, kind 2 asset by id. The layout 1, 90, 27, 2, id is the same header
		/// DispatchPacket reads in group 1, sub 90 before storing the bytes with Assets.a.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendNodeRequest(int id)
		{
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(1);
				obj.c().writeByte(90);
				obj.c().writeByte(27);
				obj.c().writeByte(2);
				obj.c().writeInt(id);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendCancelAll()
		{
			SendSimpleCommand((byte)94);
		}

		/// <summary>
		/// Group 9, sub 29 with one int.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendRemoveRequest(int i)
		{
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(9);
				obj.c().writeByte(29);
				obj.c().writeInt(i);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 4, sub 4 with two ints in argument order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendPairRequest(int i1, int i2)
		{
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(4);
				obj.c().writeByte(4);
				obj.c().writeInt(i1);
				obj.c().writeInt(i2);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 4, sub 11 with no payload.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendRankRequest()
		{
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(4);
				obj.c().writeByte(11);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 9, sub 12 with an int and one byte; the byte goes through sbyte, but writeByte
		/// still keeps its low eight bits.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendChangeRequest(int i, byte b)
		{
			int num = (sbyte)b;
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(9);
				obj.c().writeByte(12);
				obj.c().writeInt(i);
				obj.c().writeByte(num);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 9, sub 17 with one int.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendSelectRequest(int i)
		{
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(9);
				obj.c().writeByte(17);
				obj.c().writeInt(i);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 9, sub 33 with three ints in argument order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendTripleRequest(int i1, int i2, int i3)
		{
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(9);
				obj.c().writeByte(33);
				obj.c().writeInt(i1);
				obj.c().writeInt(i2);
				obj.c().writeInt(i3);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 4, sub 2 with an int and one byte.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendSetState(int i, byte b)
		{
			int num = (sbyte)b;
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(4);
				obj.c().writeByte(2);
				obj.c().writeInt(i);
				obj.c().writeByte(num);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 4, sub 12 with two ints in argument order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendSwapRequest(int i1, int i2)
		{
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(4);
				obj.c().writeByte(12);
				obj.c().writeInt(i1);
				obj.c().writeInt(i2);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 4, sub 14 with two ints in argument order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendUpgradeRequest(int i1, int i2)
		{
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(4);
				obj.c().writeByte(14);
				obj.c().writeInt(i1);
				obj.c().writeInt(i2);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 19, sub 10 with two ints, the same group that HandleBattlePacket reads.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendSpendRequest(int i1, int i2)
		{
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(19);
				obj.c().writeByte(10);
				obj.c().writeInt(i1);
				obj.c().writeInt(i2);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 19, sub 11 with no payload. Incoming battle sub 11 carries the item list shown in
		/// the use dialog.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendClaimRequest()
		{
			MessageWriter obj = new MessageWriter(108);
			try
			{
				obj.c().writeByte(19);
				obj.c().writeByte(11);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Group 1, sub 2 with an int and a boolean, on a writer created with 122.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendFlagRequest(int i, bool b)
		{
			int num = (b ? 1 : 0);
			MessageWriter obj = new MessageWriter(122);
			try
			{
				obj.c().writeByte(1);
				obj.c().writeByte(2);
				obj.c().writeInt(i);
				obj.c().writeBoolean(num != 0);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			Outbox.a(obj);
			obj.d();
		}

		/// <summary>
		/// Stores the text as UTF-8 bytes in record 1 of store str1. Any java.lang.Exception from
		/// encoding or saving is swallowed, so a failed save gives the caller no signal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SaveStringRecord(string str1, string str2)
		{
			try
			{
				SaveRecord(str1, global::java.lang.String.instancehelper_getBytes(str2, "UTF-8"));
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Reads record 1 and decodes it as UTF-8, the encoding SaveStringRecord uses, returning
		/// null when nothing can be read. If UTF-8 decoding throws, it falls back to the platform
		/// default charset.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string LoadStringRecord(string str)
		{
			byte[] barr;
			if ((barr = ReadRecord(str)) == null)
			{
				return null;
			}
			try
			{
				return global::java.lang.String.newhelper(barr, "UTF-8");
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			// Reached only after UTF-8 decoding threw. This decode runs outside any catch.
			return global::java.lang.String.newhelper(barr);
		}

		/// <summary>
		/// Stores raw image bytes under "image_" plus the key; String.valueOf turns a null key into
		/// "image_null". Save failures are swallowed, and DeleteOtherRecords removes these stores.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SaveImageRecord(string str, byte[] barr)
		{
			try
			{
				SaveRecord(global::java.lang.String.instancehelper_concat("image_", global::java.lang.String.valueOf((object)str)), barr);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Reads the store SaveImageRecord writes for the same key and builds an image from all of
		/// its bytes, or returns null when nothing is stored. Errors from createImage are not
		/// caught here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::game.platform.IImage LoadImage(string str)
		{
			byte[] barr;
			if ((barr = ReadRecord(global::java.lang.String.instancehelper_concat("image_", global::java.lang.String.valueOf((object)str)))) == null)
			{
				return null;
			}
			return global::game.platform.DriverManager.imageFactory.createImage(barr, 0, barr.Length);
		}

		/// <summary>
		/// Deletes one store by name and swallows any java.lang.Exception, for example when the
		/// store does not exist.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DeleteRecord(string str)
		{
			try
			{
				global::game.platform.DriverManager.recordManager.deleteRecordStore(str);
			}
			catch (Exception ex)
			{
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
		}
	}
}
