/*
 * Adjusts a ControlHost's field of view from wheel events and redraws it. The change is applied
 * first, then undone when the result is zero or less, or 180 or more while the projection type is
 * 0.
 */
using System;
namespace emulator.ui.swt
{
    internal sealed class MouseWheelHandler : java.lang.Object, org.eclipse.swt.widgets.Listener
    {
        private readonly ControlHost ThisListener;

        internal MouseWheelHandler(ControlHost controlHost)
        {
            this.ThisListener = controlHost;
        }

        public void handleEvent(org.eclipse.swt.widgets.Event e)
        {
            // Only events of type 37 are handled; every other type returns before anything
            // changes.
            if (e.type != 37)
            {
                return;
            }
            ControlHost.ChangeFieldOfView(this.ThisListener, e.count);
            if (ControlHost.GetFieldOfView(this.ThisListener) <= 0f)
            {
                ControlHost.RevertFieldOfView(this.ThisListener, e.count);
            }
            else
            {
                if (ControlHost.GetFieldOfView(this.ThisListener) >= 180f && ControlHost.GetProjectionType(this.ThisListener) == 0)
                {
                    ControlHost.RevertFieldOfView(this.ThisListener, e.count);
                }
            }
            ControlHost.Redraw(this.ThisListener);
        }
    }
}
