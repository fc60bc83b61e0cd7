/*
 * A list entry that holds display fields and an image fetched lazily from the server. The first
 * GetImage call made while no image is present and ImageKey is set registers this item as the data
 * handler for that key and sends a request naming the key and the current player's id. Receive
 * then decodes the returned bytes into Image, but only when the reply's key matches. Until that
 * happens GetImage returns null, so callers must ask again later, for example on each repaint.
 * GetLocalizedText is a separate static lookup of fixed interface strings by numeric id, which
 * MenuCommand uses for its labels.
 */
using game.platform;
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using vn.me.Callbacks;

#pragma warning disable CS0109

namespace App.Widgets.Animation {
    [SourceFile(null)]
    [Implements(new string[] { "vn.me.c.c.a", "vn.me.c.c.b" })]
    public sealed class ImageItem : java.lang.Object, IDataCallback, IListItem {
        public byte Status;
        public int Priority;
        public string Text;
        public int Sequence;
        public string Subtitle;
        public byte Kind;
        public int Index;
        public int Total;
        public long CreatedTicks;
        public long UpdatedTicks;
        public long AccessedTicks;
        public long ExpiresTicks;
        public int Page;
        public int PageSize;
        public int Offset;
        public int Length;
        public string Title;
        public byte Flags;
        public string ImageKey;
        public IImage Image;
        // Set once a request has gone out, so repeated GetImage calls send at most one request per
        // item. It is never reset, so if no reply comes the image is not requested again.
        private bool imageRequested;
        public string Hint;

        public ImageItem() {
        }

        // Maps ids 0 through 22 to fixed strings. Any other id, including a negative one, returns
        // the empty string rather than null. MenuCommand takes id 6 for its Ok label and id 0 for
        // its Cancel label.
        public static string GetLocalizedText(int id) {
            switch (id) {
                case 0:
                    return "Thôi";
                case 1:
                    return "Chat";
                case 2:
                    return "Đóng";
                case 3:
                    return "Xoá";
                case 4:
                    return "Không";
                case 5:
                    return "Chưa nhập";
                case 6:
                    return "OK";
                case 7:
                    return "Chọn";
                case 8:
                    return "Thoát";
                case 9:
                    return "Gửi";
                case 10:
                    return "Tin nhắn";
                case 11:
                    return "Không thể kết nối tới máy chủ, vui lòng chọn máy chủ khác hoặc cập nhật danh sách máy chủ.";
                case 12:
                    return "Cảnh báo";
                case 13:
                    return "Không thể gửi";
                case 14:
                    return "Về";
                case 15:
                    return "Chưa nhập số điện thoại!";
                case 16:
                    return "Menu";
                case 17:
                    return "Cảm xúc";
                case 18:
                    return "Quay lai";
                case 19:
                    return "Gọi";
                case 20:
                    return "Đến";
                case 21:
                    return "Tải về";
                case 22:
                    return "Xin chờ...";
                default:
                    return "";
            }
        }

        public IImage GetImage() {
            // A null ImageKey leaves imageRequested false, so a key assigned later still triggers
            // a fetch on a later call.
            if (Image == null && !imageRequested) {
                string key = ImageKey;
                if (key != null) {
                    imageRequested = true;
                    global::Net.Connection.ConnectionManager.Connect();
                    // The item registers itself under the key before sending a request that names
                    // the same key.
                    global::Net.Connection.ServerConnection.GetInstance().RegisterHandler(key, (IDataCallback)this);
                    global::Net.Connection.ServerConnection.GetInstance().SendMessage(global::App.Dialogs.GameState.CurrentPlayer.Id, key);
                }
            }
            // Null until a matching reply has been received and decoded.
            return Image;
        }

        // Always null; this item supplies no thumbnail, description or tooltip.
        public IImage GetThumbnail() {
            return null;
        }

        public string GetSubtitle() {
            return Subtitle;
        }

        public string GetTitle() {
            return Title;
        }

        public string GetDescription() {
            return null;
        }

        public string GetTooltip() {
            return null;
        }

        // Expects a two-element object array holding the key string and then the raw image bytes.
        // An argument of any other shape throws a cast exception.
        public void Receive(object obj) {
            object[] parts = (object[])obj;
            string key = (string)parts[0];
            byte[] data = (byte[])parts[1];
            // A reply carrying a different key is ignored; each matching reply decodes the full
            // byte array and replaces Image.
            if (java.lang.String.instancehelper_equals(key, ImageKey)) {
                Image = game.platform.DriverManager.imageFactory.createImage(data, 0, data.Length);
            }
        }
    }
}
