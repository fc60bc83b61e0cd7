/*
 * Shows a floating window of on-screen phone keys beside a parent shell and turns button presses
 * into key events for the emulator's screen. Show builds the buttons; adapters such as
 * UpKeyMouseAdapter call PressKeyForward on mouseDown and ReleaseKeyForward on mouseUp with an
 * index into KeyCodeTable.KeyMap, and the parsed entry goes to the screen's KeyPressed or
 * KeyReleased. Show then runs its own event loop until the window is disposed. Meanwhile
 * controlMoved snaps the window back against the parent's right edge when it is dragged close, and
 * widgetDisposed clears the opened flag through Hide.
 */
using System;
namespace emulator.ui.swt
{
    /// <summary>
    /// Listens to its own shell: move events drive the snapping and the dispose event resets state;
    /// resize events are ignored.
    /// </summary>
    public sealed class KeypadDialog : java.lang.Object, org.eclipse.swt.events.ControlListener, org.eclipse.swt.@internal.SWTEventListener, java.util.EventListener, org.eclipse.swt.events.DisposeListener
    {
        /// <summary>
        /// Top-level keypad window; null until CreateContents runs inside Show, disposed by Hide.
        /// </summary>
        private org.eclipse.swt.widgets.Shell ThisShell;

        private org.eclipse.swt.widgets.Button thisleftsoft_button;

        private org.eclipse.swt.widgets.Button thisrightsoft_button;

        private org.eclipse.swt.widgets.Button thispad_button;

        private org.eclipse.swt.widgets.Button thisup_button;

        private org.eclipse.swt.widgets.Button thisleft_button;

        private org.eclipse.swt.widgets.Button thisright_button;

        private org.eclipse.swt.widgets.Button thisdown_button;

        private org.eclipse.swt.widgets.Button thisnum1_button;

        private org.eclipse.swt.widgets.Button thisnum2_button;

        private org.eclipse.swt.widgets.Button thisnum3_button;

        private org.eclipse.swt.widgets.Button thisnum4_button;

        private org.eclipse.swt.widgets.Button thisnum5_button;

        private org.eclipse.swt.widgets.Button thisnum6_button;

        private org.eclipse.swt.widgets.Button thisnum7_button;

        private org.eclipse.swt.widgets.Button thisnum8_button;

        private org.eclipse.swt.widgets.Button thisnum9_button;

        private org.eclipse.swt.widgets.Button thisstar_button;

        private org.eclipse.swt.widgets.Button thisnum0_button;

        private org.eclipse.swt.widgets.Button thispound_button;

        /// <summary>
        /// The five spacer buttons are hidden and disabled; they exist only to fill grid cells so
        /// the direction keys land in the middle column.
        /// </summary>
        private org.eclipse.swt.widgets.Button thisspacer1_button;

        private org.eclipse.swt.widgets.Button thisspacer2_button;

        private org.eclipse.swt.widgets.Button thisspacer3_button;

        private org.eclipse.swt.widgets.Button thisspacer4_button;

        private org.eclipse.swt.widgets.Button thisspacer5_button;

        /// <summary>
        /// True from just before the shell opens until its event loop ends or Hide runs.
        /// </summary>
        private bool ThisOpened;

        /// <summary>
        /// Shell the keypad docks against; set in Show before the move listener is added, so
        /// controlMoved always finds it set.
        /// </summary>
        private org.eclipse.swt.widgets.Shell thisparent_shell;

        /// <summary>
        /// Static forwarders that let the key adapters reach the private PressKey and ReleaseKey;
        /// the dialog argument plays no part in which key is sent.
        /// </summary>
        internal static void ReleaseKeyForward(KeypadDialog keypadDialog, int v)
        {
            ReleaseKey(v);
        }

        internal static void PressKeyForward(KeypadDialog keypadDialog, int v)
        {
            PressKey(v);
        }

        /// <summary>
        /// Only clears fields; no widget exists until Show is called.
        /// </summary>
        public KeypadDialog()
        {
            this.ThisShell = null;
            this.thisleftsoft_button = null;
            this.thisrightsoft_button = null;
            this.thispad_button = null;
            this.thisup_button = null;
            this.thisleft_button = null;
            this.thisright_button = null;
            this.thisdown_button = null;
            this.thisnum1_button = null;
            this.thisnum2_button = null;
            this.thisnum3_button = null;
            this.thisnum4_button = null;
            this.thisnum5_button = null;
            this.thisnum6_button = null;
            this.thisnum7_button = null;
            this.thisnum8_button = null;
            this.thisnum9_button = null;
            this.thisstar_button = null;
            this.thisnum0_button = null;
            this.thispound_button = null;
            this.thisspacer1_button = null;
            this.thisspacer2_button = null;
            this.thisspacer3_button = null;
            this.thisspacer4_button = null;
            this.thisspacer5_button = null;
        }

