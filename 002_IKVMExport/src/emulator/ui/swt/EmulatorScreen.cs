/*
 * The main emulator window. It builds a menu bar, a canvas showing the screen image and a status
 * label, then Run drives the SWT event loop until the shell is disposed. Key and mouse input on
 * the canvas becomes key and pointer events on Emulator's event queue, unless the static suspended
 * flag is set. Pointer events are also sent only while a MIDlet runs. Menu selections are handed
 * on as a MenuSelectionRunnable, and a(Widget) holds the action for each item. The MIDlet draws
 * into screenImg: repaint() merges requests into one canvas redraw, and paintControl copies the
 * image while holding its lock.
 */
using emulator.graphics2D;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace emulator.ui.swt
{
	public sealed class EmulatorScreen : java.lang.Object, IScreen, java.lang.Runnable, SelectionListener, KeyListener, MouseListener, MouseMoveListener, PaintListener, ControlListener, DisposeListener
	{
		/// <summary>
		/// Last window position, static so it outlives the window. A value of -1 means none, and
		/// Run restores the position only when both values are set.
		/// </summary>
		public static int locationX = -1;

		public static int locationY = -1;

		/// <summary>
		/// Shared by all instances: while true, KeyPressed, KeyReleased and pointer events send
		/// nothing to the event queue. Resume clears it and redraws.
		/// </summary>
		private static bool suspended;

		private Display display;

		private Shell shell;

		private Canvas canvas;

		private GridData canvasData;

		private CLabel statusLabel;

		private string statusText;

		private MenuItem pauseItem;

		private MenuItem restartItem;

		private MenuItem recordKeysItem;

		private MenuItem playRecordItem;

		private MenuItem exitItem;

		private MenuItem optionsItem;

		private MenuItem keypadItem;

		private MenuItem logItem;

		private MenuItem infoItem;

		private MenuItem m3gViewItem;

		private MenuItem watcherItem;

		private SettingsDialog watcher = new SettingsDialog();

		private MenuItem aboutItem;

		private LogConsole log;

		private KeypadDialog keypad;

		private PositionInfoWindow infoWindow;

		private IImage screenImg;

		private int screenWidth;

		private int screenHeight;

		/// <summary>
		/// 0 until a MIDlet starts, 1 running, 2 paused. Pause and restart stay disabled at 0, and
		/// pointer events are sent only at 1.
		/// </summary>
		private int screenMode;

		/// <summary>
		/// One pressed flag per key index. keyPressed uses it to drop auto-repeat, and keyReleased
		/// uses it to ignore releases of keys it never saw pressed.
		/// </summary>
		private bool[] keysHeld;

		private bool keyEnabled;

		/// <summary>
		/// Set by repaint() and cleared by run(), so repaint calls made before the redraw runs
		/// merge into one.
		/// </summary>
		private bool redrawPending;

		/// <summary>
		/// Start time and length of the current vibration, exposed through GetVibraStart,
		/// GetVibraDuration and SetVibraStart.
		/// </summary>
		private long vibraStart;

		private long vibraDuration;

		/// <summary>
		/// startVibra starts a thread only while this is null; SetJitter lets other classes replace
		/// or clear it.
		/// </summary>
		private RandomJitterRunnable jitter;

		/// <summary>
		/// Left button held on the canvas, plus the point where it went down; SetInfo builds the
		/// drag rectangle from them.
		/// </summary>
		private bool mouseHeld;

		private int mouseDownX;

		private int mouseDownY;

		private RunnableDispatcher emulator;

		public EmulatorScreen(Display display, RunnableDispatcher emulator)
		{
			this.display = display;
			this.emulator = emulator;
			// The log stream must be a LogConsole, or this cast throws InvalidCastException.
			this.log = (LogConsole)emulator.getLogStream();
			this.keypad = new KeypadDialog();
			this.infoWindow = new PositionInfoWindow();
			// Every index from KeyCodeTable must be below 19, the size of this array.
			this.keysHeld = new bool[19];
			this.keyEnabled = true;
			this.statusText = Localization.GetLocalizedString("STATUS_NO_MIDLET", "No MIDlet");
			// Runs last because it needs display for the icon image and statusText for the label,
			// both set above.
			this.CreateContents();
		}

		internal static int GetScreenMode(EmulatorScreen screen)
		{
			return screen.screenMode;
		}

		internal static Shell GetShell(EmulatorScreen screen)
		{
			return screen.shell;
		}

		internal static bool[] GetKeysHeld(EmulatorScreen screen)
		{
			return screen.keysHeld;
		}

		internal static CLabel GetStatusLabel(EmulatorScreen screen)
		{
			return screen.statusLabel;
		}

		internal static string GetStatusText(EmulatorScreen screen)
		{
			return screen.statusText;
		}

		internal static long GetVibraStart(EmulatorScreen screen)
		{
			return screen.vibraStart;
		}

		internal static long GetVibraDuration(EmulatorScreen screen)
		{
			return screen.vibraDuration;
		}

		internal static void SetVibraStart(EmulatorScreen screen, long time)
		{
			screen.vibraStart = time;
		}

		internal static void SetJitter(EmulatorScreen screen, RandomJitterRunnable jitter)
		{
			screen.jitter = jitter;
		}

		public static void Suspend()
		{
			EmulatorScreen.suspended = true;
		}

		public void Resume()
		{
			EmulatorScreen.suspended = false;
			this.canvas.redraw();
		}

		public void SetKeyEnabled(bool enabled)
		{
			this.keyEnabled = enabled;
		}

		public void ReleaseKey(int index)
		{
			this.keysHeld[index] = false;
			// The flag is cleared first, so the next keyPressed of this key is not dropped as a
			// repeat. KeyMap holds codes as decimal strings, and parseInt throws
			// NumberFormatException on a non-numeric entry.
			this.KeyReleased(java.lang.Integer.parseInt(KeyCodeTable.KeyMap[index]));
		}

		public void KeyPressed(int keyCode)
		{
			if (EmulatorScreen.suspended)
			{
				return;
			}
			Emulator.getEventQueue().sendKeyEvent(67108864, keyCode);
		}

		public void KeyReleased(int keyCode)
		{
			if (EmulatorScreen.suspended)
			{
				return;
			}
			Emulator.getEventQueue().sendKeyEvent(134217728, keyCode);
		}

		public void Run()
		{
			// pack sizes the shell to the canvas size hints that SetScreenSize set, before the
			// window opens.
			this.shell.pack();
			// Only a position saved by controlMoved is restored; otherwise the platform places the
			// window.
			if (EmulatorScreen.locationX != -1 && EmulatorScreen.locationY != -1)
			{
				this.shell.setLocation(EmulatorScreen.locationX, EmulatorScreen.locationY);
			}
			this.shell.open();
			this.canvas.setFocus();
			// With a jar given, the title uses the MIDlet-Name property or, when that is absent,
			// the jar's file name, and the MIDlet starts in mode 1.
			if (Emulator.midletJar != null)
			{
				string name = Emulator.getEmulator().getAppProperty("MIDlet-Name");
				this.shell.setText(new java.lang.StringBuffer().append("KEmulator - ").append(name != null ? name : new java.io.File(Emulator.midletJar).getName()).toString());
				MIDletLauncher.start(Emulator.midletJar);
				this.SetMode(1);
			}
			// Starts the game pad polling on the display timer, which ControllerPollRunnable keeps
			// going.
			this.display.timerExec(20, new ControllerPollRunnable(this.display));
			while (!this.shell.isDisposed())
			{
				if (!this.display.readAndDispatch())
				{
					this.display.sleep();
				}
			}
			// After the window closes, a started MIDlet (mode 1 or 2) is destroyed and the options
			// are saved. Only then is the display disposed, which disposes every window left on
			// it.
			if (this.screenMode != 0)
			{
				MIDletLauncher.destroy();
			}
			((OptionsDialog)Emulator.getEmulator().getProperty()).saveProperties();
			this.display.dispose();
		}

		public int getWidth()
		{
			return this.screenWidth;
		}

		public int getHeight()
		{
			return this.screenHeight;
		}

		public IImage getScreenImg()
		{
			return this.screenImg;
		}

		public void repaint()
		{
			if (this.redrawPending)
			{
				return;
			}
			this.redrawPending = true;
			// The screen itself is the Runnable handed on; its run() does the redraw.
			RunnableDispatcher.b(this);
		}

		public void run()
		{
			// Cleared before redrawing, so a repaint() that comes during the redraw asks for
			// another one.
			this.redrawPending = false;
			// The window may have closed, and its canvas been disposed, before this runs.
			if (!this.canvas.isDisposed())
			{
				this.canvas.redraw();
			}
		}

		public void startVibra(long duration)
		{
			// With vibration off in the settings, the call is ignored and no thread starts.
			if (!EmulatorState.enableVibration)
			{
				return;
			}
			this.vibraDuration = duration;
			// The first call starts a jitter thread. Later calls while one exists only reset the
			// start time, so the new duration is timed from now.
			if (this.jitter == null)
			{
				this.jitter = new RandomJitterRunnable(this);
				new java.lang.Thread(this.jitter).start();
			}
			else
			{
				this.vibraStart = java.lang.System.currentTimeMillis();
			}
		}

		public void stopVibra()
		{
			// A local copy, so a SetJitter(null) between the check and the use cannot null it.
			// Stopping only sets stopRequested; the thread is not joined here.
			RandomJitterRunnable current = this.jitter;
			if (current != null)
			{
				current.stopRequested = true;
			}
		}

		private void SetMode(int mode)
		{
			this.screenMode = mode;
			// In mode 2 the pause item reads Resume, in other modes Pause. The status reads Paused
			// only in mode 2 and Running otherwise.
			this.pauseItem.setText(mode == 2 ? Localization.GetLocalizedString("MENU_MIDLET_RESUME", "Resume") : Localization.GetLocalizedString("MENU_MIDLET_PAUSE", "Pause"));
			this.pauseItem.setEnabled(mode != 0);
			this.restartItem.setEnabled(mode != 0);
			this.statusText = mode == 2 ? Localization.GetLocalizedString("STATUS_PAUSED", "Paused") : Localization.GetLocalizedString("STATUS_RUNNING", "Running");
			// The label update runs directly, on the calling thread.
			new LabelUpdater(this).run();
		}

		private void SetScreenSize()
		{
			DeviceProfiles.a();
			// The image is kept when the profile size is unchanged, so the MIDlet's drawing
			// survives; for example, 240x320 before and after keeps the same image.
			if (this.screenImg != null && this.screenWidth == DeviceProfiles.screenWidth && this.screenHeight == DeviceProfiles.screenHeight)
			{
				return;
			}
			this.screenWidth = DeviceProfiles.screenWidth;
			this.screenHeight = DeviceProfiles.screenHeight;
			// A new image replaces the old one. Only the canvas hints change here; the shell
			// resizes on a later pack, as Run and the options action do.
			this.screenImg = this.emulator.newImage(this.screenWidth, this.screenHeight, false, 0xFFFFFF);
			this.canvasData.widthHint = this.screenWidth;
			this.canvasData.heightHint = this.screenHeight;
		}

		private void CreateContents()
		{
			GridLayout gridLayout = new GridLayout();
			gridLayout.numColumns = 1;
			gridLayout.marginWidth = 0;
			gridLayout.marginHeight = 0;
			gridLayout.verticalSpacing = 0;
			this.shell = new Shell(224);
			this.shell.setText("KEmulator");
			this.shell.setImage(new Image(this.display, java.lang.Object.instancehelper_getClass(this).getResourceAsStream("/res/icon")));
			this.shell.setLayout(gridLayout);
			this.shell.addShellListener(new ShellDeactivatedAdapter(this));
			// The screen listens to its own shell: moves save the position, and disposal closes
			// the tool windows.
			this.shell.addControlListener(this);
			this.shell.addDisposeListener(this);
			this.CreateMenu();
			this.canvasData = new GridData();
			this.canvas = new Canvas(this.shell, 262144);
			this.canvas.setLayoutData(this.canvasData);
			this.canvas.addPaintListener(this);
			this.canvas.addKeyListener(this);
			this.canvas.addMouseListener(this);
			this.canvas.addMouseListener(new ThreadStarterMouseListener(this));
			this.canvas.addMouseMoveListener(this);
			this.statusLabel = new CLabel(this.shell, 0);
			this.statusLabel.setLayoutData(new GridData(768));
			this.statusLabel.setText(this.statusText);
			// Called last because it writes canvasData, which must exist by then.
			this.SetScreenSize();
		}

		private void CreateMenu()
		{
			Menu menuBar = new Menu(this.shell, 2);
			Menu midletMenu = this.CreateSubMenu(menuBar, Localization.GetLocalizedString("MENU_MIDLET", "Midlet"));
			this.pauseItem = this.CreateItem(midletMenu, Localization.GetLocalizedString("MENU_MIDLET_PAUSE", "Pause"));
			this.pauseItem.setEnabled(false);
			this.restartItem = this.CreateItem(midletMenu, Localization.GetLocalizedString("MENU_MIDLET_RESTART", "Restart"));
			this.restartItem.setEnabled(false);
			new MenuItem(midletMenu, 2);
			// Made directly rather than through CreateItem; its selection mirrors
			// EmulatorState.recordKeys, and each selection copies it back.
			this.recordKeysItem = new MenuItem(midletMenu, 32);
			this.recordKeysItem.setText(Localization.GetLocalizedString("MENU_MIDLET_RECORD_KEYS", "Record Keys"));
			this.recordKeysItem.setSelection(EmulatorState.recordKeys);
			this.recordKeysItem.addSelectionListener(this);
			this.playRecordItem = this.CreateItem(midletMenu, Localization.GetLocalizedString("MENU_MIDLET_PLAY_RECORD", "Play Record..."));
			new MenuItem(midletMenu, 2);
			this.exitItem = this.CreateItem(midletMenu, Localization.GetLocalizedString("MENU_MIDLET_EXIT", "Exit"));
			Menu toolMenu = this.CreateSubMenu(menuBar, Localization.GetLocalizedString("MENU_TOOL", "Tool"));
			this.optionsItem = this.CreateItem(toolMenu, Localization.GetLocalizedString("MENU_TOOL_OPTIONS", "Options..."));
			new MenuItem(toolMenu, 2);
			this.keypadItem = this.CreateItem(toolMenu, Localization.GetLocalizedString("MENU_TOOL_KEYPAD", "Keypad"));
			this.logItem = this.CreateItem(toolMenu, Localization.GetLocalizedString("MENU_TOOL_LOG", "Log"));
			this.infoItem = this.CreateItem(toolMenu, Localization.GetLocalizedString("MENU_TOOL_INFO", "Info"));
			this.m3gViewItem = this.CreateItem(toolMenu, Localization.GetLocalizedString("MENU_TOOL_M3G_VIEW", "M3G View"));
			this.watcherItem = this.CreateItem(toolMenu, Localization.GetLocalizedString("MENU_TOOL_WATCHER", "Watcher"));
			Menu helpMenu = this.CreateSubMenu(menuBar, Localization.GetLocalizedString("MENU_HELP", "Help"));
			this.aboutItem = this.CreateItem(helpMenu, Localization.GetLocalizedString("MENU_HELP_ABOUT", "About"));
			this.shell.setMenuBar(menuBar);
		}

		private Menu CreateSubMenu(Menu menuBar, string text)
		{
			MenuItem menuItem = new MenuItem(menuBar, 64);
			menuItem.setText(text);
			Menu menu = new Menu(this.shell, 4);
			menuItem.setMenu(menu);
			return menu;
		}

		private MenuItem CreateItem(Menu menu, string text)
		{
			// Every item made here reports to this screen's widgetSelected.
			MenuItem menuItem = new MenuItem(menu, 8);
			menuItem.setText(text);
			menuItem.addSelectionListener(this);
			return menuItem;
		}

		public void widgetSelected(SelectionEvent e)
		{
			// Nothing is done in the listener itself: the selected widget goes into a
			// MenuSelectionRunnable passed to RunnableDispatcher.b.
			RunnableDispatcher.b(new MenuSelectionRunnable(this, e.widget));
		}

		/// <summary>
		/// Per-item menu actions, chosen by comparing the widget with each stored item.
		/// </summary>
		internal void a(Widget widget)
		{
			if (widget == this.exitItem)
			{
				this.shell.close();
			}
			else if (widget == this.pauseItem)
			{
				// Toggles only between running (1) and paused (2); with no MIDlet (mode 0) nothing
				// happens.
				if (this.screenMode == 1)
				{
					MIDletLauncher.pause();
					this.SetMode(2);
				}
				else if (this.screenMode == 2)
				{
					MIDletLauncher.resume();
					this.SetMode(1);
				}
			}
			else if (widget == this.recordKeysItem)
			{
				EmulatorState.recordKeys = this.recordKeysItem.getSelection();
			}
			else if (widget == this.playRecordItem)
			{
				FileDialog dialog = new FileDialog(this.shell, 4096);
				dialog.setText(Localization.GetLocalizedString("MENU_MIDLET_PLAY_RECORD", "Play Record..."));
				dialog.setFilterPath(new java.lang.StringBuffer().append(Emulator.getAbsolutePath()).append("/records").toString());
				dialog.setFilterExtensions(new string[] { "*.rec" });
				string file = dialog.open();
				// The recording's first line names the jar to run; when no jar is read, nothing
				// changes.
				string jar = InputRecording.ReadFirstLine(file);
				if (jar != null)
				{
					// the recording's MIDlet starts again and its recorded keys drive it
					MIDletLauncher.destroy();
					EmulatorState.recordFile = file;
					EmulatorState.isPlayBack = true;
					Emulator.midletJar = jar;
					MIDletLauncher.start(jar);
					this.SetMode(1);
				}
			}
			else if (widget == this.restartItem)
			{
				// Restart leaves the screen in mode 1, even when it was paused.
				MIDletLauncher.restart();
				this.SetMode(1);
			}
			else if (widget == this.optionsItem)
			{
				((OptionsDialog)Emulator.getEmulator().getProperty()).ShowDialog(this.shell);
				// After the options dialog returns, the screen is resized if the profile size
				// changed, the shell is packed to fit, and a repaint is queued to refill the
				// image.
				this.SetScreenSize();
				this.shell.pack();
				Emulator.getEventQueue().queueRepaint();
			}
			else if (widget == this.keypadItem)
			{
				// Keypad, log and info each toggle: shown when closed, hidden or closed when open.
				if (this.keypad.IsOpened())
				{
					this.keypad.Hide();
				}
				else
				{
					this.keypad.Show(this.shell);
				}
			}
			else if (widget == this.logItem)
			{
				if (this.log.IsOpened())
				{
					this.log.Hide();
				}
				else
				{
					this.log.Show(this.shell);
				}
			}
			else if (widget == this.infoItem)
			{
				if (this.infoWindow.IsOpened())
				{
					this.infoWindow.Close();
				}
				else
				{
					this.infoWindow.Show(this.shell);
				}
			}
			else if (widget == this.m3gViewItem)
			{
				// Each choice opens a new M3G view window; earlier ones stay open.
				new ControlHost().Open(this.shell);
			}
			else if (widget == this.watcherItem)
			{
				this.watcher.Show(this.shell);
			}
			else if (widget == this.aboutItem)
			{
				new AboutDialog().ShowAndWait(this.shell);
			}
		}

		public void widgetDefaultSelected(SelectionEvent e)
		{
		}

		public void keyPressed(KeyEvent e)
		{
			// The key code has bit 0x01000000 masked off before lookup, the same as in
			// keyReleased, so a press and its release map to the same index.
			int index = KeyCodeTable.c(e.keyCode & -16777217);
			// Dropped: keys with no index, every key while SetKeyEnabled(false) is in force, and
			// repeats of a held key unless key repeat is enabled.
			if (index < 0 || !this.keyEnabled || this.keysHeld[index] && !EmulatorState.enableKeyRepeat)
			{
				return;
			}
			this.keysHeld[index] = true;
			this.KeyPressed(java.lang.Integer.parseInt(KeyCodeTable.KeyMap[index]));
		}

		public void keyReleased(KeyEvent e)
		{
			int index = KeyCodeTable.c(e.keyCode & -16777217);
			// Releases are not gated by keyEnabled, so a key held when keys were disabled still
			// gets released. A key never recorded as pressed is ignored.
			if (index < 0 || !this.keysHeld[index])
			{
				return;
			}
			this.ReleaseKey(index);
		}

		public void mouseDown(MouseEvent e)
		{
			// Only button 1 produces pointer events.
			if (e.button != 1)
			{
				return;
			}
			this.mouseHeld = true;
			this.mouseDownX = e.x;
			this.mouseDownY = e.y;
			// Focus moves to the canvas so later key presses reach its key listener.
			this.canvas.setFocus();
			// The press (0) is sent only while a MIDlet runs and input is not suspended; SetInfo
			// updates in any mode.
			if (!EmulatorScreen.suspended && this.screenMode == 1)
			{
				Emulator.getEventQueue().sendPointerEvent(0, e.x, e.y);
			}
			this.SetInfo(e.x, e.y);
		}

		public void mouseUp(MouseEvent e)
		{
			// A button-up with no matching button-down on the canvas sends nothing.
			if (e.button != 1 || !this.mouseHeld)
			{
				return;
			}
			this.mouseHeld = false;
			if (!EmulatorScreen.suspended && this.screenMode == 1)
			{
				Emulator.getEventQueue().sendPointerEvent(1, e.x, e.y);
			}
		}

		public void mouseDoubleClick(MouseEvent e)
		{
		}

		public void mouseMove(MouseEvent e)
		{
			// Moves send drag events (2) only while the button is held; SetInfo still follows the
			// cursor.
			if (this.mouseHeld && !EmulatorScreen.suspended && this.screenMode == 1)
			{
				Emulator.getEventQueue().sendPointerEvent(2, e.x, e.y);
			}
			this.SetInfo(e.x, e.y);
		}

		private void SetInfo(int x, int y)
		{
			// The bounds checks keep the pixel index inside the image; outside the screen, the
			// info text stays as it was.
			if (!this.infoWindow.IsOpened() || x < 0 || y < 0 || x >= this.screenWidth || y >= this.screenHeight)
			{
				return;
			}
			// Pixels are row-major: with width 240, (10,2) is element 2*240+10 = 490. The mask
			// keeps the low 24 bits and drops the top byte.
			int color = this.screenImg.getData()[y * this.screenWidth + x] & 0xFFFFFF;
			// The rectangle spans from the press point to the cursor: press at (5,20) with the
			// cursor at (15,8) gives Rect(5,8,10,12). With no button held, all four values are 0.
			int rectX = this.mouseHeld ? java.lang.Math.min(this.mouseDownX, x) : 0;
			int rectY = this.mouseHeld ? java.lang.Math.min(this.mouseDownY, y) : 0;
			int rectW = this.mouseHeld ? java.lang.Math.abs(x - this.mouseDownX) : 0;
			int rectH = this.mouseHeld ? java.lang.Math.abs(y - this.mouseDownY) : 0;
			// When infoColorHex is true, the colour is written as three decimal parts, so 0x12AB34
			// gives 18,171,52. Otherwise it is written as 0x followed by hex with no leading
			// zeros, so 0x00FF00 gives 0xff00.
			this.infoWindow.SetInfo(new java.lang.StringBuffer().append("Pos(").append(x).append(",").append(y).append(")\nColr(").append(EmulatorState.infoColorHex ? new java.lang.StringBuffer().append(color >> 16).append(",").append(color >> 8 & 0xFF).append(",").append(color & 0xFF).toString() : new java.lang.StringBuffer().append("0x").append(java.lang.Integer.toHexString(color)).toString()).append(")\nRect(").append(rectX).append(",").append(rectY).append(",").append(rectW).append(",").append(rectH).append(")").toString());
		}

		public void paintControl(PaintEvent e)
		{
			// The MIDlet's event thread holds the image while it paints, and may itself wait for this thread (a println's
			// syncExec from a thread it waits for): no endless wait here; its repaint() afterwards paints the frame.
			if (!System.Threading.Monitor.TryEnter(this.screenImg, 100))
			{
				return;
			}
			try
			{
				// With graphics2DEngine 1 the image is cast to AwtRenderer, with any other value
				// to SwtRenderer; the cast throws if screenImg is not of that type.
				if (EmulatorState.graphics2DEngine == 1)
				{
					((emulator.graphics2D.awt.AwtRenderer)this.screenImg).Paint(e.gc, 0, 0);
				}
				else
				{
					((emulator.graphics2D.swt.SwtRenderer)this.screenImg).Paint(e.gc, 0, 0);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this.screenImg);
			}
		}

		public void controlMoved(ControlEvent e)
		{
			// Saved into the statics so the next Run places a new window here.
			EmulatorScreen.locationX = this.shell.getLocation().x;
			EmulatorScreen.locationY = this.shell.getLocation().y;
		}

		public void controlResized(ControlEvent e)
		{
		}

		public void widgetDisposed(DisposeEvent e)
		{
			// Closing the main window also hides the keypad and log and closes the info window.
			this.keypad.Hide();
			this.infoWindow.Close();
			this.log.Hide();
		}

		// Polls the game pads on the display's timer: their buttons and sticks reach the event queue as keys.
		private sealed class ControllerPollRunnable : java.lang.Object, java.lang.Runnable
		{
			private readonly Display display;

			internal ControllerPollRunnable(Display display)
			{
				this.display = display;
			}

			public void run()
			{
				// timerExec runs this on the display's UI thread.
				GamepadInput.PollControllers();
				if (!this.display.isDisposed())
				{
					// Reschedules itself every 20 ms; the chain stops once the display is
					// disposed.
					this.display.timerExec(20, this);
				}
			}
		}
	}
}
