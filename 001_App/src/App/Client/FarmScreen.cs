/*
 * Runs the farm view as a lazily created singleton game screen. It draws the roster's plots in a
 * four-column grid, with overlays, badges, info boxes and timed speech bubbles. A bottom toolbar
 * of tool icons maps each tool to an ActiveMode through hostModes or guestModes, picked by
 * MonsterRoster's IsDirty flag. Key presses, pointer taps and the act command then choose a plot
 * and call UseToolOnSelectedPlot, which hands it to one Apply method per mode. Those methods call
 * QueueAction, which marks the plot busy and batches coded entries; Update sends the batch, clears
 * stale busy flags and runs the periodic request. Per-plot message text and timestamps sit in
 * static arrays, so they outlive a torn-down instance.
 */
using System.Runtime.CompilerServices;
using App.Buddy.Screens;
using App.Contacts.Items;
using App.Dialogs;
using App.Dispatch;
using App.Effects;
using App.Game.Farm.Messages;
using App.Game.Sprites;
using App.Game.Views;
using App.Me.Messaging;
using App.Me.Screens;
using App.Screens;
using App.Widgets.Animation;
using game.platform;
using vn.me.core;
using vn.me.Ui;

namespace App.Client
{
    /// <summary>
    /// Singleton screen: the constructor is private, so GetInstance is the only way to build one.
    /// Receive code 9 clears the instance and frees its images.
    /// </summary>
    public sealed class FarmScreen : GameScreen
    {
        public static void ReservedHook()
        {
        }

        /// <summary>
        /// Creates the screen on first use and returns the same object after that. Receive case 9
        /// sets instance back to null, so the next call builds a fresh screen and loads the images
        /// again.
        /// </summary>
        public static FarmScreen GetInstance()
        {
            if (FarmScreen.instance == null)
            {
                FarmScreen.instance = new FarmScreen();
            }
            return FarmScreen.instance;
        }

        /// <summary>
        /// Queues a bubble for a plot, wrapping text wider than half the screen minus 4 pixels. On
        /// a 240-pixel screen the limit is 116, so a 150-pixel line becomes several lines from
        /// WrapText. The byte is read as signed, so a value of 128 or more turns negative and
        /// SetMessage then drops it.
        /// </summary>
        public static void ShowMessage(byte b, string str)
        {
            int num = (sbyte)b;
            int num2 = BaseCanvas.ScreenWidth / 2 - 4;
            RichText font;
            if ((font = Assets.ol).MeasureWidth(str) > num2)
            {
                string[] array = font.WrapText(str, num2);
                FarmScreen.GetInstance();
                FarmScreen.SetMessage((byte)num, array);
            }
            else
            {
                FarmScreen.GetInstance();
                FarmScreen.SetMessage((byte)num, new string[]
                {
                    str
                });
            }
        }

        /// <summary>
        /// Places MainMenu in the 40-pixel band just above the bottom row, creating it on first
        /// use, and adds it to the screen. The menu is only filled when both vectors are given;
        /// ConsumeItem passes two nulls to re-place and re-add the menu with its current contents.
        /// </summary>
        public void RebuildMenu(java.util.Vector vector, java.util.Vector vector2)
        {
            // Any alert still pending is closed first, so it does not sit over the rebuilt menu.
            global::App.Me.Screens.AlertBox.CloseIfPending();
            if (this.MainMenu == null)
            {
                ItemListPanel.InitializeStatics();
                this.MainMenu = new ItemListPanel(null, null, null);
            }
            // Spans the screen width less IconPadding on each side, and ends IconPadding above the
            // RowHeight row. With a 320-pixel screen, RowHeight 20 and padding 4, the top edge is
            // 320 - 20 - 40 - 4 = 256.
            this.MainMenu.SetBounds(Theme.IconPadding, BaseCanvas.ScreenHeight - Theme.RowHeight - 40 - Theme.IconPadding, BaseCanvas.ScreenWidth - (Theme.IconPadding << 1), 40);
            if (vector != null && vector2 != null)
            {
                this.MainMenu.Populate(0, vector, vector2, null, new MenuCommand(1, GameMessageHub.GetText(10), this.MainMenu), null);
            }
            // Refresh reattaches this screen as the toolbar's listener and marks the toolbar as
            // detached.
            this.Refresh();
            base.AddWidget(this.MainMenu);
        }

        /// <summary>
        /// Restarts the 120-second window that Update uses before it sends the next cancel request.
        /// </summary>
        public static void MarkSaveTime()
        {
            FarmScreen.lastSaveTime = java.lang.System.currentTimeMillis();
        }

        /// <summary>
        /// Clears every busy marker, so the spinners stop and UseToolOnSelectedPlot accepts any
        /// plot again.
        /// </summary>
        public void ClearPlotBusy()
        {
            int num = 0;
            while (num < this.plotBusy.Length)
            {
                this.plotBusy[num] = false;
                num++;
            }
        }

        /// <summary>
        /// Builds the toolbar for the current IsDirty state and navigates to this screen. The
        /// toolbar starts with tool 0 selected, and its icons, size and soft-key commands depend on
        /// that flag.
        /// </summary>
        public void EnterFarm()
        {
            this.selectedTool = 0;
            // The avatar and the compact player info both need IsDirty; screen width picks one of
            // them, with 180 pixels as the split. With IsDirty false, both are off.
            this.showAvatar = (MonsterRoster.GetInstance().IsDirty && BaseCanvas.ScreenWidth > 180);
            this.compactInfo = (MonsterRoster.GetInstance().IsDirty && BaseCanvas.ScreenWidth <= 180);
            ShapeMatcher.ComputeCells();
            // The old toolbar is removed, and toolBarDetached tells RefreshMenuSelection to add
            // the new bar back and set its slide positions.
            this.RemoveWidget(this.toolBar);
            this.toolBarDetached = true;
            // Each icon array is built once and reused on later visits; Receive case 9 nulls them
            // along with the images they hold.
            if (MonsterRoster.GetInstance().IsDirty)
            {
                if (this.hostToolIcons == null)
                {
                    this.hostToolIcons = new game.platform.IImage[]
                    {
                        this.toolIcon1,
                        this.toolIcon2,
                        this.toolIcon3,
                        this.toolIcon4,
                        this.toolIcon5,
                        this.toolIcon6
                    };
                }
            }
            else if (this.guestToolIcons == null)
            {
                this.guestToolIcons = new game.platform.IImage[]
                {
                    this.guestToolIcon1,
                    this.guestToolIcon2,
                    this.toolIcon3,
                    this.toolIcon4,
                    this.guestToolIcon5
                };
            }
            if (MonsterRoster.GetInstance().IsDirty)
            {
                this.activeToolIcons = this.hostToolIcons;
            }
            else
            {
                this.activeToolIcons = this.guestToolIcons;
            }
            // The toolbar takes its items as a vector, so the icons are copied into one in order.
            // Icon position later becomes the index into hostModes or guestModes.
            java.util.Vector vector = new java.util.Vector();
            int num = 0;
            while (num < this.activeToolIcons.Length)
            {
                vector.addElement(this.activeToolIcons[num]);
                num++;
            }
            ItemListPanel.InitializeStatics();
            this.toolBar = new ItemListPanel(this.menuCommand, null, this.leaveCommand);
            // On screens wider than 224 pixels the bar has a fixed width, centred: 224 for the six
            // host icons and 195 for the five guest icons. A 240-pixel screen puts the host bar at
            // x = (240 - 224) >> 1 = 8. Narrower screens stretch it edge to edge within the
            // padding.
            if (BaseCanvas.ScreenWidth > 224)
            {
                if (this.activeToolIcons == this.hostToolIcons)
                {
                    this.toolBar.SetBounds(BaseCanvas.ScreenWidth - 224 >> 1, BaseCanvas.ScreenHeight, 224, 40);
                }
                else
                {
                    this.toolBar.SetBounds(BaseCanvas.ScreenWidth - 195 >> 1, BaseCanvas.ScreenHeight, 195, 40);
                }
            }
            else
            {
                this.toolBar.SetBounds(Theme.IconPadding, BaseCanvas.ScreenHeight, BaseCanvas.ScreenWidth - (Theme.IconPadding << 1), 40);
            }
            // The middle command has code 5, so choosing an icon comes back to Receive case 5. The
            // left and right soft keys are the menu and leave commands when IsDirty is set, and
            // the guest-menu and home commands otherwise.
            this.toolBar.Populate(1, vector, new java.util.Vector(), MonsterRoster.GetInstance().IsDirty ? this.menuCommand : this.guestMenuCommand, new MenuCommand(5, "", this), MonsterRoster.GetInstance().IsDirty ? this.leaveCommand : this.homeCommand);
            this.RefreshMenuSelection();
            // A stopped StripeBackdrop is added to the shared animation list before navigating.
            StripeBackdrop backdrop = new StripeBackdrop();
            backdrop.Stop();
            GameScreen.Animations.addElement(backdrop);
            this.Navigate(1);
        }

