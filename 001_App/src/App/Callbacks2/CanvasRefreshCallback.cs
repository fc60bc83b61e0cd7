/*
 * Data callback that ignores its payload and, when the canvas's current screen is a LoginScreen,
 * has that screen rebuild its server list; the owning ConnectTask is kept.
 */
namespace App.Callbacks2
{
    internal sealed class CanvasRefreshCallback : java.lang.Object, vn.me.Callbacks.IDataCallback
    {
        
        internal CanvasRefreshCallback(ConnectTask owner)
        {
            this.owner = owner;
        }
        
        private ConnectTask owner;
        
        public void Receive(object data)
        {
            vn.me.Input.IGameScreen screen;
            if ((screen = vn.me.core.BaseCanvas.GetScreen()) is App.Login.LoginScreen)
            {
                ((App.Login.LoginScreen)screen).BuildServerList();
            }
        }
    }
}
