/*
 * A menu or softkey command that pairs a numeric code, a label, an optional icon and a payload
 * with a listener. Dispatch hands its argument array straight to that listener. The static
 * constructor builds the shared Ok command with code -1 and the shared Cancel command with code
 * -2. Both are wired to one ActionHandler, so dispatching either one dismisses the active popup.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;
using vn.me.Callbacks;
using game.platform;
using App.Widgets.Animation;

#pragma warning disable CS0109

namespace vn.me.Ui {
    [SourceFile(null)]
    public sealed class MenuCommand : java.lang.Object {
        public int Code;
        public object Data;
        public string Label;
        public IImage Icon;
        public IDataCallback Listener;
        private static IDataCallback defaultListener;
        internal static MenuCommand OkInstance;
        internal static MenuCommand CancelInstance;

        [SpecialName, MethodImpl(MethodImplOptions.NoInlining)]
        public static void StaticInit() {
        }

        /// <summary>
        /// Chains with code -1 and then overwrites Code, so the new command ends up with the
        /// caller's code.
        /// </summary>
        public MenuCommand(int code, string label, IDataCallback listener) : this(-1, (string)label, (IImage)null, listener) {
            Code = code;
        }

        /// <summary>
        /// Passes args to the listener unchanged and does nothing when there is no listener. With
        /// the default listener, args[0] must be a MenuCommand, because ActionHandler casts it.
        /// </summary>
        public void Dispatch(object[] args) {
            if (this.Listener != null) {
                this.Listener.Receive(args);
            }
        }

        /// <summary>
        /// A labeled command with code -1, the same code as Ok, and no payload.
        /// </summary>
        public MenuCommand(string label, IDataCallback listener) : this(-1, label, listener) {
        }

        /// <summary>
        /// Like the code-and-label form, but it also stores an arbitrary payload in Data.
        /// </summary>
        public MenuCommand(int code, string label, object data, IDataCallback listener) : this(code, label, (IImage)null, listener) {
            this.Data = data;
        }

        private MenuCommand(int code, string label, IImage icon, IDataCallback listener) {
            Code = code;
            this.Label = label;
            this.Icon = icon;
            this.Listener = listener;
        }

        /// <summary>
        /// Runs before the class is first used. defaultListener must be created first because both
        /// shared commands take it as their listener.
        /// </summary>
        static MenuCommand() {
            defaultListener = new ActionHandler();
            OkInstance = new MenuCommand(-1, ImageItem.GetLocalizedText(6), defaultListener);
            CancelInstance = new MenuCommand(-2, ImageItem.GetLocalizedText(0), defaultListener);
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static MenuCommand Ok {
            [HideFromJava]
            get => OkInstance;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static MenuCommand Cancel {
            [HideFromJava]
            get => CancelInstance;
        }
    }
}