        /// <summary>
        /// Static entry point that queues code 93 for the given plot with no item argument (-1),
        /// the same entry ConfirmRemove queues for plots with no kind.
        /// </summary>
        internal static void ScheduleAction(FarmScreen screen, int num, long value)
        {
            screen.QueueAction(num, 93, value, -1);
        }

        /// <summary>
        /// Sets up layout, images, commands, cursor counters, clouds and the per-plot busy tables.
        /// The order matters: LoadImages must run before the offsetY calculation below, because
        /// that reads plotImage and farmHeight.
        /// </summary>
        private FarmScreen()
            : base(true)
        {
            // Centres a 320 by 320 field on the canvas centre. offsetY is replaced further down.
            this.offsetX = BaseCanvas.CenterX - 160;
            this.offsetY = BaseCanvas.CenterY - 160;
            this.pendingActions = new java.util.Vector();
            // There are 64 busy slots, indexed by plot number, so any plot index the grid can
            // reach has a slot.
            this.plotBusy = new bool[64];
            this.plotBusySince = new long[64];
            this.busyFrame = 0;
            this.hoverIndex = -1;
            this.Title = "FARM_SCREEN";
            FarmScene.ConfigureDisplay(this);
            this.LoadImages();
            this.CreateMenuButtons();
            this.labelWidth = Assets.ol.MeasureWidth(new java.lang.StringBuilder().append(GameMessageHub.GetText(57)).append(": ").toString());
            // IsDirty is forced on, so the first EnterFarm uses the host tool set and host
            // commands.
            MonsterRoster.GetInstance().IsDirty = true;
            this.selectedTool = 0;
            this.selectedPlot = 0;
            this.cursorX = new ShiftCounter();
            this.cursorY = new ShiftCounter();
            // Creates two more clouds than Util.NextIndex(2) returns. Each starts at a random
            // point inside the 320 by 320 field with its target equal to its start, so it begins
            // at rest.
            int num = Util.NextIndex(2) + 2;
            this.clouds = new MapCamera[num];
            for (int i = 0; i < num; i++)
            {
                this.clouds[i] = new MapCamera();
                this.clouds[i].currentX = Util.NextIndex(320);
                this.clouds[i].currentY = Util.NextIndex(320);
                this.clouds[i].targetX = this.clouds[i].currentX;
                this.clouds[i].targetY = this.clouds[i].currentY;
                this.clouds[i].MaxX = 320;
                this.clouds[i].MaxY = 320;
            }
            // menuTop is the top of the bottom command row. The grid centring below uses it, and
            // Receive case 5 starts the cursor's vertical position there.
            this.menuTop = BaseCanvas.ScreenHeight - Theme.RowHeight;
            // When the 320-pixel field is taller than the screen, the four plot rows are centred
            // between y = 37 and menuTop. Example: screen height 300, RowHeight 20 (menuTop 280),
            // plot height 40 gives (280 - 37 - 160) / 2 + 37 = 78, so offsetY = 78 - 109 = -31 and
            // the grid top lands at 78. Otherwise the field is drawn from the top with no offset.
            if (this.farmHeight > BaseCanvas.ScreenHeight)
            {
                int num2 = (this.menuTop - 37 - 4 * this.plotImage.getHeight()) / 2 + 37;
                this.offsetY = num2 - 109;
            }
            else
            {
                this.offsetY = 0;
            }
            int num3 = 0;
            while (num3 < this.plotBusy.Length)
            {
                this.plotBusy[num3] = false;
                num3++;
            }
        }

        /// <summary>
        /// Stores the wrapped lines and the current time for one plot. Only indexes from 0 up to,
        /// but not including, the roster Count are accepted; others are silently ignored.
        /// PaintBackground shows the bubble until 4 seconds have passed.
        /// </summary>
        private static void SetMessage(byte b, string[] array)
        {
            int num = (sbyte)b;
            if (num >= 0)
            {
                int num2 = (sbyte)MonsterRoster.GetInstance().Count;
                if (num < num2)
                {
                    FarmScreen.messageTimes[num] = java.lang.System.currentTimeMillis();
                    FarmScreen.messageLines[num] = array;
                }
            }
        }

        /// <summary>
        /// Marks the plot busy and appends a coded entry to the pending batch. The byte code is
        /// read as signed, and the extra argument is -1 when there is no item.
        /// </summary>
        private void QueueAction(int num, byte b, long num2, int num3)
        {
            int num4 = (sbyte)b;
            this.plotBusy[num] = true;
            this.plotBusySince[num] = java.lang.System.currentTimeMillis();
            // The batch timer starts only when the queue was empty, so Update measures 1.5 seconds
            // from the oldest unsent entry.
            if (this.pendingActions.isEmpty())
            {
                this.firstPendingTime = java.lang.System.currentTimeMillis();
            }
            // A batch only holds one code. Queuing 91, 91 and then 89 sends the two 91 entries at
            // once, and the 89 entry starts a new batch.
            if (!this.pendingActions.isEmpty() && num4 != ((ChunkHeader)this.pendingActions.lastElement()).Index)
            {
                GameClient.SendBatchUpdates(this.pendingActions);
                this.pendingActions.removeAllElements();
            }
            this.pendingActions.addElement(new ChunkHeader(num4, num2, num3));
        }

        /// <summary>
        /// A plot counts as ready when it has no time limit at all, or when MinutesLeft has reached
        /// zero or less.
        /// </summary>
        public static bool IsTimerDone(CharacterData dg)
        {
            return dg.FrameLimit == 0 || FarmScreen.MinutesLeft(dg) <= 0L;
        }

        /// <summary>
        /// A plot with a positive Kind needs confirmation first: the alert's confirm action is a
        /// LoadCallback carrying this screen, the plot index and its data. An empty plot queues
        /// code 93 right away.
        /// </summary>
        private void ConfirmRemove(CharacterData dg, int num)
        {
            if (dg.Kind > 0)
            {
                string message = GameMessageHub.GetText(109);
                global::App.Me.Screens.AlertBox.ShowWithActions(message, new MenuCommand(GameMessageHub.GetText(59), new LoadCallback(this, num, dg)), MenuCommand.CancelInstance);
            }
            else
            {
                this.QueueAction(num, 93, dg.CreatedAt, -1);
            }
        }

        /// <summary>
        /// Each command's number is the code that Receive switches on: 1 menu, 2 guest menu, 3
        /// home, 4 leave, 6 cancel, 7 act.
        /// </summary>
        public void CreateMenuButtons()
        {
            this.menuCommand = new MenuCommand(1, GameMessageHub.GetText(37), this);
            this.guestMenuCommand = new MenuCommand(2, GameMessageHub.GetText(37), this);
            this.homeCommand = new MenuCommand(3, GameMessageHub.GetText(60), this);
            this.leaveCommand = new MenuCommand(4, GameMessageHub.GetText(15), this);
            this.cancelCommand = new MenuCommand(6, GameMessageHub.GetText(46), this);
            this.actCommand = new MenuCommand(7, GameMessageHub.GetText(26), this);
        }

        /// <summary>
        /// Accepts indexes up to and including the roster Count, which is read as a signed byte, so
        /// the slot just past the last plot also passes.
        /// </summary>
        private static bool IsValidPlot(int num)
        {
            return num <= (sbyte)MonsterRoster.GetInstance().Count;
        }

        /// <summary>
        /// FrameLimit is taken as seconds; elapsed milliseconds become whole seconds, and the rest
        /// is truncated to minutes. Example: FrameLimit 600 with 125,000 ms elapsed gives (600 -
        /// 125) / 60 = 7. Once elapsed time passes the limit, the result goes negative.
        /// </summary>
        private static long MinutesLeft(CharacterData dg)
        {
            return (dg.FrameLimit - (java.lang.System.currentTimeMillis() - dg.StartMillis) / (long)1000) / (long)60;
        }

        /// <summary>
        /// With IsDirty set, a planted plot queues code 91 when Luck is positive, or else code 89
        /// when Stamina is positive; only one of the two is queued.
        /// </summary>
        private void ApplyCleanTool(CharacterData dg, int num)
        {
            if (MonsterRoster.GetInstance().IsDirty)
            {
                if (dg.Kind > 0)
                {
                    if ((sbyte)dg.Luck > 0)
                    {
                        this.QueueAction(num, 91, dg.CreatedAt, -1);
                        return;
                    }
                    if ((sbyte)dg.Stamina > 0)
                    {
                        this.QueueAction(num, 89, dg.CreatedAt, -1);
                    }
                }
            }
            else
            {
                // Without IsDirty, Luck is handled only when Variant is 0; a nonzero Variant shows
                // message 498 instead. If Luck queued nothing, Stamina is tried next, but a
                // positive Mode blocks it with the same message.
                if (dg.Kind > 0)
                {
                    bool flag = false;
                    if ((sbyte)dg.Luck > 0)
                    {
                        if ((sbyte)dg.Variant == 0)
                        {
                            this.QueueAction(num, 91, dg.CreatedAt, -1);
                            flag = true;
                        }
                        else
                        {
                            FarmScreen.ShowMessage((byte)(sbyte)this.selectedPlot, GameMessageHub.GetText(498));
                        }
                    }
                    if (!flag && (sbyte)dg.Stamina > 0)
                    {
                        if ((sbyte)dg.Mode > 0)
                        {
                            FarmScreen.ShowMessage((byte)(sbyte)this.selectedPlot, GameMessageHub.GetText(498));
                            return;
                        }
                        this.QueueAction(num, 89, dg.CreatedAt, -1);
                    }
                }
            }
        }

