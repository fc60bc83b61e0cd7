/*
 * Selecting the widget this adapter is attached to makes the ControlHost select its item at index
 * 0 through ControlHost.SelectItem.
 */
namespace emulator.ui.swt
{
    internal sealed class FirstItemSelectionAdapter : org.eclipse.swt.events.SelectionAdapter
    {
        private readonly ControlHost ThisSelect;

        internal FirstItemSelectionAdapter(ControlHost controlHost)
        {
            this.ThisSelect = controlHost;
        }

        public sealed override void widgetSelected(org.eclipse.swt.events.SelectionEvent selectionEvent)
        {
            ControlHost.SelectItem(this.ThisSelect, 0);
        }
    }
}
