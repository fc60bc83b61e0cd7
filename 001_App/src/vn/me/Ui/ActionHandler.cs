/*
 * The shared listener behind the standard Ok and Cancel commands: it dismisses the active popup
 * when the dispatched command has code -1 or -2.
 */
using game.platform;
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using vn.me.Callbacks;
using App.Me.Screens;

#pragma warning disable CS0109

namespace vn.me.Ui {
    [SourceFile(null)]
    internal sealed class ActionHandler : java.lang.Object, IDataCallback {
        internal ActionHandler() {
        }

        public void Receive(object data) {
            // Element 0 of the payload must be the MenuCommand being dispatched, or the cast
            // throws. Codes other than -1 and -2 are ignored.
            int code = ((MenuCommand)((object[])data)[0]).Code;
            if (code == -2 || code == -1) {
                GameScreen.ActivePopup.Dismiss();
            }
        }
    }
}