        /// <summary>
        /// Only with IsDirty and a planted plot. Stage must be exactly 5 to queue code 88; any
        /// other stage shows message 111 over the plot.
        /// </summary>
        private void ApplyHarvestTool(CharacterData dg, int num)
        {
            if (MonsterRoster.GetInstance().IsDirty && dg.Kind > 0)
            {
                if ((sbyte)dg.Stage != 5)
                {
                    FarmScreen.ShowMessage((byte)(sbyte)this.selectedPlot, GameMessageHub.GetText(111));
                    return;
                }
                this.QueueAction(num, 88, dg.CreatedAt, -1);
            }
        }

        /// <summary>
        /// Sets toolBarDetached, so the next RefreshMenuSelection puts the toolbar back on screen,
        /// and makes this screen the toolbar's listener again.
        /// </summary>
        public void Refresh()
        {
            this.toolBarDetached = true;
            if (this.toolBar != null)
            {
                this.toolBar.SetListener(this);
            }
        }

        /// <summary>
        /// Only without IsDirty and on a planted plot. Stages 3 to 4 accept the mark. A Variant of
        /// 3 or more shows message 113; otherwise code 92 is queued while Luck is below 3, and at 3
        /// nothing happens. Other stages show message 112.
        /// </summary>
        private void ApplyLuckMark(CharacterData dg, int num)
        {
            if (!MonsterRoster.GetInstance().IsDirty && dg.Kind > 0)
            {
                if ((sbyte)dg.Stage >= 3 && (sbyte)dg.Stage <= 4)
                {
                    if ((sbyte)dg.Variant >= 3)
                    {
                        FarmScreen.ShowMessage((byte)(sbyte)this.selectedPlot, GameMessageHub.GetText(113));
                        return;
                    }
                    if ((sbyte)dg.Luck < 3)
                    {
                        this.QueueAction(num, 92, dg.CreatedAt, -1);
                        return;
                    }
                }
                else
                {
                    FarmScreen.ShowMessage((byte)(sbyte)this.selectedPlot, GameMessageHub.GetText(112));
                }
            }
        }

        /// <summary>
        /// Only without IsDirty and on a planted plot. Stage 5 is refused with message 114 and a
        /// Mode of 3 or more with message 113. Code 90 is queued only while Stamina is below 3.
        /// </summary>
        private void ApplyStaminaMark(CharacterData dg, int num)
        {
            if (!MonsterRoster.GetInstance().IsDirty && dg.Kind > 0)
            {
                if ((sbyte)dg.Stage == 5)
                {
                    FarmScreen.ShowMessage((byte)(sbyte)this.selectedPlot, GameMessageHub.GetText(114));
                    return;
                }
                if ((sbyte)dg.Mode >= 3)
                {
                    FarmScreen.ShowMessage((byte)(sbyte)this.selectedPlot, GameMessageHub.GetText(113));
                    return;
                }
                if ((sbyte)dg.Stamina < 3)
                {
                    this.QueueAction(num, 90, dg.CreatedAt, -1);
                }
            }
        }

        /// <summary>
        /// Only without IsDirty. Stage must be 5, and a plot whose Speed is already positive is
        /// refused with message 116; otherwise code 87 is queued.
        /// </summary>
        private void ApplyStealTool(CharacterData dg, int num)
        {
            if (!MonsterRoster.GetInstance().IsDirty)
            {
                if ((sbyte)dg.Stage != 5)
                {
                    FarmScreen.ShowMessage((byte)(sbyte)this.selectedPlot, GameMessageHub.GetText(111));
                    return;
                }
                if ((sbyte)dg.Speed > 0)
                {
                    FarmScreen.ShowMessage((byte)(sbyte)this.selectedPlot, GameMessageHub.GetText(116));
                    return;
                }
                this.QueueAction(num, 87, dg.CreatedAt, -1);
            }
        }

        /// <summary>
        /// Only with IsDirty, and the item's LoadMode decides the rule. Modes 1 and 2 need an empty
        /// plot (Kind 0) and queue code 85; mode 3 needs a planted plot with Attack 0 below stage 5
        /// and queues code 84. Both pass the item's ImageId and then use up one item.
        /// </summary>
        private void ApplyItemTool(CharacterData dg, int num)
        {
            if (!MonsterRoster.GetInstance().IsDirty)
            {
                return;
            }
            if (this.ToolStateRef.LoadMode == 1 || this.ToolStateRef.LoadMode == 2)
            {
                if (dg.Kind != 0)
                {
                    // A planted plot refuses these items, with this fixed text shown in the plot's
                    // bubble.
                    FarmScreen.ShowMessage((byte)(sbyte)this.selectedPlot, "Mảnh đất này đã có cây");
                    return;
                }
                this.QueueAction(num, 85, dg.CreatedAt, this.ToolStateRef.ImageId);
                this.ConsumeItem();
                return;
            }
            else if (this.ToolStateRef.LoadMode == 3 && dg.Kind > 0 && (sbyte)dg.Attack == 0 && (sbyte)dg.Stage < 5)
            {
                this.QueueAction(num, 84, dg.CreatedAt, this.ToolStateRef.ImageId);
                this.ConsumeItem();
                return;
            }
        }

        /// <summary>
        /// Returns focus from plot targeting to the toolbar: MainMenu is removed, the toolbar is
        /// re-added if detached, the selected tool's icon is focused and ActiveMode becomes 101.
        /// </summary>
        public void RefreshMenuSelection()
        {
            this.RemoveWidget(this.MainMenu);
            if (this.toolBarDetached)
            {
                // Y2 is put at the bottom edge of the screen and TargetY at the resting row above
                // the command bar; the toolbar is only re-added in this detached case.
                this.toolBar.Y2 = BaseCanvas.ScreenHeight;
                this.toolBar.TargetY = BaseCanvas.ScreenHeight - Theme.RowHeight - 40 - Theme.IconPadding;
                base.AddWidget(this.toolBar);
            }
            this.toolBarDetached = false;
            // If selectedTool is past the end of the current icon set, for example after switching
            // from six host icons to five guest icons, the first icon gets focus instead.
            Widget widget = this.toolBar.GetChild(this.selectedTool);
            if (widget != null)
            {
                widget.Focus();
            }
            else
            {
                this.toolBar.GetChild(0).Focus();
            }
            // Mode 101 turns off the plot cursor and stops HandleKey and PointerPressed from
            // moving the plot selection.
            this.ActiveMode = 101;
            if (MonsterRoster.GetInstance().IsDirty)
            {
                this.toolBar.RightCommand = this.leaveCommand;
                ((Widget)this.toolBar).LeftCommand = this.menuCommand;
                return;
            }
            this.toolBar.RightCommand = this.homeCommand;
            ((Widget)this.toolBar).LeftCommand = this.guestMenuCommand;
        }

        /// <summary>
        /// Loads every image this screen draws from the farm resource bank and the shared Assets
        /// images, and fixes the field size at 320 by 320. It runs synchronized and is never
        /// inlined.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        private void LoadImages()
        {
            Assets.pt();
            // The bank must be opened before the indexed ImageLoader.a calls that follow, which
            // read entries from it by number.
            ImageLoader.a("/farm.dat");
            this.expandPlotImage = ImageLoader.a(0);
            this.ShopIcon = ImageLoader.a(17);
            this.SellIcon = ImageLoader.a(18);
            this.luckBadgeImage = ImageLoader.a(43);
            this.staminaBadgeImage = ImageLoader.a(42);
            this.plotImage = ImageLoader.a(2);
            this.readyPlotImage = ImageLoader.a(4);
            this.emptyPlotImage = ImageLoader.a(3);
            // Bank entries 32 to 41 fill slots 0 to 9. PaintBackground picks a slot from
            // ShapeMatcher.ActiveGrid minus one, so grid values 1 to 10 map here.
            this.shapePlotImages = new game.platform.IImage[10];
            for (int i = 32; i <= 41; i++)
            {
                this.shapePlotImages[i - 32] = ImageLoader.a(i);
            }
            this.attackOverlayImage = ImageLoader.a(1);
            this.toolIcon0 = Assets.Images.pf;
            this.toolIcon1 = Assets.Images.pg;
            this.toolIcon2 = Assets.Images.ph;
            this.toolIcon3 = Assets.Images.pi;
            this.toolIcon4 = Assets.Images.pj;
            this.toolIcon6 = Assets.Images.pk;
            this.toolIcon5 = Assets.Images.pl;
            this.guestToolIcon1 = Assets.Images.pm;
            this.guestToolIcon2 = Assets.Images.pn;
            this.guestToolIcon5 = Assets.Images.po;
            // Indexed by ActiveMode, with one normal and one pressed image per mode. Slots 0 and 3
            // stay null, so those modes draw no cursor, and slot 9 is filled later by
            // SelectPlantMode with the chosen item's image.
            this.cursorImages = new game.platform.IImage[10];
            this.cursorImages[0] = null;
            this.cursorImages[1] = ImageLoader.a(13);
            this.cursorImages[2] = ImageLoader.a(11);
            this.cursorImages[3] = null;
            this.cursorImages[4] = ImageLoader.a(15);
            this.cursorImages[5] = ImageLoader.a(9);
            this.cursorImages[6] = ImageLoader.a(7);
            this.cursorImages[7] = ImageLoader.a(5);
            this.cursorImages[8] = ImageLoader.a(9);
            this.pressedCursorImages = new game.platform.IImage[10];
            this.pressedCursorImages[0] = null;
            this.pressedCursorImages[1] = ImageLoader.a(14);
            this.pressedCursorImages[2] = ImageLoader.a(12);
            this.pressedCursorImages[3] = null;
            this.pressedCursorImages[4] = ImageLoader.a(16);
            this.pressedCursorImages[5] = ImageLoader.a(10);
            this.pressedCursorImages[6] = ImageLoader.a(8);
            this.pressedCursorImages[7] = ImageLoader.a(6);
            this.pressedCursorImages[8] = ImageLoader.a(10);
            this.farmWidth = 320;
            this.farmHeight = 320;
        }