        /// <summary>
        /// Disposing the shell also ends the event loop in Show. The isDisposed check lets Hide run
        /// again, as it does from widgetDisposed, without touching a shell that is already gone.
        /// </summary>
        public void Hide()
        {
            if ((object) this.ThisShell != null && (!this.ThisShell.isDisposed()))
            {
                this.ThisShell.dispose();
            }
            this.ThisOpened = false;
        }

        public bool IsOpened()
        {
            return this.ThisOpened;
        }

        /// <summary>
        /// Blocks the caller until the keypad closes, so it must run on the thread that owns the
        /// SWT display; Display.getCurrent returns null on any other thread and the loop below
        /// would fail.
        /// </summary>
        public void Show(org.eclipse.swt.widgets.Shell shell)
        {
            this.CreateContents();
            // pack replaces the 259 by 280 size set in CreateContents with the layout's preferred
            // size.
            this.ThisShell.pack();
            org.eclipse.swt.widgets.Display display = org.eclipse.swt.widgets.Display.getCurrent();

            this.thisparent_shell = shell;
            // Example: a parent at (100, 50) that is 240 wide puts the keypad's top-left at (340,
            // 50), flush with the parent's right edge.
            this.ThisShell.setLocation(shell.getLocation().x + shell.getSize().x, shell.getLocation().y);
            this.ThisOpened = true;
            this.ThisShell.open();
            // Listeners are added after setLocation and open, so the initial placement does not
            // pass through controlMoved.
            this.ThisShell.addControlListener(this);
            this.ThisShell.addDisposeListener(this);
            while (!this.ThisShell.isDisposed())
            {
                if (!display.readAndDispatch())
                {
                    display.sleep();
                }
            }
            // Also reached when the user closes the window, since disposal ends the loop.
            this.ThisOpened = false;
        }

        public org.eclipse.swt.widgets.Shell KEgetShell()
        {
            return this.ThisShell;
        }

        /// <summary>
        /// The KeyMap entry for the button index is a string parsed into the code handed to the
        /// screen; Integer.parseInt throws if that entry is not a decimal integer.
        /// Emulator.getEmulator() is cast to RunnableDispatcher to reach GetScreen.
        /// </summary>
        private static void PressKey(int key)
        {
            ((RunnableDispatcher) (object) Emulator.getEmulator()).GetScreen().KeyPressed(java.lang.Integer.parseInt(KeyCodeTable.KeyMap[key]));
        }

        /// <summary>
        /// Counterpart of PressKey, sent on mouseUp so the screen sees the key held for as long as
        /// the button is.
        /// </summary>
        private static void ReleaseKey(int key)
        {
            ((RunnableDispatcher) (object) Emulator.getEmulator()).GetScreen().KeyReleased(java.lang.Integer.parseInt(KeyCodeTable.KeyMap[key]));
        }

