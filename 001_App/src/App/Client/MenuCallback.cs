/*
 * Opens a new ProfileDialog each time data arrives; the received value is not used.
 */
using IKVM.Attributes;
using App.Screens;
using vn.me.Callbacks;

namespace App.Client
{
    [SourceFile(null)]
    internal sealed class MenuCallback : java.lang.Object, IDataCallback
    {
        public void Receive(object b)
        {
            new ProfileDialog().Activate(true);
        }
    }
}