        /// <summary>
        /// Uses up one of the selected item. When it was the last one, the entry is removed, the
        /// menu is re-placed, and the screen returns to toolbar mode 101; otherwise ReleaseItem is
        /// called on the menu.
        /// </summary>
        private void ConsumeItem()
        {
            if (this.MainMenu.GetSelectedCount() == 1)
            {
                this.MainMenu.RemoveSelected();
                this.RebuildMenu(null, null);
                this.ActiveMode = 101;
                return;
            }
            this.MainMenu.ReleaseItem();
        }

        /// <summary>
        /// Applies the active tool to selectedPlot. A busy plot is skipped, and the press
        /// animation, plot checks and a per-mode Apply method follow in that order.
        /// </summary>
        private void UseToolOnSelectedPlot()
        {
            // With IsDirty and the cursor on the slot just past the last plot, a cancel-all
            // request is sent before the busy check, so it goes out even when that slot is busy.
            if (MonsterRoster.GetInstance().IsDirty && this.selectedPlot == (sbyte)MonsterRoster.GetInstance().Count)
            {
                GameClient.SendCancelAll();
            }
            if (this.plotBusy[this.selectedPlot])
            {
                return;
            }

            // Makes PaintBackground use the pressed cursor image for three Update ticks.
            this.pressedFrames = 3;
            int num = this.selectedPlot;
            if (!FarmScreen.IsValidPlot(num))
                return;

            CharacterData dg = MonsterRoster.GetInstance().GetItem(this.selectedPlot);
            if (dg == null)
                return;

            // Dispatch by ActiveMode: 1 remove, 2 queue code 94 once the timer is done, 4 to 9 go
            // to their Apply methods, and any other mode does nothing.
            int num2 = this.ActiveMode;
            if (num2 == 1)
            {
                // Removal needs IsDirty and a planted plot.
                if (!FarmScreen.IsValidPlot(num) || !MonsterRoster.GetInstance().IsDirty || dg.Kind == 0)
                    return;
                this.ConfirmRemove(dg, num);
                return;
            }
            if (num2 == 2)
            {
                if (FarmScreen.IsTimerDone(dg))
                    this.QueueAction(num, 94, dg.CreatedAt, -1);
                return;
            }
            if (num2 == 4)
            {
                this.ApplyCleanTool(dg, num);
                return;
            }
            if (num2 == 5)
            {
                this.ApplyHarvestTool(dg, num);
                return;
            }
            if (num2 == 6)
            {
                this.ApplyLuckMark(dg, num);
                return;
            }
            if (num2 == 7)
            {
                this.ApplyStaminaMark(dg, num);
                return;
            }
            if (num2 == 8)
            {
                this.ApplyStealTool(dg, num);
                return;
            }
            if (num2 != 9)
                return;
            this.ApplyItemTool(dg, num);
        }

        /// <summary>
        /// Hides the growth and ready info boxes for some tools. With IsDirty set, tools 1 and 3
        /// hide them; without it, tools 0, 1 and 3 do.
        /// </summary>
        private bool IsInfoVisible()
        {
            return !MonsterRoster.GetInstance().IsDirty ? (this.selectedTool != 0 && this.selectedTool != 1 && this.selectedTool != 3) : (this.selectedTool != 1 && this.selectedTool != 3);
        }

        /// <summary>
        /// Moves the cursor target to the centre of the selected plot in the four-column grid that
        /// starts at (79, 109) plus the offsets. For plot 6 with 40 by 30 plot images: column 2 and
        /// row 1, so x = 79 + offsetX + 80 + 20 and y = 109 + offsetY + 30 + 15.
        /// </summary>
        private void UpdateCursorTarget()
        {
            int ba = 79 + this.offsetX;
            int bb = 109 + this.offsetY;
            int bc = this.plotImage.getWidth();
            int bd = this.plotImage.getHeight();
            ba = ba + this.selectedPlot % 4 * bc + (bc >> 1);
            bb = bb + this.selectedPlot / 4 * bd + (bd >> 1);
            this.cursorX.Target = ba;
            this.cursorY.Target = bb;
        }

