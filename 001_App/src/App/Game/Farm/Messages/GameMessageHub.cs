/*
 * Holds three jobs on one class: a static table that turns numeric text ids into fixed display
 * strings, a set of static senders that each build an outgoing message, and a parser for incoming
 * server messages that opens dialogs, lists and menus. Every sender follows the same order: create
 * a MessageWriter with 108, write two leading codes and then its payload, pass the message to
 * GameClient.Outbox.a, and in most cases call d on it afterwards. The two leading codes written on
 * the way out match the group and type pair that HandleServerMessage reads first on the way in. A
 * GameMessageHub instance is used only for Draw, which places one of two images at a fixed offset.
 */
using java.lang;
using java.util;
using App.Client;
using App.Contacts.Items;
using App.Dialogs;
using App.Game.Views;
using App.Me.Messaging;
using vn.me.Callbacks;
using vn.me.Ui;

namespace App.Game.Farm.Messages
{
	/// <summary>
	/// Mixes per-instance drawing state with stateless static helpers, so the static methods need
	/// no instance and share no fields with Draw.
	/// </summary>
	public sealed class GameMessageHub : java.lang.Object
	{
		/// <summary>
		/// Set only by the constructor and used by Draw, where direction 0 negates it to place the
		/// mirrored image.
		/// </summary>
		private int offsetX;

		private int offsetY;

		/// <summary>
		/// Never assigned in this class, so the caller must set it before Draw is called with any
		/// direction other than 0.
		/// </summary>
		public game.platform.IImage image;

		/// <summary>
		/// Drawn only when the direction is 0, and its width feeds the x position, so it must be
		/// assigned before such a call or getWidth throws.
		/// </summary>
		public game.platform.IImage mirroredImage;