        /// <summary>
        /// Creation order is the layout: the shell's GridLayout has three columns, so controls fill
        /// rows left to right as they are made. The rows come out as left soft, gap, right soft;
        /// gap, Up, gap; Left, Pad, Right; gap, Down, gap; then 1 2 3, 4 5 6, 7 8 9, * 0 #. Adding,
        /// removing or reordering any creation, spacers included, shifts every later button into
        /// another cell.
        /// </summary>
        private void CreateContents()
        {
            // Layout data for Down: 40 wide and 20 high.
            org.eclipse.swt.layout.GridData gridData = new org.eclipse.swt.layout.GridData();
            gridData.horizontalAlignment = 2;
            gridData.widthHint = 40;
            gridData.heightHint = 20;
            gridData.verticalAlignment = 2;
            // Layout data for Right: 20 wide and 40 high, with no alignment set.
            org.eclipse.swt.layout.GridData gridData2 = new org.eclipse.swt.layout.GridData();
            gridData2.widthHint = 20;
            gridData2.heightHint = 40;
            // Layout data for Left: 20 wide and 40 high.
            org.eclipse.swt.layout.GridData gridData3 = new org.eclipse.swt.layout.GridData();
            gridData3.horizontalAlignment = 3;
            gridData3.widthHint = 20;
            gridData3.heightHint = 40;
            gridData3.verticalAlignment = 2;
            // Layout data for Pad: 40 by 40.
            org.eclipse.swt.layout.GridData gridData4 = new org.eclipse.swt.layout.GridData();
            gridData4.horizontalAlignment = 2;
            gridData4.widthHint = 40;
            gridData4.heightHint = 40;
            gridData4.verticalAlignment = 2;
            // Layout data for Up: 40 by 20, the same size as Down.
            org.eclipse.swt.layout.GridData gridData5 = new org.eclipse.swt.layout.GridData();
            gridData5.horizontalAlignment = 2;
            gridData5.widthHint = 40;
            gridData5.heightHint = 20;
            gridData5.verticalAlignment = 2;
            // Layout data for the right soft key: alignment only, no size hints.
            org.eclipse.swt.layout.GridData gridData6 = new org.eclipse.swt.layout.GridData();
            gridData6.horizontalAlignment = 3;
            gridData6.verticalAlignment = 2;
            // One GridData shared by all twelve digit, star and pound buttons, giving each a width
            // of 50.
            org.eclipse.swt.layout.GridData gridData7 = new org.eclipse.swt.layout.GridData();
            gridData7.horizontalAlignment = 2;
            gridData7.widthHint = 50;
            gridData7.verticalAlignment = 2;
            org.eclipse.swt.layout.GridLayout gridLayout = new org.eclipse.swt.layout.GridLayout();
            gridLayout.numColumns = 3;
            gridLayout.marginHeight = 15;
            gridLayout.horizontalSpacing = 5;
            gridLayout.marginWidth = 5;
            // Created without a parent, so the keypad is its own top-level window beside the
            // emulator rather than inside it.
            this.ThisShell = new org.eclipse.swt.widgets.Shell(224);
            this.ThisShell.setText(Localization.GetLocalizedString("KEYPAD_FRAME_TITLE", "Keypad"));
            // The icon is read from the "/res/icon" resource through the class's
            // getResourceAsStream.
            this.ThisShell.setImage(new org.eclipse.swt.graphics.Image(org.eclipse.swt.widgets.Display.getCurrent(), java.lang.Object.instancehelper_getClass(this).getResourceAsStream("/res/icon")));
            this.ThisShell.setLayout(gridLayout);
            this.ThisShell.setSize(new org.eclipse.swt.graphics.Point(259, 280));
            org.eclipse.swt.widgets.Button button = this.thisleftsoft_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button.setText(Localization.GetLocalizedString("KEYPAD_FRAME_LSK", "Left Soft Key"));
            button.addMouseListener(new MouseGroup17Adapter(this));
            // Hidden spacers still take a grid cell, because GridLayout lays out invisible
            // controls unless their GridData sets exclude.
            org.eclipse.swt.widgets.Button button2 = this.thisspacer3_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button2.setEnabled(false);
            button2.setVisible(false);
            org.eclipse.swt.widgets.Button button3 = this.thisrightsoft_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button3.setText(Localization.GetLocalizedString("KEYPAD_FRAME_RSK", "Right Soft Key"));
            button3.setLayoutData(gridData6);
            button3.addMouseListener(new RightSoftKeyMouseAdapter(this));
            org.eclipse.swt.widgets.Button button4 = this.thisspacer4_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button4.setEnabled(false);
            button4.setVisible(false);
            org.eclipse.swt.widgets.Button button5 = this.thisup_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388612);
            button5.setText("Up");
            button5.setLayoutData(gridData5);
            button5.addMouseListener(new UpKeyMouseAdapter(this));
            org.eclipse.swt.widgets.Button button6 = this.thisspacer5_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button6.setEnabled(false);
            button6.setVisible(false);
            // KEgetShell returns ThisShell, so this button has the same parent as the others.
            org.eclipse.swt.widgets.Button button7 = this.thisleft_button = new org.eclipse.swt.widgets.Button(this.KEgetShell(), 8404996);
            button7.setText("Left");
            button7.setLayoutData(gridData3);
            button7.addMouseListener(new LeftKeyMouseAdapter(this));
            org.eclipse.swt.widgets.Button button8 = this.thispad_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button8.setText("Pad");
            button8.setLayoutData(gridData4);
            // The Pad button holds the initial focus.
            button8.setFocus();
            button8.addMouseListener(new MouseGroup16Adapter(this));
            org.eclipse.swt.widgets.Button button9 = this.thisright_button = new org.eclipse.swt.widgets.Button(this.KEgetShell(), 8519684);
            button9.setText("Right");
            button9.setLayoutData(gridData2);
            button9.addMouseListener(new RightKeyMouseAdapter(this));
            org.eclipse.swt.widgets.Button button10 = this.thisspacer2_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button10.setEnabled(false);
            button10.setVisible(false);
            org.eclipse.swt.widgets.Button button11 = this.thisdown_button = new org.eclipse.swt.widgets.Button(this.KEgetShell(), 8389636);
            button11.setText("Down");
            button11.setLayoutData(gridData);
            button11.addMouseListener(new DownKeyMouseAdapter(this));
            org.eclipse.swt.widgets.Button button12 = this.thisspacer1_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button12.setEnabled(false);
            button12.setVisible(false);
            // The digit buttons start in the fifth row, after the four rows of soft and direction
            // keys.
            org.eclipse.swt.widgets.Button button13 = this.thisnum1_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button13.setText("1");
            button13.setLayoutData(gridData7);
            button13.addMouseListener(new Num1KeyMouseAdapter(this));
            org.eclipse.swt.widgets.Button button14 = this.thisnum2_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button14.setText("2 abc");
            button14.setLayoutData(gridData7);
            button14.addMouseListener(new MouseGroup2Adapter(this));
            org.eclipse.swt.widgets.Button button15 = this.thisnum3_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button15.setText("3 def");
            button15.setLayoutData(gridData7);
            button15.addMouseListener(new MouseGroup3Adapter(this));
            org.eclipse.swt.widgets.Button button16 = this.thisnum4_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button16.setText("4 ghi");
            button16.setLayoutData(gridData7);
            button16.addMouseListener(new Num4KeyMouseAdapter(this));
            org.eclipse.swt.widgets.Button button17 = this.thisnum5_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button17.setText("5 jkl");
            button17.setLayoutData(gridData7);
            button17.addMouseListener(new ButtonMouseAdapter(this));
            org.eclipse.swt.widgets.Button button18 = this.thisnum6_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button18.setText("6 mno");
            button18.setLayoutData(gridData7);
            button18.addMouseListener(new Num6KeyMouseAdapter(this));
            org.eclipse.swt.widgets.Button button19 = this.thisnum7_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button19.setText("7 pqrs");
            button19.setLayoutData(gridData7);
            button19.addMouseListener(new Num7KeyMouseAdapter(this));
            org.eclipse.swt.widgets.Button button20 = this.thisnum8_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button20.setText("8 tuv");
            button20.setLayoutData(gridData7);
            button20.addMouseListener(new MouseGroup8Adapter(this));
            org.eclipse.swt.widgets.Button button21 = this.thisnum9_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button21.setText("9 wxyz");
            button21.setLayoutData(gridData7);
            button21.addMouseListener(new Num9KeyMouseAdapter(this));
            org.eclipse.swt.widgets.Button button22 = this.thisstar_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button22.setText("* .");
            button22.setLayoutData(gridData7);
            button22.addMouseListener(new StarKeyMouseAdapter(this));
            org.eclipse.swt.widgets.Button button23 = this.thisnum0_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button23.setText("0");
            button23.setLayoutData(gridData7);
            button23.addMouseListener(new Num0KeyMouseAdapter(this));
            org.eclipse.swt.widgets.Button button24 = this.thispound_button = new org.eclipse.swt.widgets.Button(this.ThisShell, 8388608);
            button24.setText("# -+");
            button24.setLayoutData(gridData7);
            button24.addMouseListener(new ButtonMouseAdapter2(this));
        }