        /// <summary>
        /// Handles every command this screen created. The argument is an object array whose first
        /// element is the MenuCommand, and its Code picks the action.
        /// </summary>
        public override void Receive(object obj)
        {
            switch (((MenuCommand)((object[])obj)[0]).Code)
            {
                // Builds the options list; the entry with code 12 is only offered when IsDirty is
                // set.
                case 1:
                    java.util.Vector vector = new java.util.Vector();
                    vector.addElement(new MenuCommand(11, GameMessageHub.GetText(21), this));
                    if (MonsterRoster.GetInstance().IsDirty)
                    {
                        vector.addElement(new MenuCommand(12, GameMessageHub.GetText(22), this));
                    }
                    vector.addElement(new MenuCommand(24, GameMessageHub.GetText(25), MenuHandler.Instance));
                    vector.addElement(new MenuCommand(31, GameMessageHub.GetText(23), MenuHandler.Instance));
                    vector.addElement(new MenuCommand(0, GameMessageHub.GetText(277), MenuHandler.Instance));
                    vector.addElement(new MenuCommand(38, GameMessageHub.GetText(310), MenuHandler.Instance));
                    base.ShowOptions(vector, 0);
                    break;
                // The guest menu is shown on whatever screen is current, not necessarily this one.
                case 2:
                    java.util.Vector vectorInternal = new java.util.Vector();
                    vectorInternal.addElement(MenuHandler.SharedCommand);
                    vectorInternal.addElement(new MenuCommand(38, GameMessageHub.GetText(310), MenuHandler.Instance));
                    vectorInternal.addElement(this.leaveCommand);
                    ((GameScreen)BaseCanvas.CurrentScreen).ShowOptions(vectorInternal, 0);
                    break;
                // Codes 3 and 4 only ask for confirmation; the confirm actions come back here as
                // codes 8 and 9.
                case 3:
                    MenuCommand ewChild = new MenuCommand(8, GameMessageHub.GetText(59), this);
                    global::App.Me.Screens.AlertBox.ShowWithActions(GameMessageHub.GetText(105), ewChild, MenuCommand.CancelInstance);
                    break;
                case 4:
                    MenuCommand ewChild2 = new MenuCommand(9, GameMessageHub.GetText(59), this);
                    global::App.Me.Screens.AlertBox.ShowWithActions(GameMessageHub.GetText(86), ewChild2, MenuCommand.CancelInstance);
                    break;
                // Runs when a toolbar icon is chosen. The focused icon's index becomes
                // selectedTool, and a negative index means nothing is focused, so the command is
                // ignored.
                case 5:
                {
                    this.selectedTool = this.toolBar.FindFocusedIndex();
                    if (this.selectedTool < 0)
                    {
                        return;
                    }
                    // Maps the icon to a mode. With IsDirty, tool 1 gives mode 0 and tool 5 gives
                    // mode 3; without it, tool 0 gives mode 6. Mode 0 sends a fixed four-byte
                    // message and mode 3 sends a ping, and both stay on the toolbar. Any other
                    // mode enters plot targeting with the act and cancel soft keys.
                    int num = MonsterRoster.GetInstance().IsDirty ? FarmScreen.hostModes[this.selectedTool] : FarmScreen.guestModes[this.selectedTool];
                    if (num == 0)
                    {
                        global::App.Me.Screens.AlertBox.ShowNotice();
                        MessageWriter em = new MessageWriter(108);
                        try
                        {
                            em.c().writeByte(15);
                            em.c().writeByte(120);
                            em.c().writeByte(0);
                            em.c().writeByte(100);
                        }
                        catch (java.lang.Exception)
                        {
                        }
                        GameClient.Outbox.a(em);
                        em.d();
                    }
                    else
                    {
                        if (num == 3)
                        {
                            GameMessageHub.SendPing();
                            global::App.Me.Screens.AlertBox.ShowNotice();
                        }
                        else
                        {
                            this.ActiveMode = num;
                            base.MiddleCommand = this.actCommand;
                            base.RightCommand = this.cancelCommand;
                            this.Refresh();
                        }
                    }
                    // The cursor starts on the chosen icon and moves to the plot. Icons are 36
                    // pixels apart in a centred strip 216 or 180 pixels wide. A 240-pixel host
                    // screen with tool 2 starts at x = ((240 - 216) >> 1) + 72 = 84, y = menuTop.
                    int tool = this.selectedTool;
                    this.cursorY.Position = this.menuTop;
                    if (MonsterRoster.GetInstance().IsDirty)
                    {
                        this.activeToolIcons = this.hostToolIcons;
                        this.cursorX.Position = (BaseCanvas.ScreenWidth - 216 >> 1) + tool * 36;
                    }
                    else
                    {
                        this.activeToolIcons = this.guestToolIcons;
                        this.cursorX.Position = (BaseCanvas.ScreenWidth - 180 >> 1) + tool * 36;
                    }
                    this.UpdateCursorTarget();
                    return;
                }
                // The cancel soft key leaves targeting and gives focus back to the toolbar.
                case 6:
                    this.RefreshMenuSelection();
                    return;
                case 7:
                    this.UseToolOnSelectedPlot();
                    return;
                // Confirmed action for code 3: shows the notice, sends message 108 with the
                // current player's id, and clears the roster flags.
                case 8:
                {
                    global::App.Me.Screens.AlertBox.ShowNotice();
                    int id = GameState.CurrentPlayer.Id;
                    MessageWriter em2 = new MessageWriter(108);
                    try
                    {
                        em2.c().writeByte(1);
                        em2.c().writeByte(96);
                        em2.c().writeInt(id);
                    }
                    catch (java.lang.Exception)
                    {
                    }
                    GameClient.Outbox.a(em2);
                    em2.d();
                    MonsterRoster.GetInstance().ClearFlags();
                    return;
                }
                // Confirmed leave for code 4: frees this screen's images and shared asset caches
                // and clears the singleton, then goes to AreaSelectScreen. Any later GetInstance
                // builds and loads a new screen.
                case 9:
                    global::App.Me.Screens.AlertBox.ShowDefaultNotice();
                    MonsterRoster.GetInstance().ClearFlags();
                    ShopScreen.ClearAll();
                    this.expandPlotImage = null;
                    this.ShopIcon = null;
                    this.SellIcon = null;
                    this.luckBadgeImage = null;
                    this.staminaBadgeImage = null;
                    this.plotImage = null;
                    this.readyPlotImage = null;
                    this.emptyPlotImage = null;
                    this.shapePlotImages = null;
                    this.attackOverlayImage = null;
                    this.toolIcon0 = null;
                    this.toolIcon1 = null;
                    this.toolIcon2 = null;
                    this.toolIcon3 = null;
                    this.toolIcon4 = null;
                    this.toolIcon6 = null;
                    this.toolIcon5 = null;
                    this.guestToolIcon1 = null;
                    this.guestToolIcon2 = null;
                    this.guestToolIcon5 = null;
                    this.hostToolIcons = null;
                    this.guestToolIcons = null;
                    for (int i = 0; i < 8; i++)
                    {
                        this.cursorImages[i] = null;
                        this.pressedCursorImages[i] = null;
                    }
                    this.activeToolIcons = null;
                    FarmScreen.instance = null;
                    Assets.b();
                    Assets.d();
                    Assets.a();
                    ShopScreen.ClearAll();
                    ItemListPanel.ClearFillImage();
                    java.lang.System.gc();
                    // The same stopped backdrop that EnterFarm adds is added here, before the
                    // scene is reset and the next screen is opened.
                    StripeBackdrop backdrop = new StripeBackdrop();
                    backdrop.Stop();
                    GameScreen.Animations.addElement(backdrop);
                    FarmScene.ResetScene();
                    new AreaSelectScreen().Navigate(0);
                    return;
                // Closes the open popup, shows the notice and sends a leave request.
                case 10:
                    base.RemovePopup(GameScreen.ActivePopup);
                    global::App.Me.Screens.AlertBox.ShowNotice();
                    GameClient.SendLeaveRequest();
                    return;
                // Options and the toolbar focus are restored before the shop opens, so the screen
                // is in toolbar mode when the shop returns to it.
                case 11:
                    this.CloseOptions();
                    this.RefreshMenuSelection();
                    ShopScreen.ClearAll();
                    ShopScreen shop = new ShopScreen(27, 0, 0);
                    shop.Navigate(1);
                    return;
                case 12:
                    global::App.Me.Screens.AlertBox.ShowNotice();
                    GameMessageHub.SendHeartbeat();
                    break;
            }
        }

        /// <summary>
        /// Starts item targeting in mode 9 and makes the chosen item's image both the normal and
        /// the pressed cursor for that mode.
        /// </summary>
        public void SelectPlantMode()
        {
            this.ActiveMode = 9;
            base.MiddleCommand = this.actCommand;
            base.RightCommand = this.cancelCommand;
            this.cursorImages[this.ActiveMode] = this.ToolStateRef.Image;
            this.pressedCursorImages[this.ActiveMode] = this.ToolStateRef.Image;
        }

        /// <summary>
        /// Per-frame logic: periodic request, busy timeouts, spinner frame, batch flushing, press
        /// countdown, plot ticking, clouds, cursor and avatar.
        /// </summary>
        public override void Update()
        {
            base.Update();
            long num = java.lang.System.currentTimeMillis();
            // Every 120 seconds a cancel request is sent with the current player's id when IsDirty
            // is set, and the previous player's id otherwise. MarkSaveTime restarts this window.
            if (num - FarmScreen.lastSaveTime > (long)120000)
            {
                if (MonsterRoster.GetInstance().IsDirty)
                {
                    GameClient.SendCancelRequest(GameState.CurrentPlayer.Id);
                }
                else
                {
                    GameClient.SendCancelRequest(GameState.PreviousPlayer.Id);
                }
                FarmScreen.lastSaveTime = num;
            }
            // A busy marker lasts up to 5 seconds, so a plot frees itself even if no reply
            // arrives.
            for (int i = this.plotBusy.Length - 1; i >= 0; i--)
            {
                if (this.plotBusy[i])
                {
                    if (num - this.plotBusySince[i] > (long)5000)
                    {
                        this.plotBusy[i] = false;
                    }
                }
            }
            // The busy spinner moves one frame every 100 ms or more, cycling through frames 0 to
            // 5.
            if (num - this.lastBusyFrameTime > 100L)
            {
                this.busyFrame = (this.busyFrame + 1) % 6;
                this.lastBusyFrameTime = num;
            }
            // Any waiting batch is sent once 1.5 seconds have passed since its first entry.
            // QueueAction may send it sooner when the code changes.
            if (num - this.firstPendingTime >= (long)1500 && !this.pendingActions.isEmpty())
            {
                GameClient.SendBatchUpdates(this.pendingActions);
                this.pendingActions.removeAllElements();
            }
            if (this.pressedFrames > 0)
            {
                this.pressedFrames--;
            }
            if (MonsterRoster.GetInstance() != null)
            {
                // Ticks every seen plot that has a time limit, except plots whose PaletteR is 0
                // and PaletteG is 1, and refreshes their icon.
                for (int j = 0; j < (sbyte)MonsterRoster.GetInstance().Count; j++)
                {
                    if (MonsterRoster.GetInstance().SeenFlags[j])
                    {
                        CharacterData dg2;
                        if ((dg2 = MonsterRoster.GetInstance().GetItem(j)).FrameLimit != 0)
                        {
                            sbyte b = (sbyte)dg2.PaletteR;
                            int num5 = (sbyte)dg2.PaletteG;
                            if (!(b == 0 && num5 == 1))
                            {
                                dg2.Tick();
                                dg2.RefreshIcon();
                            }
                        }
                    }
                }
            }
            for (int k = this.clouds.Length - 1; k >= 0; k--)
            {
                this.clouds[k].Update(num);
            }
            // Each cursor counter is advanced twice per Update.
            this.cursorX.Advance();
            this.cursorY.Advance();
            this.cursorX.Advance();
            this.cursorY.Advance();
            if (this.showAvatar)
            {
                Actor.y.d();
            }
            Assets.h();
        }

        /// <summary>
        /// The screen is only drawn once FarmScene reports its tiles loaded.
        /// </summary>
        public override void Render()
        {
            if (FarmScene.TilesLoaded)
            {
                base.Render();
            }
        }

        /// <summary>
        /// Layout offsets in FarmScene are refreshed each time the screen is shown.
        /// </summary>
        public override void Show()
        {
            base.Show();
            FarmScene.UpdateLayoutOffsets();
        }

