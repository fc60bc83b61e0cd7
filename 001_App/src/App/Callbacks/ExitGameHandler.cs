/*
 * Four callbacks that ignore their argument and run fixed client actions: a select request with
 * -5, an item request with -4, small action 4, or pushing a shop screen. The first three also show
 * the AlertBox notice.
 */
namespace App.Callbacks;

using App.Buddy.Screens;
using App.Client;
using App.Dialogs;
using App.Game.Farm.Messages;
using App.Me.Screens;
using vn.me.Callbacks;

internal sealed class ExitGameHandler : global::java.lang.Object, IDataCallback
{
    internal ExitGameHandler()
    {
    }

    public void Receive(object @object)
    {
        GameClient.SendSelectRequest(-5);
        AlertBox.ShowNotice();
    }
}

internal sealed class ResetSettingsHandler : global::java.lang.Object, IDataCallback
{
    internal ResetSettingsHandler()
    {
    }

    public void Receive(object @object)
    {
        AlertBox.ShowNotice();
        // The state is set to 32 before the item request is sent.
        GameState.State = 32;
        GameClient.SendItemRequest(-4);
    }
}

internal sealed class PlayClickHandler : global::java.lang.Object, IDataCallback
{
    internal PlayClickHandler()
    {
    }

    public void Receive(object @object)
    {
        AlertBox.ShowNotice();
        GameMessageHub.SendSmallAction(4);
    }
}

internal sealed class ShowDialogHandler : global::java.lang.Object, IDataCallback
{
    internal ShowDialogHandler()
    {
    }

    public void Receive(object @object)
    {
        ShopScreen screen = new ShopScreen(28, 1, 2);
        screen.PushScreen(1, true);
    }
}