		/// <summary>
		/// Maps an id to a fixed string through a single switch, with no caching and no shared
		/// state, so it is safe to call repeatedly. Ids that have no case fall back to their
		/// decimal digits.
		/// </summary>
		public static string GetText(int id)
		{
			string result;
			// The case order does not matter in C#, so the default placed among the cases below
			// still applies only to ids that match no case.
			switch (id)
			{
			case 0:
				result = "Giá";
				break;
			case 1:
				result = "Loại";
				break;
			case 2:
				result = "lần";
				break;
			case 3:
				result = "Thu hoạch";
				break;
			case 4:
				result = "Sản lượng";
				break;
			case 5:
				result = "Sinh trưởng trong";
				break;
			case 6:
				result = "Tái sinh trưởng trong";
				break;
			case 7:
				result = "Giá bán mỗi đơn vị";
				break;
			case 8:
				result = "Tổng thóc thu về";
				break;
			case 9:
				result = "Số lượng";
				break;
			case 10:
				result = "Chọn";
				break;
			case 11:
				result = "Đóng";
				break;
			case 12:
				result = "Nhấn phím 5 để tiếp tục";
				break;
			case 13:
				result = "Đăng nhập";
				break;
			case 14:
				result = "Đăng ký";
				break;
			case 15:
				result = "Thoát";
				break;
			case 16:
				result = "Tên";
				break;
			case 17:
				result = "Mật khẩu";
				break;
			case 18:
				result = "Nhập lại";
				break;
			case 19:
				result = "m.khẩu";
				break;
			case 20:
				result = "Công cụ";
				break;
			case 21:
				result = "Cửa hàng";
				break;
			case 22:
				result = "Nhà kho";
				break;
			case 23:
				result = "Bạn bè tôi";
				break;
			case 24:
				result = "Hướng dẫn";
				break;
			case 25:
				result = "Tiền trang";
				break;
			case 26:
				result = "";
				break;
			case 27:
				result = "Xem";
				break;
			case 28:
				result = "Mua";
				break;
			case 29:
				result = "Không có vật dụng trong kho";
				break;
			case 30:
				result = "Các vật dụng trong kho";
				break;
			case 31:
				result = "Tổng giá trị";
				break;
			case 32:
				result = "Bán";
				break;
			case 33:
				result = "Bán tất cả";
				break;
			case 34:
				// This case returns the same text as id 9. Several other pairs also share text,
				// such as 83 and 185, 145 and 151, 55 and 177, and 110 and 498.
				result = "Số lượng";
				break;
			case 35:
				result = "Số lượng bán";
				break;
			case 36:
				result = "Xóa";
				break;
			case 37:
				result = "Menu";
				break;
			case 38:
				result = "Bạn từ iWin";
				break;
			case 39:
				result = "Bạn của tôi";
				break;
			case 40:
				result = "Mời chơi";
				break;
			case 41:
				result = "Top người chơi";
				break;
			case 42:
				result = "Kết nối thất bại. Xin kiểm tra cấu hình WiFi/GPRS";
				break;
			case 43:
				result = "Mất kết nối";
				break;
			case 44:
				result = "Thông tin tài khoản hoặc mật khẩu không chính xác";
				break;
			case 45:
				result = "Trộm";
				break;
			case 46:
				result = "Thôi";
				break;
			case 47:
				result = "Có";
				break;
			case 48:
				result = "Xin chờ giây lát...";
				break;
			case 49:
				result = "Giao dịch thành công.";
				break;
			case 50:
				result = "Giao dịch thất bại.";
				break;
			case 51:
				result = "Túi đồ rỗng, vào cửa hàng để mua.";
				break;
			case 52:
				result = "Đang kết nối...";
				break;
			case 53:
				result = "Thăm bạn";
				break;
			case 54:
				result = "Kết bạn";
				break;
			case 55:
				result = "Không";
				break;
			case 56:
				result = "Tặng game";
				break;
			case 57:
				result = "Cấp";
				break;
			case 58:
				result = "Kết bạn với";
				break;
			case 59:
				result = "OK";
				break;
			case 60:
				result = "Trở về";
				break;
			case 61:
				result = "Giới thiệu vFarm";
				break;
			case 62:
				result = "Đổi m.khẩu";
				break;
			case 63:
				result = "Thông tin";
				break;
			case 64:
				result = "Đang tải dữ liệu...";
				break;
			case 65:
				result = "Nhắn tin";
				break;
			case 66:
				result = "Gửi";
				break;
			case 67:
				result = "Trả lời";
				break;
			case 68:
				result = "Gọi hỗ trợ";
				break;
			case 69:
				result = "C.năng khác";
				break;
			case 70:
				result = "Tặng quà";
				break;
			case 71:
				result = "Thị trường";
				break;
			case 72:
				result = "Bản thân";
				break;
			// This is the fallback for gaps and out-of-range ids. For example, 73, 82, 137, 400,
			// 579 and -1 have no case, so GetText(73) returns "73" and GetText(-1) returns "-1".
			default:
				result = Integer.toString(id);
				break;
			case 74:
				result = "Đổi avatar";
				break;
			case 75:
				result = "Bạn đề nghị";
				break;
			case 76:
				result = "Chat";
				break;
			case 77:
				result = "Tìm kiếm";
				break;
			case 78:
				result = "Tạo thức ăn";
				break;
			case 79:
				result = "Xem t.tin";
				break;
			case 80:
				result = "+";
				break;
			case 81:
				result = "-";
				break;
			case 83:
				result = "Cửa hàng thực phẩm";
				break;
			case 84:
				result = "thóc";
				break;
			case 85:
				result = "Quan sát";
				break;
			case 86:
				result = "Bạn muốn thoát?";
				break;
			case 87:
				result = "Không có gì để thu hoạch.";
				break;
			case 88:
				result = "Sản phẩm của con thú này sẽ mất nếu không thu hoạch trước. Bạn thực sự muốn bán con thú này với giá ";
				break;
			case 89:
				result = "Bán con thú này với giá ";
				break;
			case 90:
				result = "Cho ăn ";
				break;
			case 91:
				result = "Sức khỏe: ";
				break;
			case 92:
				result = "Kháng bệnh: ";
				break;
			case 93:
				result = "Năng lượng: ";
				break;
			case 94:
				result = "Tuổi: ";
				break;
			case 95:
				result = "Giá bán: ";
				break;
			case 96:
				result = " 1 lần ";
				break;
			case 97:
				result = "Nhu cầu: ";
				break;
			case 98:
				result = "Bệnh: ";
				break;
			case 99:
				result = "Chúc mừng, cấp độ của bạn hiện giờ là ";
				break;
			case 100:
				result = "Không có bệnh.";
				break;
			case 101:
				result = "Cho uống thuốc?";
				break;
			case 102:
				result = "Cho uống thuốc? Tốn ";
				break;
			case 103:
				result = "Cho ăn thức ăn thường?";
				break;
			case 104:
				result = "thành công";
				break;
			case 105:
				result = "Bạn muốn trở về nông trại của mình?";
				break;
			case 106:
				result = "Mua ô đất";
				break;
			case 107:
				result = "Giá tiền: ";
				break;
			case 108:
				result = "Cấp yêu cầu: ";
				break;
			case 109:
				result = "Cây trong ô này sẽ mất vĩnh viễn, bạn có chắc muốn tiếp tục?";
				break;
			case 110:
				result = "Bạn không thể diệt sâu/cỏ bạn đã thả";
				break;
			case 111:
				result = "Cây chưa đến giai đoạn thu hoạch";
				break;
			case 112:
				result = "Bạn không thể thả sâu vào cây ở giai đoạn này";
				break;
			case 113:
				result = "Bạn đã thả sâu 3 lần ở giai đoạn này rồi";
				break;
			case 114:
				result = "Bạn không thể thả cỏ vào cây ở giai đoạn thu hoạch";
				break;
			case 115:
				result = "Bạn đã thả cỏ 3 lần ở giai đoạn này rồi";
				break;
			case 116:
				result = "Bạn không thể trộm 2 lần trên cùng một cây";
				break;
			case 117:
				result = "Mảnh đất này đã có cây";
				break;
			case 118:
				result = "g.doan 4 (10000/10000)";
				break;
			case 119:
				result = "Bị trộm";
				break;
			case 120:
				result = "(";
				break;
			case 121:
				result = ")";
				break;
			case 122:
				result = "Tôi trộm ";
				break;
			case 123:
				result = " đến khi thu hoạch";
				break;
			case 124:
				result = " đến giai đoạn ";
				break;
			case 125:
				result = "Sức sống ";
				break;
			case 126:
				result = "Cửa hàng hạt giống";
				break;
			case 127:
				result = "Cửa hàng hoa";
				break;
			case 128:
				result = "Cửa hàng phân bón";
				break;
			case 129:
				result = "Cửa hàng Avatar";
				break;
			case 130:
				result = "Đang kết nối";
				break;
			case 131:
				result = "Xin chờ";
				break;
			case 132:
				result = "Mua avatar thành công";
				break;
			case 133:
				result = "Đã tạo ";
				break;
			case 134:
				result = " đơn vị thức ăn.";
				break;
			case 135:
				result = "Thức ăn thường";
				break;
			case 136:
				result = "Thuốc";
				break;
			case 138:
				result = "Túi đồ rỗng. Vào cửa hàng?";
				break;
			case 140:
				result = "Vào";
				break;
			case 141:
				result = "h";
				break;
			case 142:
				result = "ph";
				break;
			case 143:
				result = "(TGST giảm nếu nhiều bạn)";
				break;
			case 144:
				result = "%";
				break;
			case 145:
				result = "Cấp độ yêu cầu: ";
				break;
			case 146:
				result = "Sản phẩm: ";
				break;
			case 147:
				result = "Thời gian sống: ";
				break;
			case 148:
				result = "Thời gian t.thành: ";
				break;
			case 149:
				result = "Thời gian cho s.phẩm: ";
				break;
			case 150:
				result = "Giá bán lại: ";
				break;
			case 151:
				result = "Cấp độ yêu cầu: ";
				break;
			case 152:
				result = "Chứa: ";
				break;
			case 153:
				result = "Nhập số lượng";
				break;
			case 154:
				result = "Thao tác";
				break;
			case 155:
				result = "Tổng thóc thu về: ";
				break;
			case 156:
				result = "Nâng cấp để kho có thể chứa nhiều nông sản hơn.";
				break;
			case 157:
				result = "Sức chứa: ";
				break;
			case 158:
				result = "  -Giá tiền: ";
				break;
			case 159:
				result = "  -Cấp độ yêu cầu: ";
				break;
			case 160:
				result = "  -Số hàng xóm yêu cầu: ";
				break;
			case 161:
				result = "Nâng cấp kho";
				break;
			case 162:
				result = "Xin chờ.";
				break;
			case 163:
				result = "Xin chờ..";
				break;
			case 164:
				result = "Xin chờ...";
				break;
			case 165:
				result = "ng";
				break;
			case 166:
				result = "Tin nhắn";
				break;
			case 167:
				result = "Cập nhật";
				break;
			case 168:
				result = "Nhập nick của người bạn muốn mời làm hàng xóm";
				break;
			case 169:
				result = "Xóa bạn";
				break;
			case 170:
				result = "khỏi danh sách bạn bè";
				break;
			case 171:
				result = "Chọn bạn để tặng";
				break;
			case 176:
				result = "Cảm xúc";
				break;
			case 177:
				result = "Không";
				break;
			case 178:
				result = "Xóa tất cả";
				break;
			case 179:
				result = "Xóa tất cả yêu cầu kết bạn?";
				break;
			case 180:
				result = "Xóa tất cả thông tin?";
				break;
			case 181:
				result = "Chỉ xem t.nhắn từ b.bè.";
				break;
			case 182:
				result = "Xem tất cả t.nhắn.";
				break;
			case 183:
				result = "Túi đồ";
				break;
			case 184:
				result = "Cửa hàng thú";
				break;
			case 185:
				result = "Cửa hàng thực phẩm";
				break;
			case 186:
				result = "Avatar Của Tôi";
				break;
			case 187:
				result = "Hoặc soạn tin nhắn ";
				break;
			case 188:
				result = " Gửi tới ";
				break;
			case 189:
				// Ids 189 through 195 return short lowercase ASCII words rather than sentences,
				// unlike the ids around them.
				result = "friendScr";
				break;
			case 190:
				result = "friendPanel";
				break;
			case 191:
				result = "plant";
				break;
			case 192:
				result = "at";
				break;
			case 193:
				result = "icon";
				break;
			case 194:
				result = "animal";
				break;
			case 195:
				result = "animalicon";
				break;
			case 196:
				result = "muốn kết bạn với bạn";
				break;
			case 197:
				result = "Trộm cắp: ";
				break;
			case 198:
				result = "Tốt bụng: ";
				break;
			case 199:
				result = "Danh vọng: ";
				break;
			case 200:
				result = " điểm.";
				break;
			case 201:
				result = " muốn trở thành hàng xóm của bạn, bạn có đồng ý không?";
				break;
			case 202:
				result = "Không có tin nhắn";
				break;
			case 203:
				result = "Bạn có muốn từ chối tự động các yêu cầu tiếp theo từ ";
				break;
			case 204:
				result = "Tặng ";
				break;
			case 205:
				result = " cho ";
				break;
			case 207:
				result = "Đang gửi tin ...";
				break;
			case 208:
				result = "Không hỗ trợ phương thức này.";
				break;
			case 209:
				result = "Nạp thóc";
				break;
			case 210:
				result = "Đã nạp tiền xong. Xin chờ tin nhắn xác nhận. Lưu ý bạn chỉ nạp được 3 lần trong 5 phút.";
				break;
			case 211:
				result = "Không thể gởi tin nhắn nạp tiền. Xin kiểm tra tiền và thử khởi động lại game.";
				break;
			case 212:
				result = "Nam";
				break;
			case 213:
				result = "Nữ";
				break;
			case 214:
				result = "Thử";
				break;
			case 215:
				result = "Bạn không thể mua đồ của người khác giới.";
				break;
			case 216:
				result = " với giá ";
				break;
			case 217:
				result = "Bạn không thể mặc đồ của người khác giới.";
				break;
			case 218:
				result = "Thùng đồ";
				break;
			case 219:
				result = "Quần áo";
				break;
			case 220:
				result = "Tóc";
				break;
			case 221:
				result = "Mỹ viện";
				break;
			case 222:
				result = "Kinh nghiệm: ";
				break;
			case 223:
				result = "Bạn đã thử";
				break;
			case 224:
				result = "Tổng cộng: ";
				break;
			case 225:
				result = "Bạn có muốn mua không?";
				break;
			case 226:
				result = "Quay lại";
				break;
			case 228:
				result = "Chọn nhân vật";
				break;
			case 229:
				result = "Góp ý";
				break;
			case 230:
				result = "Bật/tắt chat";
				break;
			case 231:
				result = "Xóa dữ liệu";
				break;
			case 232:
				result = "Đã gửi tin nhắn thành công.";
				break;
			case 233:
				result = "Mật khẩu nhập không đúng, vui lòng nhập lại";
				break;
			case 234:
				result = "Nhập mật khẩu hiện tại: ";
				break;
			case 235:
				result = "Nhập mật khẩu mới: ";
				break;
			case 236:
				result = "Đổi Mật Khẩu";
				break;
			case 237:
				result = "Chức năng nhận chat đang bật, bạn có muốn tắt để không nhận tin nhắn nữa?";
				break;
			case 238:
				result = "Chức năng nhận chat đang tắt, bạn có muốn bật để nhận tin nhắn khi online?";
				break;
			case 239:
				result = "Đã xóa dữ liệu lưu trữ.";
				break;
			case 240:
				result = "Gửi tin nhắn thất bại.";
				break;
			case 241:
				result = "Sau";
				break;
			case 242:
				result = "Trước";
				break;
			case 243:
				result = "Nhập tên nhân vật";
				break;
			case 244:
				result = "Tên nhân vật không được ngắn hơn 6 ký tự";
				break;
			case 245:
				result = "Đồng ý";
				break;
			case 246:
				result = "Hộp thư";
				break;
			case 247:
				result = "Tùy chọn";
				break;
			case 248:
				result = "Đuổi";
				break;
			case 249:
				result = "Bạn thân";
				break;
			case 250:
				result = "Nạp";
				break;
			case 251:
				result = "gold";
				break;
			case 252:
				result = "Bạn phải có 1 mã số để nạp.";
				break;
			case 253:
				result = "Bạn phải có thẻ cào có 2 mã số để nạp.";
				break;
			case 254:
				result = "Cất";
				break;
			case 255:
				result = "Dùng";
				break;
			case 256:
				result = "Xem trước";
				break;
			case 257:
				result = "Bạn có muốn lưu không?";
				break;
			case 258:
				result = "Xóa khỏi nhóm";
				break;
			case 259:
				result = "Làm tóc nam";
				break;
			case 260:
				result = "Làm tóc nữ";
				break;
			case 261:
				result = "Thời trang nam";
				break;
			case 262:
				result = "Thời trang nữ";
				break;
			case 263:
				result = "Giày thời trang";
				break;
			case 264:
				result = "Vật phẩm";
				break;
			case 265:
				result = "Lưu ý: đồ khác phái";
				break;
			case 266:
				result = "Nhập tên bạn muốn thêm";
				break;
			case 267:
				result = "Bạn có chắc muốn xóa";
				break;
			case 268:
				result = "Trò chuyện";
				break;
			case 269:
				result = "Lời mời";
				break;
			case 270:
				result = "Đang chờ kết bạn";
				break;
			case 271:
				result = "Trang";
				break;
			case 272:
				result = "Không thể đổi password, xin kiểm tra thông tin và thử lại sau.";
				break;
			case 273:
				result = "Chọn tất cả";
				break;
			case 274:
				result = "Tin tức";
				break;
			case 275:
				result = "Yêu cầu kết bạn";
				break;
			case 276:
				result = "Thông báo";
				break;
			case 277:
				result = "Cộng đồng";
				break;
			case 278:
				result = "Nhật ký";
				break;
			case 279:
				result = "Quà tặng";
				break;
			case 280:
				result = "Danh sách bạn bè";
				break;
			case 281:
				result = "Bỏ chọn";
				break;
			case 282:
				result = "Đánh dấu";
				break;
			case 283:
				result = "Hệ thống";
				break;
			case 284:
				result = "Mua sắm..";
				break;
			case 285:
				result = "Shop thời trang";
				break;
			case 286:
				result = "Shop trang trí";
				break;
			case 287:
				result = "Shop vật phẩm";
				break;
			case 288:
				result = "Mạng xã hội";
				break;
			case 289:
				result = "g.đoạn";
				break;
			case 290:
				result = "s.trưởng";
				break;
			case 291:
				result = "đ/phút";
				break;
			case 292:
				result = "Xóa bạn thất bại";
				break;
			case 293:
				result = "Xóa bạn thành công";
				break;
			case 294:
				result = "Tải phiên bản mới";
				break;
			case 295:
				result = "Chưa có phiên bản mới";
				break;
			case 296:
				result = "Nhập đầy đủ các ô!";
				break;
			case 297:
				result = "Không hỗ trợ chụp hình từ thiết bị này.";
				break;
			case 298:
				result = "Chụp";
				break;
			case 299:
				result = "Không thể truy cập máy chụp hình";
				break;
			case 300:
				result = "Có lỗi khi mở máy hình. Vui lòng kiểm tra máy ảnh đã được mở nắp đậy chưa.";
				break;
			case 301:
				result = "Không thể chụp hình.";
				break;
			case 302:
				result = "Tải";
				break;
			case 303:
				result = "Bộ phận chăm sóc khách hàng.";
				break;
			case 304:
				result = "Sử dụng";
				break;
			case 305:
				result = "Sửa chữa";
				break;
			case 306:
				result = "Gia hạn";
				break;
			case 307:
				result = "Nhiệm vụ";
				break;
			case 308:
				result = "Hạt";
				break;
			case 309:
				result = "Cây";
				break;
			case 310:
				result = "Chức năng..";
				break;
			case 311:
				result = "Chọn nhanh";
				break;
			case 312:
				result = "Xóa tin nhắn";
				break;
			case 313:
				result = "Từ chối";
				break;
			case 314:
				result = "Điều chỉnh";
				break;
			case 315:
				result = "Tiếp";
				break;
			case 316:
				result = "Điện thoại";
				break;
			case 317:
				result = "Độ bền";
				break;
			case 318:
				result = "Vĩnh viễn";
				break;
			case 319:
				result = "Về nhà";
				break;
			case 320:
				result = "Trồng trọt";
				break;
			case 321:
				result = "Chăn nuôi";
				break;
			case 322:
				result = "Làng xóm";
				break;
			case 323:
				result = "Bảng xếp hạng";
				break;
			case 325:
				result = "Bạn muốn trở về nhà của mình?";
				break;
			case 326:
				result = "Giỏ cá";
				break;
			case 327:
				result = "Thăm nhà";
				break;
			case 328:
				result = "Thăm nông trại";
				break;
			case 329:
				result = "Thăm chuồng trại";
				break;
			case 351:
				result = "Thanh toán";
				break;
			case 352:
				result = "Phái";
				break;
			case 353:
				result = "Hạn sử dụng";
				break;
			case 354:
				result = "Mô tả";
				break;
			case 355:
				result = "Tính năng này đang được xây dựng";
				break;
			case 356:
				result = "Giỏ cá đang rỗng";
				break;
			case 498:
				result = "Bạn không thể diệt sâu/cỏ bạn đã thả";
				break;
			case 499:
				result = "Chân thành cảm ơn sự góp ý của bạn";
				break;
			case 500:
				result = "Khóc";
				break;
			case 501:
				result = "Bờ sông";
				break;
			case 502:
				result = "Cười";
				break;
			case 503:
				result = "Giận";
				break;
			case 504:
				result = "Hôn";
				break;
			case 505:
				result = "Đánh";
				break;
			case 506:
				result = "Nhập câu trả lời";
				break;
			case 507:
				result = "Chọn khu vực";
				break;
			case 508:
				result = "Đến khu vực";
				break;
			case 509:
				result = "Khu vực";
				break;
			case 510:
				result = "T.Tin khu vực";
				break;
			case 511:
				result = "Chọc tức";
				break;
			case 512:
				result = "Thách đấu";
				break;
			case 513:
				result = "Danh sách rỗng";
				break;
			case 514:
				result = "Nhà Bá hộ Tèo";
				break;
			case 515:
				result = "Khu chăn trâu";
				break;
			case 516:
				result = "Nói chuyện";
				break;
			case 517:
				result = "Nhận thưởng";
				break;
			case 518:
				result = "Hành động";
				break;
			case 519:
				result = "Nhờ vả";
				break;
			case 520:
				result = "Tổ đội";
				break;
			case 521:
				result = "Hủy tổ đội";
				break;
			case 522:
				result = "Bến thuyền";
				break;
			case 523:
				result = "Bắt đầu";
				break;
			case 524:
				result = "Đặt cược";
				break;
			case 525:
				result = "Bạn chưa đặt cược";
				break;
			case 526:
				result = "Vòng quay may mắn";
				break;
			case 527:
				result = "Đặt tiền cược";
				break;
			case 528:
				result = "Thắng";
				break;
			case 529:
				result = "Hòa";
				break;
			case 530:
				result = "Thua";
				break;
			case 531:
				result = "Chợ đầu mối";
				break;
			case 532:
				result = "ông Năm nổ";
				break;
			case 533:
				result = "Mua hàng";
				break;
			case 534:
				result = "Tiếp tục";
				break;
			case 535:
				result = "Thời trang";
				break;
			case 536:
				result = "Cho thuê";
				break;
			case 537:
				result = "Thuê sạp";
				break;
			case 538:
				result = "Định giá";
				break;
			case 539:
				result = "Định giá sản phẩm";
				break;
			case 540:
				result = "Cửa hàng của ";
				break;
			case 541:
				result = "Không có vật phẩm";
				break;
			case 542:
				result = "Quản lý";
				break;
			case 543:
				result = "Bạn phải về nhà để mở túi đồ này";
				break;
			case 544:
				result = "Chưa chọn vật phẩm";
				break;
			case 545:
				result = "Hoàn tất";
				break;
			case 546:
				result = "Đặt tên cửa hàng";
				break;
			case 547:
				result = "Lưu ý: đây là vật liệu";
				break;
			case 548:
				result = "Gửi phản hồi";
				break;
			case 549:
				result = "Cửa hàng thú nuôi";
				break;
			case 550:
				result = "Thú nuôi";
				break;
			case 551:
				result = "Người chơi";
				break;
			case 552:
				result = "Gửi t.nhắn";
				break;
			case 553:
				result = "Chat c.cộng";
				break;
			case 554:
				result = "Nông trại";
				break;
			case 555:
				result = "Kênh chat c.cộng";
				break;
			case 556:
				result = "Kênh khu vực";
				break;
			case 557:
				result = "Giống";
				break;
			case 558:
				result = "Cái";
				break;
			case 559:
				result = "Đực";
				break;
			case 560:
				result = "Đói bụng";
				break;
			case 561:
				result = "Trọng lượng";
				break;
			case 562:
				result = "Tuổi thọ";
				break;
			case 563:
				result = "Chuồng gà";
				break;
			case 564:
				result = "Chuồng heo";
				break;
			case 565:
				result = "Chuồng bò";
				break;
			case 566:
				result = "Shop bờ sông";
				break;
			case 567:
				result = "Cung cấp";
				break;
			case 568:
				result = "Bạn không thể vào kho vật phẩm của người khác";
				break;
			case 569:
				result = "Đóng hộp";
				break;
			case 570:
				result = "Đóng chai";
				break;
			case 571:
				result = "Đóng thùng";
				break;
			case 572:
				result = "Lỗi số lượng";
				break;
			case 573:
				result = "Kênh";
				break;
			case 574:
				result = "Mở cửa chuồng";
				break;
			case 575:
				result = "Đóng cửa chuồng";
				break;
			case 576:
				result = "Chuồng thú";
				break;
			case 577:
				result = "Tổ trứng";
				break;
			case 578:
				result = "Bạn muốn thuê sạp hàng này?";
				break;
			}
			return result;
		}