        /// <summary>
        /// Draws layer by layer: backdrop, plots, empty and expand slots, scene overlays, avatar,
        /// player info, the selected plot's info box, speech bubbles, cursor and clouds. Later
        /// layers cover earlier ones.
        /// </summary>
        public override void PaintBackground()
        {
            FarmScene.ClearBackdrop();
            FarmScene.SetCameraOffset(this.offsetX, this.offsetY);
            FarmScene.DrawBackground();
            int left = 79 + this.offsetX;
            int top = 109 + this.offsetY;
            int width = this.plotImage.getWidth();
            int height = this.plotImage.getHeight();
            int count = (sbyte)MonsterRoster.GetInstance().Count;
            // Shape cells are recomputed every paint, so ActiveGrid matches the roster before the
            // shaped plots below look it up.
            ShapeMatcher.ComputeCells();
            int i;
            for (i = 0; i < count; i++)
            {
                int x = left + i % 4 * width;
                int y = top + i / 4 * height;
                // An unseen plot is drawn as an empty plot, with no icon or badges.
                if (!MonsterRoster.GetInstance().SeenFlags[i])
                {
                    BaseCanvas.Graphics.drawImage(this.emptyPlotImage, x, y, 0);
                }
                else
                {
                    CharacterData plot = MonsterRoster.GetInstance().GetItem(i);
                    // Kinds 56 and 57 use a per-cell image from the shape grid while they are
                    // growing. Once ready, they use the plain ready image like other plots.
                    bool shaped = plot.Kind == 56 || plot.Kind == 57;
                    if (!FarmScreen.IsTimerDone(plot))
                    {
                        if (shaped && this.shapePlotImages != null)
                        {
                            // ActiveGrid is indexed by row (i >> 2) and column (i % 4). Its value
                            // minus one picks one of the ten shape images, so plot 5 reads
                            // ActiveGrid[1][1].
                            BaseCanvas.Graphics.drawImage(this.shapePlotImages[ShapeMatcher.ActiveGrid[i >> 2][i % 4] - 1], x, y, 0);
                        }
                        else
                        {
                            BaseCanvas.Graphics.drawImage(this.plotImage, x, y, 0);
                        }
                    }
                    else
                    {
                        BaseCanvas.Graphics.drawImage(this.readyPlotImage, x, y, 0);
                    }
                    if ((sbyte)plot.Attack != 0)
                    {
                        BaseCanvas.Graphics.drawImage(this.attackOverlayImage, x, y, 0);
                    }
                    if (plot.Kind != 0)
                    {
                        game.platform.IImage icon;
                        if ((icon = plot.Icon) != null)
                        {
                            // Shaped plots skip drawing their icon when it is the screen's
                            // SellIcon.
                            if (!shaped || icon != FarmScreen.GetInstance().SellIcon)
                            {
                                BaseCanvas.Graphics.drawImage(icon, x + (width >> 1), y + height - 3, 33);
                            }
                            RichText font = Assets.op;
                            // Luck and Stamina badges sit at the plot's lower-left and
                            // lower-right, each followed by its signed value as text.
                            if ((sbyte)plot.Luck > 0)
                            {
                                BaseCanvas.Graphics.drawImage(this.luckBadgeImage, x, y + height, 36);
                                font.Draw(BaseCanvas.Graphics, java.lang.Integer.toString((int)(sbyte)plot.Luck), x + this.luckBadgeImage.getWidth(), y + height - font.GetHeight(), 20);
                            }
                            if ((sbyte)plot.Stamina > 0)
                            {
                                BaseCanvas.Graphics.drawImage(this.staminaBadgeImage, x + width - 6 - this.staminaBadgeImage.getWidth(), y + height, 36);
                                font.Draw(BaseCanvas.Graphics, java.lang.Integer.toString((int)(sbyte)plot.Stamina), x + width - 6, y + height - font.GetHeight(), 20);
                            }
                        }
                        else
                        {
                            // Until a plot's icon is loaded, a grey 10-pixel square stands in, and
                            // RefreshIcon is asked again on each paint.
                            BaseCanvas.Graphics.setColor(128, 128, 128);
                            BaseCanvas.Graphics.fillRect(x, y, 10, 10);
                            plot.RefreshIcon();
                        }
                    }
                    // A busy plot shows the current spinner frame centred above it.
                    if (this.plotBusy[i])
                    {
                        int frameHeight = Fonts.FontStyle.FrameHeight;
                        Fonts.FontStyle.Draw(BaseCanvas.Graphics, this.busyFrame, x + (width >> 1), y - (frameHeight >> 1), 17);
                    }
                }
            }
            // Slots from Count up to Capacity are drawn empty. With IsDirty set, the first of
            // them, at index Count, also gets the expand overlay.
            for (i = count; i < (sbyte)MonsterRoster.GetInstance().Capacity; i++)
            {
                int x = left + i % 4 * width;
                int y = top + i / 4 * height;
                BaseCanvas.Graphics.drawImage(this.emptyPlotImage, x, y, 0);
                if (i == (sbyte)MonsterRoster.GetInstance().Count && MonsterRoster.GetInstance().IsDirty)
                {
                    BaseCanvas.Graphics.drawImage(this.expandPlotImage, x, y, 0);
                }
            }
            FarmScene.DrawOverlays();
            if (this.showAvatar)
            {
                // The avatar and its bar are drawn in scene coordinates, so the graphics origin is
                // moved by the camera and then moved back.
                BaseCanvas.Graphics.translate(FarmScene.CameraX, FarmScene.CameraY);
                BorderPainter.DrawProgressBar(3398399, Actor.y.L - 15, Actor.y.M - 91 + 10, 30, 4, GameState.CurrentPlayer.Width, GameState.CurrentPlayer.Scale);
                Actor.y.c();
                BaseCanvas.Graphics.translate(-FarmScene.CameraX, -FarmScene.CameraY);
            }
            // Shows the current player when IsDirty is set, and the previous player otherwise.
            this.displayedPlayer = (!MonsterRoster.GetInstance().IsDirty ? GameState.PreviousPlayer : GameState.CurrentPlayer);
            if (this.displayedPlayer != null)
            {
                BorderPainter.DrawPlayerInfo(this.displayedPlayer, this.compactInfo);
            }
            // Info boxes appear only while a plot tool is active: modes 1 to 9 except 3.
            if (this.ActiveMode > 0 && this.ActiveMode <= 9 && this.ActiveMode != 3)
            {
                game.platform.IGraphics g = BaseCanvas.Graphics;
                int shown = (sbyte)MonsterRoster.GetInstance().Count;
                for (int k = 0; k < shown; k++)
                {
                    // A plot that has a speech bubble showing gets no info box.
                    if (FarmScreen.messageTimes[k] == -1L)
                    {
                        int x = left + k % 4 * width;
                        int y = top + k / 4 * height;
                        CharacterData plot = MonsterRoster.GetInstance().GetItem(k);
                        if (this.selectedPlot == k && plot.Kind > 0)
                        {
                            // A stage-5 plot gets a box with the reward, plus one line each for a
                            // positive Defense and a positive Speed.
                            if ((sbyte)plot.Stage == 5)
                            {
                                if (this.IsInfoVisible())
                                {
                                    RichText font = Assets.oj;
                                    int lineHeight = font.GetHeight();
                                    // The width is the label text plus 6 pixels of padding plus a
                                    // 32-pixel icon column. Each optional line adds its line
                                    // height plus 3 pixels.
                                    int boxWidth = font.MeasureWidth(GameMessageHub.GetText(118)) + 6 + 32;
                                    int boxHeight = (lineHeight << 1) + 9;
                                    CharacterData info = MonsterRoster.GetInstance().GetItem(k);
                                    if ((sbyte)info.Defense > 0)
                                    {
                                        boxHeight += lineHeight + 3;
                                    }
                                    if ((sbyte)info.Speed > 0)
                                    {
                                        boxHeight += lineHeight + 3;
                                    }
                                    // The box is centred over the plot and 10 pixels above it,
                                    // then pushed back inside the screen on each side. Left and
                                    // top are clamped first, so a box larger than the screen ends
                                    // up pinned to the right or bottom edge.
                                    int boxX = x + (this.readyPlotImage.getWidth() - boxWidth >> 1);
                                    int boxY = y - boxHeight - 10;
                                    if (boxX < 0)
                                    {
                                        boxX = 0;
                                    }
                                    if (boxX + boxWidth > BaseCanvas.ScreenWidth)
                                    {
                                        boxX = BaseCanvas.ScreenWidth - boxWidth;
                                    }
                                    if (boxY < 0)
                                    {
                                        boxY = 0;
                                    }
                                    if (boxY + boxHeight > BaseCanvas.ScreenHeight)
                                    {
                                        boxY = BaseCanvas.ScreenHeight - boxHeight;
                                    }
                                    g.setColor(16777215);
                                    BorderPainter.DrawPanel(boxX, boxY, boxWidth, boxHeight, g);
                                    game.platform.IImage cropIcon = Assets.a(info.Kind);
                                    int iconY = boxY + (boxHeight - 30 >> 1);
                                    if (cropIcon != null)
                                    {
                                        g.setColor(16777215);
                                        BorderPainter.DrawInsetBox(boxX + 3, iconY, 30, 30, g);
                                        g.drawImage(cropIcon, boxX + 3, iconY, 0);
                                    }
                                    else
                                    {
                                        g.setColor(128, 128, 128);
                                        g.fillRect(boxX + 5, iconY + 2, 10, 10);
                                    }
                                    // Text is centred in the space to the right of the icon
                                    // column.
                                    boxWidth -= 32;
                                    boxX += 32;
                                    int textY = boxY + 3;
                                    font.Draw(g, new java.lang.StringBuilder().append(GameMessageHub.GetText(4)).append(": ").append(info.Reward).toString(), boxX + (boxWidth >> 1), textY, 17);
                                    textY += font.GetHeight() + 3;
                                    if ((sbyte)info.Defense > 0)
                                    {
                                        font.Draw(g, new java.lang.StringBuilder().append(GameMessageHub.GetText(119)).append(" ").append((int)(sbyte)info.Defense).toString(), boxX + (boxWidth >> 1), textY, 17);
                                        textY += font.GetHeight() + 3;
                                    }
                                    if ((sbyte)info.Speed > 0)
                                    {
                                        font.Draw(g, new java.lang.StringBuilder().append(GameMessageHub.GetText(122)).append(" ").append((int)(sbyte)info.Speed).toString(), boxX + (boxWidth >> 1), textY, 17);
                                    }
                                }
                            }
                            else if (this.IsInfoVisible())
                            {
                                // A growing plot's box shows a progress bar, the stage with
                                // elapsed and total step time, and a price line.
                                CharacterData info = MonsterRoster.GetInstance().GetItem(k);
                                string stageText = new java.lang.StringBuilder().append(GameMessageHub.GetText(289)).append(" ").append((int)(sbyte)info.Stage).toString();
                                // Screens narrower than 180 pixels use shorter stage labels for
                                // stages 0 to 4; other stages keep the longer text.
                                if (BaseCanvas.ScreenWidth < 180)
                                {
                                    switch ((sbyte)info.Stage)
                                    {
                                        case 0:
                                            stageText = GameMessageHub.GetText(308);
                                            break;
                                        case 1:
                                            stageText = new java.lang.StringBuilder().append(GameMessageHub.GetText(309)).append(" I").toString();
                                            break;
                                        case 2:
                                            stageText = new java.lang.StringBuilder().append(GameMessageHub.GetText(309)).append(" II").toString();
                                            break;
                                        case 3:
                                            stageText = new java.lang.StringBuilder().append(GameMessageHub.GetText(309)).append(" III").toString();
                                            break;
                                        case 4:
                                            stageText = new java.lang.StringBuilder().append(GameMessageHub.GetText(309)).append(" IV").toString();
                                            break;
                                    }
                                }
                                // The duration is split into five equal steps. Duration 1000 at
                                // stage 2 with ElapsedBase 450 gives a step of 200 and 450 - 400 =
                                // 50 elapsed, so the text ends "(50/200)".
                                int stepDuration = info.Duration / 5;
                                int stepElapsed = info.ElapsedBase - stepDuration * (sbyte)info.Stage;
                                stageText = new java.lang.StringBuilder().append(stageText).append(" (").append(Util.FormatWithCommas((long)stepElapsed)).append("/").append(Util.FormatWithCommas((long)stepDuration)).append(")").toString();
                                string priceText = new java.lang.StringBuilder().append(GameMessageHub.GetText(290)).append(": ").append(Util.FormatWithCommas((long)info.Cost)).append(GameMessageHub.GetText(291)).toString();
                                game.platform.IImage cropIcon = Assets.a(info.Kind);
                                int iconWidth = 30;
                                if (cropIcon != null)
                                {
                                    iconWidth = cropIcon.getWidth();
                                }
                                RichText font = Assets.oj;
                                int lineHeight = font.GetHeight();
                                // The box is wide enough for the longer of the two text lines,
                                // plus padding on both sides and the icon width (30 when there is
                                // no icon). Its height is three rows.
                                int boxWidth = Util.Max(font.MeasureWidth(stageText), font.MeasureWidth(priceText)) + (Theme.IconPadding << 1) + iconWidth;
                                int boxHeight = (lineHeight + 3) * 3;
                                int boxX = x + (this.readyPlotImage.getWidth() - boxWidth >> 1);
                                int boxY = y - boxHeight - 10;
                                if (boxX < 0)
                                {
                                    boxX = 0;
                                }
                                if (boxX + boxWidth > BaseCanvas.ScreenWidth)
                                {
                                    boxX = BaseCanvas.ScreenWidth - boxWidth;
                                }
                                if (boxY < 0)
                                {
                                    boxY = 0;
                                }
                                if (boxY + boxHeight > BaseCanvas.ScreenHeight)
                                {
                                    boxY = BaseCanvas.ScreenHeight - boxHeight;
                                }
                                g.setColor(16777215);
                                BorderPainter.DrawPanel(boxX, boxY, boxWidth, boxHeight, g);
                                int iconY = boxY + (boxHeight - 30 >> 1);
                                if (cropIcon != null)
                                {
                                    g.drawImage(cropIcon, boxX + 3, iconY, 0);
                                }
                                else
                                {
                                    g.setColor(128, 128, 128);
                                    g.fillRect(boxX + 5, iconY + 2, 10, 10);
                                }
                                boxX += iconWidth + Theme.IconPadding;
                                boxY += 4;
                                // The bar is half the width left after the icon, less 6 pixels. It
                                // is filled in proportion to Progress, with Progress taken as a
                                // percentage.
                                int barWidth = boxWidth - iconWidth - 6 >> 1;
                                g.setColor(5781541);
                                g.fillRect(boxX, boxY, barWidth, lineHeight >> 1);
                                // Progress 50 with a 62-pixel bar fills 50 * 60 / 100 = 30 pixels
                                // inside the 1-pixel border.
                                int barFill = (sbyte)info.Progress * (barWidth - 2) / 100;
                                g.setColor(6275294);
                                g.fillRect(boxX + 1, boxY + 1, barFill, (lineHeight >> 1) - 2);
                                boxY += (lineHeight >> 1) + 3;
                                font.Draw(g, stageText, boxX, boxY, 20);
                                boxY += lineHeight + 3;
                                font.Draw(g, priceText, boxX, boxY, 20);
                            }
                        }
                    }
                }
            }
            game.platform.IGraphics graphics = BaseCanvas.Graphics;
            // Bubbles are drawn above each plot's top centre, sized to the widest line plus 4 and
            // to the line count times the line height plus 4.
            for (i = 0; i < (sbyte)MonsterRoster.GetInstance().Count; i++)
            {
                if (FarmScreen.messageTimes[i] != -1L)
                {
                    int x = left + i % 4 * width;
                    int y = top + (i >> 2) * height;
                    string[] lines = FarmScreen.messageLines[i];
                    int maxWidth = 0;
                    for (int j = 0; j < lines.Length; j++)
                    {
                        int lineWidth = Assets.ol.MeasureWidth(lines[j]);
                        if (lineWidth > maxWidth)
                        {
                            maxWidth = lineWidth;
                        }
                    }
                    maxWidth += 4;
                    int lineHeight;
                    int bubbleHeight = (lineHeight = Assets.ol.GetHeight()) * lines.Length + 4;
                    BorderPainter.DrawSpeechBubble(graphics, x + (width >> 1), y, maxWidth, bubbleHeight);
                    for (int j = 0; j < lines.Length; j++)
                    {
                        Assets.ol.Draw(graphics, lines[j], x + (width >> 1), y - 10 - bubbleHeight + lineHeight * j, 17);
                    }
                    // Expiry is checked while drawing: after 4 seconds the slot goes back to -1,
                    // so the info box can show again on the next paint.
                    if (java.lang.System.currentTimeMillis() - FarmScreen.messageTimes[i] >= 4000L)
                    {
                        FarmScreen.messageTimes[i] = -1L;
                    }
                }
            }
            // No cursor in mode 3 or in the toolbar modes 100 and 101. A null image for the mode
            // also draws nothing.
            if (this.ActiveMode != 3 && this.ActiveMode != 101 && this.ActiveMode != 100)
            {
                game.platform.IImage cursorImage;
                if (this.pressedFrames > 0)
                {
                    cursorImage = this.pressedCursorImages[this.ActiveMode];
                }
                else
                {
                    cursorImage = this.cursorImages[this.ActiveMode];
                }
                if (cursorImage != null)
                {
                    BaseCanvas.Graphics.drawImage(cursorImage, this.cursorX.Position, this.cursorY.Position, 3);
                }
            }
            // Clouds go over everything except the border drawn last.
            for (i = this.clouds.Length - 1; i >= 0; i--)
            {
                this.clouds[i].Draw();
            }
            MessageScreen.DrawBorder();
        }