        /// <summary>
        /// Snaps the keypad back to the parent's right edge when its left edge is within 9 pixels
        /// of it and the tops are within 19 pixels. Example: parent at x 100, width 240, y 50;
        /// dragging the keypad to (345, 58) gives differences of 5 and 8, so it jumps to (340, 50).
        /// </summary>
        public void controlMoved(org.eclipse.swt.events.ControlEvent controlEvent)
        {
            if (java.lang.Math.abs(this.thisparent_shell.getLocation().x + this.thisparent_shell.getSize().x - this.ThisShell.getLocation().x) < 10 && java.lang.Math.abs(this.thisparent_shell.getLocation().y - this.ThisShell.getLocation().y) < 20)
            {
                this.ThisShell.setLocation(this.thisparent_shell.getLocation().x + this.thisparent_shell.getSize().x, this.thisparent_shell.getLocation().y);
            }
        }

        /// <summary>
        /// Resizing needs no handling.
        /// </summary>
        public void controlResized(org.eclipse.swt.events.ControlEvent controlEvent)
        {
        }

        /// <summary>
        /// Runs on disposal, whether the user closed the window or Hide disposed it, and clears the
        /// opened flag.
        /// </summary>
        public void widgetDisposed(org.eclipse.swt.events.DisposeEvent disposeEvent)
        {
            this.Hide();
        }
    }
}