		/// <summary>
		/// Stores the drawing offsets. The images are not loaded here and must be assigned to the
		/// public fields afterwards.
		/// </summary>
		public GameMessageHub(int x, int y)
		{
			offsetX = x;
			offsetY = y;
		}

		/// <summary>
		/// Writes codes 8 and 5 through a, then the id through b. The message goes to the outbox
		/// and d is called on it afterwards.
		/// </summary>
		public static void SendCropAction(int id)
		{
			MessageWriter message = new MessageWriter(108);
			message.a(8);
			message.a(5);
			message.b(id);
			GameClient.Outbox.a(message);
			message.d();
		}

		/// <summary>
		/// Writes codes 5 and 2, then an int and a UTF string, through the object that c returns.
		/// </summary>
		public static void SendIdAndName(int id, string name)
		{
			MessageWriter message = new MessageWriter(108);
			try
			{
				message.c().writeByte(5);
				message.c().writeByte(2);
				message.c().writeInt(id);
				message.c().writeUTF(name);
			}
			catch (java.io.IOException)
			{
			}
			// An IOException thrown while writing is swallowed above, so the message is still
			// handed on with whatever part was written.
			GameClient.Outbox.a(message);
			message.d();
		}

		/// <summary>
		/// Has the same layout as SendIdAndName, except that the second code is 5 and both payload
		/// fields are UTF strings.
		/// </summary>
		public static void SendStringPair(string first, string second)
		{
			MessageWriter message = new MessageWriter(108);
			try
			{
				message.c().writeByte(5);
				message.c().writeByte(5);
				message.c().writeUTF(first);
				message.c().writeUTF(second);
			}
			catch (java.io.IOException)
			{
			}
			GameClient.Outbox.a(message);
			message.d();
		}

