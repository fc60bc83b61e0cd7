/*
 * Shows a small child window beside a parent shell holding one label whose text callers replace
 * through SetInfo. Show builds and opens it, makes the parent active again, then runs an event
 * loop until the window is disposed, so it blocks its caller and must run on the SWT UI thread.
 * Close disposes the shell, which ends that loop and lets Show clear the opened flag.
 */
using System;
namespace emulator.ui.swt
{
    public sealed class PositionInfoWindow : java.lang.Object
    {
        private org.eclipse.swt.widgets.Shell thisshell;

        private org.eclipse.swt.widgets.Display thisdisplay;

        private org.eclipse.swt.custom.CLabel thislabel;

        /// <summary>
        /// True only while Show's event loop runs; Close does not clear it directly.
        /// </summary>
        private bool ThisOpened;

        public PositionInfoWindow()
        {
            this.thisshell = null;
            this.thislabel = null;
        }

        public void Close()
        {
            if ((object) this.thisshell != null && (!this.thisshell.isDisposed()))
            {
                this.thisshell.dispose();
            }
        }

        public void Show(org.eclipse.swt.widgets.Shell shell)
        {
            // Display.getCurrent returns null off the SWT UI thread, and the loop below would then
            // fail.
            this.thisdisplay = org.eclipse.swt.widgets.Display.getCurrent();
            this.CreateContents(shell);
            this.thisshell.setLocation(shell.getLocation().x + shell.getSize().x, shell.getLocation().y);
            this.thisshell.open();
            this.ThisOpened = true;
            // Makes the parent active again after the info window opens.
            shell.forceActive();
            while (!this.thisshell.isDisposed())
            {
                if (!this.thisdisplay.readAndDispatch())
                {
                    this.thisdisplay.sleep();
                }
            }
            this.ThisOpened = false;
        }

        public void SetInfo(string str)
        {
            // Needs the label built by CreateContents; before Show the field is still null.
            this.thislabel.setText(str);
        }

        public bool IsOpened()
        {
            return this.ThisOpened;
        }

        public org.eclipse.swt.widgets.Shell KEgetShell()
        {
            return this.thisshell;
        }

        private void CreateContents(org.eclipse.swt.widgets.Shell shell)
        {
            org.eclipse.swt.layout.GridData gridData = new org.eclipse.swt.layout.GridData();
            gridData.grabExcessHorizontalSpace = true;
            gridData.verticalAlignment = 4;
            gridData.grabExcessVerticalSpace = true;
            gridData.horizontalAlignment = 4;
            org.eclipse.swt.layout.GridLayout gridLayout = new org.eclipse.swt.layout.GridLayout();
            gridLayout.numColumns = 1;
            gridLayout.verticalSpacing = 0;
            gridLayout.marginWidth = 1;
            gridLayout.marginHeight = 1;
            gridLayout.horizontalSpacing = 0;
            // A child of the parent shell rather than an independent top-level window.
            this.thisshell = new org.eclipse.swt.widgets.Shell(shell, 8);
            this.thisshell.setLayout(gridLayout);
            this.thisshell.setSize(new org.eclipse.swt.graphics.Point(130, 50));
            // With a 1 pixel margin around the label, this shell background shows as a thin
            // border.
            this.thisshell.setBackground(this.thisdisplay.getSystemColor(2));
            org.eclipse.swt.custom.CLabel cLabel = this.thislabel = new org.eclipse.swt.custom.CLabel(this.thisshell, 0);
            // Placeholder in the three-line layout that later SetInfo calls replace.
            cLabel.setText("Pos(0,0)\nColr(0)\nRect(0,0,0,0)");
            cLabel.setLayoutData(gridData);
            cLabel.setBackground(this.thisdisplay.getSystemColor(13));
        }
    }
}