        /// <summary>
        /// Moves the plot selection with key codes -1 to -4 while a plot mode (0 to 2 or 4 to 9) is
        /// active and num is 0. It returns true only when the selection was handled here.
        /// </summary>
        public override bool HandleKey(int num, int num2)
        {
            if (base.HandleKey(num, num2))
            {
                return true;
            }
            int mode = this.ActiveMode;
            if (mode != 0 && mode != 1 && mode != 2 && mode != 4 && mode != 5 && mode != 6 && mode != 7 && mode != 8 && mode != 9)
            {
                return false;
            }
            if (num != 0)
            {
                return false;
            }
            bool moved = false;
            switch (num2)
            {
                // Code -4 moves one column right, and code -3 one column left, but neither moves
                // past the row's edge. Both still count as handled, so the cursor target is reset.
                case -4:
                    if (this.selectedPlot % 4 != 3)
                    {
                        this.selectedPlot += 1;
                    }
                    moved = true;
                    break;
                case -3:
                    if (this.selectedPlot % 4 != 0)
                    {
                        this.selectedPlot -= 1;
                    }
                    moved = true;
                    break;
                // Code -2 moves down a row and wraps within 16 slots: plot 13 becomes (13 + 4) %
                // 16 = 1.
                case -2:
                    if (this.ActiveMode != 100 && this.ActiveMode != 101)
                    {
                        this.selectedPlot = (this.selectedPlot + 4) % 16;
                    }
                    moved = true;
                    break;
                // Code -1 moves up a row and wraps from the top row: plot 2 becomes 16 + 2 - 4 =
                // 14.
                case -1:
                    if (this.selectedPlot < 4)
                    {
                        this.selectedPlot = 16 + this.selectedPlot - 4;
                    }
                    else
                    {
                        this.selectedPlot -= 4;
                    }
                    moved = true;
                    break;
            }
            if (moved)
            {
                this.UpdateCursorTarget();
            }
            return moved;
        }