		/// <summary>
		/// Sends codes 6 and 1, then itemId, quantity and the constant 21, all through b.
		/// </summary>
		public static void SendQuantityRequest(int itemId, int quantity)
		{
			// Negative quantities send nothing at all. Zero still sends, so a quantity of 0 goes
			// out and -1 is dropped silently.
			if (quantity >= 0)
			{
				MessageWriter message = new MessageWriter(108);
				message.a(6);
				message.a(1);
				message.b(itemId);
				message.b(quantity);
				message.b(21);
				GameClient.Outbox.a(message);
				message.d();
			}
		}

		/// <summary>
		/// Writes codes 6 and 12 and then the name. Any exception, not just an IOException, is
		/// caught, and the message is still handed on.
		/// </summary>
		public static void SendNameRequest(string name)
		{
			MessageWriter message = new MessageWriter(108);
			try
			{
				message.c().writeByte(6);
				message.c().writeByte(12);
				message.c().writeUTF(name);
			}
			catch (System.Exception)
			{
			}
			GameClient.Outbox.a(message);
			message.d();
		}

		/// <summary>
		/// Carries no payload beyond the two codes 6 and 14.
		/// </summary>
		public static void SendPing()
		{
			MessageWriter message = new MessageWriter(108);
			message.a(6);
			message.a(14);
			GameClient.Outbox.a(message);
			message.d();
		}

		/// <summary>
		/// Writes codes 8 and 10, then the target id through b.
		/// </summary>
		public static void SendTargetId(int targetId)
		{
			MessageWriter message = new MessageWriter(108);
			message.a(8);
			message.a(10);
			message.b(targetId);
			GameClient.Outbox.a(message);
			message.d();
		}

		/// <summary>
		/// Draws at the stored offset. Direction 0 selects the mirrored image, and every other
		/// value selects the normal one.
		/// </summary>
		public void Draw(int direction)
		{
			// Direction 0 draws the mirrored image so that it ends at -offsetX. For example,
			// offsetX 10 with a 30-pixel-wide mirrored image gives x = -10 - 30 = -40, while the y
			// position stays at offsetY.
			if (direction == 0)
			{
				vn.me.core.BaseCanvas.Graphics.drawImage(mirroredImage, -offsetX - mirroredImage.getWidth(), offsetY, 20);
				return;
			}
			// Any nonzero direction, including negative values, takes this branch and uses the
			// unmirrored image at (offsetX, offsetY).
			vn.me.core.BaseCanvas.Graphics.drawImage(image, offsetX, offsetY, 20);
		}

		/// <summary>
		/// Writes codes 8 and 8 and one int through c. The message is handed to the outbox here,
		/// but d is not called on it afterwards.
		/// </summary>
		public static void SendIntRequest(int value)
		{
			MessageWriter message = new MessageWriter(108);
			try
			{
				message.c().writeByte(8);
				message.c().writeByte(8);
				message.c().writeInt(value);
			}
			catch (System.Exception)
			{
			}
			GameClient.Outbox.a(message);
		}