        /// <summary>
        /// Picks the plot whose centre is nearest the touch, comparing squared distances so no root
        /// is needed. Tapping the plot that is already selected applies the tool; tapping another
        /// plot only moves the selection.
        /// </summary>
        public override void PointerPressed(int num, int num2)
        {
            base.PointerPressed(num, num2);
            int mode = this.ActiveMode;
            if (mode != 0 && mode != 1 && mode != 2 && mode != 4 && mode != 5 && mode != 6 && mode != 7 && mode != 8 && mode != 9)
            {
                return;
            }
            int num3 = 0;
            int num4 = 1000000;
            int num5 = 79 + this.offsetX;
            int num6 = 109 + this.offsetY;
            int width = this.plotImage.getWidth();
            int height = this.plotImage.getHeight();
            // Counts one past the last plot, so the expand slot at index Count can be chosen too.
            // The first plot wins ties because only a strictly smaller distance replaces the best.
            for (int i = 0; i < (sbyte)MonsterRoster.GetInstance().Count + 1; i++)
            {
                int num9 = num5 + i % 4 * width + width / 2;
                int num8 = num6 + i / 4 * height + height / 2;
                if ((num9 = (num - num9) * (num - num9) + (num2 - num8) * (num2 - num8)) < num4)
                {
                    num4 = num9;
                    num3 = i;
                }
            }
            if (num3 == this.selectedPlot)
            {
                this.selectedPlot = num3;
                this.UseToolOnSelectedPlot();
            }
            this.selectedPlot = num3;
            this.UpdateCursorTarget();
        }

        /// <summary>
        /// Focus goes back to the toolbar before the screen is hidden, so returning starts in
        /// toolbar mode.
        /// </summary>
        public override void Hide()
        {
            this.RefreshMenuSelection();
            base.Hide();
        }

        /// <summary>
        /// Puts the cursor at the given point, then aims it at the selected plot.
        /// </summary>
        public void MoveCursorTo(int num, int num2)
        {
            this.cursorX.Position = num;
            this.cursorY.Position = num2;
            this.UpdateCursorTarget();
        }

        /// <summary>
        /// Sets up the static tool-to-mode tables and the 16 message slots, all empty.
        /// </summary>
        static FarmScreen()
        {
            GameScreen.InitStatics();
            // Mode for each host icon, by index: 1 remove, 0 fixed message, 2 timer, 4 clean, 5
            // harvest, 3 ping.
            FarmScreen.hostModes = new int[]
            {
                1,
                0,
                2,
                4,
                5,
                3
            };
            // Mode for each guest icon, by index; only five guest icons exist, so the last entry
            // is not reached from the toolbar.
            FarmScreen.guestModes = new int[]
            {
                6,
                7,
                2,
                4,
                8,
                3
            };
            // A time of -1 means no bubble is showing for that plot. SetMessage writes a timestamp
            // and the paint loop resets it after 4 seconds.
            FarmScreen.messageTimes = new long[16];
            FarmScreen.messageLines = new string[16][];
            int ba = 0;
            while (ba < FarmScreen.messageTimes.Length)
            {
                FarmScreen.messageTimes[ba] = -1L;
                ba++;
            }
        }

        public static bool IsTutorialDone;

        /// <summary>
        /// Indexed by selectedTool when IsDirty is set.
        /// </summary>
        private static int[] hostModes;

        private static int[] guestModes;

        public game.platform.IImage ShopIcon;

        public game.platform.IImage SellIcon;

        private game.platform.IImage luckBadgeImage;

        private game.platform.IImage staminaBadgeImage;

        private game.platform.IImage plotImage;

        private game.platform.IImage readyPlotImage;

        private game.platform.IImage emptyPlotImage;

        private game.platform.IImage[] shapePlotImages;

        private game.platform.IImage attackOverlayImage;

        private game.platform.IImage toolIcon0;

        private game.platform.IImage toolIcon1;

        private game.platform.IImage toolIcon2;

        private game.platform.IImage toolIcon3;

        private game.platform.IImage toolIcon4;

        private game.platform.IImage toolIcon5;

        private game.platform.IImage toolIcon6;

        private game.platform.IImage[] hostToolIcons;

        private game.platform.IImage guestToolIcon1;

        private game.platform.IImage guestToolIcon2;

        private game.platform.IImage guestToolIcon5;

        private game.platform.IImage[] guestToolIcons;

        private game.platform.IImage expandPlotImage;

        /// <summary>
        /// Indexed by ActiveMode; ten slots cover modes 0 to 9.
        /// </summary>
        private game.platform.IImage[] cursorImages;

        private game.platform.IImage[] pressedCursorImages;

        private game.platform.IImage[] activeToolIcons;

        private int farmWidth;

        private int farmHeight;

        /// <summary>
        /// Shifts the field and plot grid so the 320 by 320 farm fits the screen; the grid starts
        /// at (79, 109) plus these offsets.
        /// </summary>
        private int offsetX;

        private int offsetY;

        /// <summary>
        /// 1 to 9 are plot tool modes, 100 and 101 are toolbar modes, and 3 means no plot cursor.
        /// </summary>
        public int ActiveMode;

        private int selectedTool;

        /// <summary>
        /// Index into the four-column grid: column = index % 4, row = index / 4.
        /// </summary>
        private int selectedPlot;

        /// <summary>
        /// Counts down each Update; while positive the pressed cursor image is drawn.
        /// </summary>
        private int pressedFrames;

        private MenuCommand menuCommand;

        private MenuCommand guestMenuCommand;

        private MenuCommand leaveCommand;

        private MenuCommand cancelCommand;

        private MenuCommand actCommand;

        private MenuCommand homeCommand;

        public ImagePanel ToolStateRef;

        private int labelWidth;

        private int menuTop;

        /// <summary>
        /// Queued entries that all share one code, sent together by QueueAction or Update.
        /// </summary>
        private java.util.Vector pendingActions;

        /// <summary>
        /// Time the first entry entered an empty queue; Update sends the batch 1.5 seconds later.
        /// </summary>
        private long firstPendingTime;

        /// <summary>
        /// Set by QueueAction and cleared after 5 seconds in Update or by ClearPlotBusy; while set,
        /// the plot ignores tool use and shows a spinner.
        /// </summary>
        private bool[] plotBusy;

        private long[] plotBusySince;

        private long lastBusyFrameTime;

        /// <summary>
        /// Spinner frame, 0 to 5.
        /// </summary>
        private int busyFrame;

        private LazyImage displayedPlayer;

        private static FarmScreen instance;

        private MapCamera[] clouds;

        private ShiftCounter cursorX;

        private ShiftCounter cursorY;

        private bool showAvatar;

        private bool compactInfo;

        public ItemListPanel MainMenu;

        private ItemListPanel toolBar;

        /// <summary>
        /// When true, RefreshMenuSelection re-adds the toolbar and resets its slide positions.
        /// </summary>
        private bool toolBarDetached;

        private int hoverIndex;

        /// <summary>
        /// Static and shared with any later instance: the time each plot's bubble started, or -1.
        /// </summary>
        private static long[] messageTimes;

        /// <summary>
        /// Wrapped bubble lines per plot, read only while the matching time is not -1.
        /// </summary>
        private static string[][] messageLines;

        /// <summary>
        /// Time of the last periodic cancel request, or of the last MarkSaveTime call.
        /// </summary>
        private static long lastSaveTime;
    }
}