		/// <summary>
		/// Delegates to SendSubCommand with code 120, which lies in the 0 to 127 range and so keeps
		/// its value after the signed cast.
		/// </summary>
		public static void SendHeartbeat()
		{
			SendSubCommand((byte)120);
		}

		/// <summary>
		/// Shared by the one-byte senders under leading code 18. It writes only the given sub-code
		/// and no other payload.
		/// </summary>
		private static void SendSubCommand(byte code)
		{
			// The byte is reinterpreted as signed before writing. Values from 0 to 127 are
			// unchanged, while 200 would become -56, so the same low eight bits are kept.
			int value = (sbyte)code;
			MessageWriter message = new MessageWriter(108);
			try
			{
				message.c().writeByte(18);
				message.c().writeByte(value);
			}
			catch (System.Exception)
			{
			}
			GameClient.Outbox.a(message);
			message.d();
		}

		/// <summary>
		/// Reads a group byte and a type byte, then branches. Group 1 covers types 1, 5, 9 and 15,
		/// and group 2 covers types 3 and 4. Any other group or type is ignored. Every read or
		/// build failure is caught, so a malformed message opens nothing and raises nothing to the
		/// caller.
		/// </summary>
		public static void HandleServerMessage(MessageWriter message)
		{
			int group;
			int type;
			try
			{
				// Both header bytes are cast to sbyte, so a group or type byte above 127 reads as
				// negative and matches no branch.
				group = (sbyte)message.b().readByte();
				type = (sbyte)message.b().readByte();
				// The group 1 branch always returns when it finishes, so group 1 messages never
				// reach the group 2 handling below.
				if (group == 1)
				{
					if (type == 1)
					{
						// Runs before any payload field is read, so an existing pending alert is
						// closed even if a later read fails and no new box appears.
						App.Me.Screens.AlertBox.CloseIfPending();
						int pageId = message.b().readInt();
						int modal = (sbyte)message.b().readByte();
						string text = message.b().readUTF();
						MenuCommand.StaticInit();
						// Builds the two choices from text ids 245 and 177. Each choice carries
						// the same pageId, one through a LockPageHandler and the other through an
						// UnlockPageHandler.
						MenuCommand accept = new MenuCommand(GetText(245), (IDataCallback)new LockPageHandler(pageId));
						MenuCommand.StaticInit();
						MenuCommand decline = new MenuCommand(GetText(177), (IDataCallback)new UnlockPageHandler(pageId));
						App.Me.Screens.MessageBox.EnsureAssetsLoaded();
						App.Me.Screens.MessageBox box = new App.Me.Screens.MessageBox(text, (MenuCommand)null, accept, decline, 0);
						// Any nonzero flag byte makes the box modal and sets showing before
						// Activate. A zero byte leaves both settings at their defaults.
						if (modal != 0)
						{
							box.Modal = true;
							box.showing = true;
						}
						box.Activate(false);
					}
					else if (type == 5)
					{
						// The field order must match the server exactly: listId, the multi-select
						// byte, the closable byte, the title, the count, and then count records.
						// Each record is an int, five UTF strings and a byte, in the order
						// assigned below.
						int listId = message.b().readInt();
						int multiSelect = (sbyte)message.b().readByte();
						int closable = (sbyte)message.b().readByte();
						string title = message.b().readUTF();
						int count = message.b().readInt();
						java.util.Vector items = new java.util.Vector();
						// A zero or negative count runs no iterations and shows an empty list. A
						// count larger than the data causes a read to fail, the exception is
						// caught, and no list is shown.
						for (int index = 0; index < count; index++)
						{
							ItemDefinition item = new ItemDefinition();
							item.Level = message.b().readInt();
							item.Caption = message.b().readUTF();
							item.Description = message.b().readUTF();
							item.IconName = message.b().readUTF();
							item.SelectedIconName = message.b().readUTF();
							item.Variant = (byte)(sbyte)message.b().readByte();
							item.Tag = message.b().readUTF();
							items.addElement(item);
						}
						MenuHandler.Instance.ShowSelectableList((byte)1, listId, title, items, multiSelect != 0, closable != 0, (MenuCommand)null, (MenuCommand)null, (MenuCommand)null);
					}
					else if (type == 9)
					{
						int questionId = message.b().readInt();
						int firstFlag = (sbyte)message.b().readByte();
						int secondFlag = (sbyte)message.b().readByte();
						string caption = message.b().readUTF();
						string prompt = message.b().readUTF();
						int optionCount = message.b().readInt();
						// A negative optionCount makes the array creation throw OverflowException,
						// which the outer catch turns into a silent return.
						string[] options = new string[optionCount];
						for (int index = 0; index < optionCount; index++)
						{
							options[index] = message.b().readUTF();
						}
						MenuHandler.Instance.OpenTextMenu(questionId, prompt, caption, options, firstFlag != 0, secondFlag != 0);
						java.lang.System.@out.println("SHOW QUESTION");
					}
					else if (type == 15)
					{
						// Parses the same layout as type 5. The only difference is that the list
						// below is shown with a first command, "Vote" with id 43, routed back to
						// MenuHandler.Instance.
						int listId = message.b().readInt();
						int multiSelect = (sbyte)message.b().readByte();
						int closable = (sbyte)message.b().readByte();
						string title = message.b().readUTF();
						int count = message.b().readInt();
						java.util.Vector items = new java.util.Vector();
						for (int index = 0; index < count; index++)
						{
							ItemDefinition item = new ItemDefinition();
							item.Level = message.b().readInt();
							item.Caption = message.b().readUTF();
							item.Description = message.b().readUTF();
							item.IconName = message.b().readUTF();
							item.SelectedIconName = message.b().readUTF();
							item.Variant = (byte)(sbyte)message.b().readByte();
							item.Tag = message.b().readUTF();
							items.addElement(item);
						}
						MenuHandler handler = MenuHandler.Instance;
						MenuCommand.StaticInit();
						handler.ShowSelectableList((byte)1, listId, title, items, multiSelect != 0, closable != 0, new MenuCommand(43, "Vote", (IDataCallback)MenuHandler.Instance), (MenuCommand)null, (MenuCommand)null);
					}
					// Ends group 1 handling even when the type matched none of the branches above.
					return;
				}
				// Only group 2 falls through to the second try block. In that block, group and
				// type are already read and known to be assigned.
				if (group != 2)
				{
					return;
				}
			}
			catch (System.Exception)
			{
				// A failure while reading the header or handling group 1 leaves this method
				// quietly, with no feedback to the sender.
				return;
			}
			// Kept separate from the first try so that group 2 failures are caught here. Types
			// other than 3 and 4 are ignored.
			try
			{
				if (type == 3)
				{
					int currentPage = message.b().readInt();
					int modal = (sbyte)message.b().readByte();
					int targetPage = message.b().readInt();
					string title = message.b().readUTF();
					string body = message.b().readUTF();
					int lineCount = message.b().readInt();
					string[] lines = new string[lineCount];
					for (int index = 0; index < lineCount; index++)
					{
						lines[index] = message.b().readUTF();
					}
					MenuCommand pageCommand = null;
					// A paging command is added only for a positive target page. A target page of
					// 0 or below leaves pageCommand null, and the dialog opens without one.
					if (targetPage > 0)
					{
						string label = ">>>";
						// The arrow points backward only when the target page is before the
						// current one. For example, current page 3 with target page 2 gives "<<<",
						// while target page 4, or an equal page 3, gives ">>>". The target is
						// boxed into Data for the command with id 29.
						if (targetPage < currentPage)
						{
							label = "<<<";
						}
						MenuCommand.StaticInit();
						pageCommand = new MenuCommand(29, label, (IDataCallback)MenuHandler.Instance);
						pageCommand.Data = java.lang.Integer.valueOf(targetPage);
					}
					MenuHandler.Instance.OpenDialog(body, title, lines, (MenuCommand)null, pageCommand, (MenuCommand)null, modal != 0);
				}
				else if (type == 4)
				{
					int menuId = message.b().readInt();
					int modal = (sbyte)message.b().readByte();
					string title = message.b().readUTF();
					// The count is a single signed byte, so at most 127 entries can be sent. A
					// byte of 200 reads as -56, and the array creation then throws, which ends
					// handling without a menu.
					int count = (sbyte)message.b().readByte();
					string[] labels = new string[count];
					byte[] states = new byte[count];
					for (int index = 0; index < count; index++)
					{
						labels[index] = message.b().readUTF();
						states[index] = (byte)(sbyte)message.b().readByte();
					}
					MenuHandler handler = MenuHandler.Instance;
					MenuCommand cancel = MenuCommand.CancelInstance;
					MenuCommand.StaticInit();
					// The grid menu gets the shared cancel command and a "Xong" command with id
					// 25, and both are handled by MenuHandler.Instance.
					handler.OpenGridMenu(menuId, title, labels, states, modal != 0, cancel, new MenuCommand(25, "Xong", (IDataCallback)MenuHandler.Instance), (MenuCommand)null);
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Writes codes 5 and 1, then the kind as a signed byte, the value as an int, and a
		/// trailing constant int of 11.
		/// </summary>
		public static void SendByteAndInt(byte kind, int value)
		{
			// The same signed reinterpretation as in SendSubCommand: kinds from 0 to 127 keep
			// their value, and 255 would become -1.
			int kindValue = (sbyte)kind;
			MessageWriter message = new MessageWriter(108);
			try
			{
				message.c().writeByte(5);
				message.c().writeByte(1);
				message.c().writeByte(kindValue);
				message.c().writeInt(value);
				message.c().writeInt(11);
			}
			catch (java.io.IOException)
			{
			}
			GameClient.Outbox.a(message);
			message.d();
		}

		/// <summary>
		/// Sends codes 5 and 4, a count, and then each item's UnreadCount, in array order. A null
		/// array throws before anything is built, because Length is read first.
		/// </summary>
		public static void SendItemIds(ChatListItem[] items)
		{
			// An empty array sends nothing, so no message ever goes out with a count of 0 here.
			if (items.Length != 0)
			{
				MessageWriter message = new MessageWriter(108);
				message.a(5);
				message.a(4);
				message.b(items.Length);
				for (int index = 0; index < items.Length; index++)
				{
					message.b(items[index].UnreadCount);
				}
				GameClient.Outbox.a(message);
				message.d();
			}
		}

		/// <summary>
		/// Writes codes 8 and 9 and then the name through c. As with SendIntRequest, d is not
		/// called after the message is handed to the outbox.
		/// </summary>
		public static void SendLookupByName(string name)
		{
			MessageWriter message = new MessageWriter(108);
			try
			{
				message.c().writeByte(8);
				message.c().writeByte(9);
				message.c().writeUTF(name);
			}
			catch (System.Exception)
			{
			}
			GameClient.Outbox.a(message);
		}

		/// <summary>
		/// Delegates to SendSubCommand with code 92. SendPairOfIds uses the same leading code 18
		/// with sub-code 93.
		/// </summary>
		public static void SendSecondaryMood()
		{
			SendSubCommand((byte)92);
		}

		/// <summary>
		/// Writes codes 18 and 93 followed by two ints. A write failure is swallowed, and the
		/// message is still handed on.
		/// </summary>
		public static void SendPairOfIds(int firstId, int secondId)
		{
			MessageWriter message = new MessageWriter(108);
			try
			{
				message.c().writeByte(18);
				message.c().writeByte(93);
				message.c().writeInt(firstId);
				message.c().writeInt(secondId);
			}
			catch (System.Exception)
			{
			}
			GameClient.Outbox.a(message);
			message.d();
		}

		/// <summary>
		/// The action byte is converted to signed before it is passed to a, so 0 to 127 are
		/// unchanged and larger values turn negative.
		/// </summary>
		public static void SendSmallAction(byte action)
		{
			int actionValue = (sbyte)action;
			MessageWriter message = new MessageWriter(108);
			try
			{
				message.a(8);
				message.a(1);
				message.a(actionValue);
			}
			catch (System.Exception)
			{
			}
			GameClient.Outbox.a(message);
			message.d();
		}

		/// <summary>
		/// Sends codes 9 and 26, the element count, and then a key and gold pair for each element.
		/// An empty Vector sends nothing.
		/// </summary>
		public static void SendItemList(java.util.Vector items)
		{
			if (!items.isEmpty())
			{
				MessageWriter message = new MessageWriter(108);
				try
				{
					message.a(9);
					message.a(26);
					message.b(items.size());
					// Walks the vector from the end, so the server receives the elements in
					// reverse order: [A, B, C] is written as C, B, A.
					for (int index = items.size() - 1; index >= 0; index--)
					{
						// Every element must be a ShopItem. A cast failure partway through is
						// caught, and the message is still handed on with only the pairs written
						// before the failure.
						ShopItem item = (ShopItem)items.elementAt(index);
						message.a(item.Key);
						message.b(item.Gold);
					}
				}
				catch (System.Exception)
				{
				}
				GameClient.Outbox.a(message);
				message.d();
			}
		}

		/// <summary>
		/// Has the same two-string layout as SendStringPair, but under codes 9 and 30, and it
		/// catches any exception rather than only IOException.
		/// </summary>
		public static void SendNamedPair(string first, string second)
		{
			MessageWriter message = new MessageWriter(108);
			try
			{
				message.c().writeByte(9);
				message.c().writeByte(30);
				message.c().writeUTF(first);
				message.c().writeUTF(second);
			}
			catch (System.Exception)
			{
			}
			GameClient.Outbox.a(message);
			message.d();
		}

		/// <summary>
		/// Writes codes 8 and 2, the id through b, and then the count as a signed byte through a.
		/// </summary>
		public static void SendCountedAction(int id, byte count)
		{
			// Counts from 0 to 127 are unchanged, while a count of 128 would be written as -128.
			int countValue = (sbyte)count;
			MessageWriter message = new MessageWriter(108);
			message.a(8);
			message.a(2);
			message.b(id);
			message.a(countValue);
			GameClient.Outbox.a(message);
			message.d();
		}

		/// <summary>
		/// Carries only the two codes 8 and 3, with no payload.
		/// </summary>
		public static void SendTick()
		{
			MessageWriter message = new MessageWriter(108);
			message.a(8);
			message.a(3);
			GameClient.Outbox.a(message);
			message.d();
		}

		/// <summary>
		/// Writes codes 8 and 4, the number of strings, and then each string in array order.
		/// </summary>
		public static void SendStringList(string[] values)
		{
			MessageWriter message = new MessageWriter(108);
			message.a(8);
			message.a(4);
			int count = values.Length;
			// Unlike SendItemIds and SendItemList, an empty array is still sent, with a count of
			// 0. A null array throws at Length before the message is handed on.
			message.b(count);
			for (int index = 0; index < count; index++)
			{
				message.a(values[index]);
			}
			GameClient.Outbox.a(message);
			message.d();
		}

		/// <summary>
		/// Writes codes 6 and 4 and then the page number, with no range check, so 0 or a negative
		/// page is sent as given.
		/// </summary>
		public static void SendPageRequest(int page)
		{
			MessageWriter message = new MessageWriter(108);
			message.a(6);
			message.a(4);
			message.b(page);
			GameClient.Outbox.a(message);
			message.d();
		}

		/// <summary>
		/// Writes codes 6 and 5 and then the id through b.
		/// </summary>
		public static void SendStatusRequest(int id)
		{
			MessageWriter message = new MessageWriter(108);
			message.a(6);
			message.a(5);
			message.b(id);
			GameClient.Outbox.a(message);
			message.d();
		}

		/// <summary>
		/// Writes codes 6 and 16, the array length, and then each element's Id in array order. An
		/// empty array still sends a count of 0.
		/// </summary>
		public static void SendPlotIds(LazyImage[] plots)
		{
			MessageWriter message = new MessageWriter(108);
			message.a(6);
			message.a(16);
			// A null element in the array throws when its Id is read, and nothing here catches it,
			// so the message is never handed on.
			message.b(plots.Length);
			for (int index = 0; index < plots.Length; index++)
			{
				message.b(plots[index].Id);
			}
			GameClient.Outbox.a(message);
			message.d();
		}
	}
}
