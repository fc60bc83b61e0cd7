/*
 * Runs the public map scene. It owns a scrolling camera, six drifting clouds, an optional moving
 * prop that leaves a fading dot trail, and up to eight cursor entities that track actors
 * registered through SpawnActor. Update moves the two ShiftCounters toward focusedActor and, while
 * GameState.State is 28, sends a message once a minute. PaintBackground then draws the world layer
 * under a camera translation, undoes it, and draws entities and the HUD on top. Menu commands
 * created here and in Hide come back through Receive, which dispatches on Code + 6. Static state
 * such as cursors, trail slots, images and lowPowerMode is shared by every instance and cleared by
 * ResetMapState.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using game.platform;
using App.Barn;
using App.Battle;
using App.Buddy.Screens;
using App.Client;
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
using vn.me.Ui;
using vn.me.core;

namespace App.Callbacks {
    [SourceFile(null)]
    public sealed class MapScreen : GameScreen {
        /// <summary>
        /// Title given to every MapScreen. HandlePointer compares the current screen's title with
        /// it to decide whether that screen is a MapScreen whose scroll offsets apply.
        /// </summary>
        public static string PublicMapName;
        /// <summary>
        /// Static images, so they survive across instances. The constructor loads them only while
        /// cloudImages is still null, which makes the loading a one-time step.
        /// </summary>
        private static IImage[] cloudImages;
        private static IImage[] propImages;
        /// <summary>
        /// World position of the moving prop. It starts at 800..999 across and 334..368 down, and
        /// PaintBackground moves it left.
        /// </summary>
        private int movingPropX;
        private int movingPropY;
        /// <summary>
        /// Source of cloud image indexes. A value of -1 marks an empty cloud slot, and any other
        /// value indexes the three-entry cloudImages array.
        /// </summary>
        private SlotAllocator slotAllocator;
        /// <summary>
        /// Six cloud slots of three shorts each: [0] is the image index or -1 when free, [1] is the
        /// world x, [2] is the world y.
        /// </summary>
        private short[][] clouds;
        /// <summary>
        /// Camera scroll on each axis. Update sets a clamped Target and calls Advance, and
        /// PaintBackground and GetScrollOffsets read Position.
        /// </summary>
        private ShiftCounter scrollX;
        private ShiftCounter scrollY;
        /// <summary>
        /// Seven trail points, each an x/y pair. A slot counts as free only while the matching
        /// trailAges entry is 0.
        /// </summary>
        private static short[][] trailPoints;
        /// <summary>
        /// Age of each trail point, from 1 to 30. DrawTrail draws the point only at ages 3..26
        /// (frame = age / 3 in 1..8) and frees the slot once the age passes 30.
        /// </summary>
        private static byte[] trailAges;
        /// <summary>
        /// Cursor entities, one per tracked actor. Slot 0 is reserved for the actor whose lb flag
        /// is set; slots 1..7 take the others in order of arrival.
        /// </summary>
        private static BoardCursor[] cursors;
        public static MenuItem[] portals;
        private static MenuCommand mainRightCommand;
        private static MenuCommand mainLeftCommand;
        /// <summary>
        /// Entity the camera centres on. SpawnActor sets it to cursor 0, and ResetMapState sets it
        /// back to Actor.y.
        /// </summary>
        public static IsoTile focusedActor;
        /// <summary>
        /// When set, clouds spawn over a taller y band (140..353 instead of 329..388), the moving
        /// prop is off, trail ages advance every frame, and ShowPlayerNames also lists the boards
        /// of cursors.
        /// </summary>
        public static bool lowPowerMode;
        private static IImage cursorImage;

        private bool showMovingProp;
        private bool showDecorations;
        public static int LastStateCode;
        public static int LastStateParam;
        /// <summary>
        /// Set elsewhere. Update clears it and calls SetLastActorImage(true) once more than 20000
        /// ms have passed since pendingTimeoutStart, but only while State is 28.
        /// </summary>
        public bool hasPendingTimeout;
        public long pendingTimeoutStart;
        /// <summary>
        /// Time of the last periodic message. The constructor seeds it with the current time, so
        /// the first message goes out 60000 ms after creation.
        /// </summary>
        private long lastHeartbeatTime;
        /// <summary>
        /// Item panel opened by ShowUseDialog. It stays referenced after RemoveWidget, which is how
        /// TryDismissDialog and HandlePointer can keep acting on it.
        /// </summary>
        private ItemListPanel itemPanel;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetLastActorImage(bool active) {
            // Searches backwards so that the last entity of Kind 6 in FarmScene.Entities is the
            // one changed. If there is none, nothing happens.
            IsoTile target = null;
            int index = FarmScene.Entities.size();

            while (true) {
                index += -1;
                if (index < 0) {
                    break;
                }

                IsoTile tile = (IsoTile) FarmScene.Entities.elementAt(index);
                if (tile.Kind == 6) {
                    target = tile;
                    break;
                }
            }

            if (target != null) {
                if (active) {
                    target.Image = Assets.V;
                    return;
                }

                target.Image = Assets.W;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowUnitPicker(bool allUnits, int kind) {
            if (FarmScene.ActorList == null) {
                return;
            }

            lock (Animal.syncLock) {
                Vector entries = new Vector();
                int number = 1;
                int index;
                ItemDefinition definition;
                if (!allUnits) {
                    index = FarmScene.ActorList.size();

                    while (true) {
                        index += -1;
                        if (index < 0) {
                            break;
                        }

                        Animal animal = (Animal) FarmScene.ActorList.elementAt(index);
                        if (animal.GetKind() == kind || kind == 0) {
                            definition = new ItemDefinition();
                            definition.Title = animal.Record.Text;
                            definition.Caption = new java.lang.StringBuilder().append(animal.Record.Subtitle).append(" (")
                                .append(number).append(")").ToString();
                            number++;
                            definition.Description = animal.Record.Title;
                            definition.Image = Animal.PickImage(animal.GetKind(), (byte) animal.Record.Status, (byte) animal.Record.Kind);
                            definition.Variant = 1;
                            entries.addElement(definition);
                        }
                    }
                }

                if (FarmScene.Actors != null && FarmScene.Actors.items != null) {
                    index = FarmScene.Actors.items.size();

                    while (true) {
                        index += -1;
                        if (index < 0) {
                            break;
                        }

                        ImageItem record = ((Animal) FarmScene.Actors.items.elementAt(index)).Record;
                        definition = new ItemDefinition();
                        definition.Title = record.Text;
                        definition.Caption = new java.lang.StringBuilder().append(record.Subtitle).append(" (")
                            .append(number).append(")").ToString();
                        number++;
                        definition.Description = record.Title;
                        definition.Image = Assets.T;
                        definition.Variant = 1;
                        entries.addElement(definition);
                    }
                }

                // Default title text 576 is replaced by 577 when allUnits is set, or by 563, 564
                // or 565 for kinds 1, 2 and 3. Any other kind keeps 576.
                string title = GameMessageHub.GetText(576);
                if (allUnits) {
                    title = GameMessageHub.GetText(577);
                } else {
                    switch (kind) {
                        case 1:
                            title = GameMessageHub.GetText(563);
                            break;
                        case 2:
                            title = GameMessageHub.GetText(564);
                            break;
                        case 3:
                            title = GameMessageHub.GetText(565);
                            break;
                    }
                }

                MenuHandler.Instance.ShowSelectableList(6, 1, title, entries, true, false, null, null, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowPlayerNames() {
            if (FarmScene.Entities.isEmpty()) {
                return;
            }

            Vector players = new Vector();
            int count = FarmScene.Entities.size();

            while (true) {
                count += -1;
                if (count < 0) {
                    break;
                }

                IsoTile tile = (IsoTile) FarmScene.Entities.elementAt(count);
                if (tile.Kind == 1) {
                    Actor actor = (Actor) tile;
                    if (actor.n > 0) {
                        players.addElement(actor);
                    }
                } else if (lowPowerMode && tile is BoardCursor) {
                    players.addElement(((BoardCursor) tile).Board);
                }
            }

            if ((count = players.size()) > 0) {
                string[] names = new string[count];
                int num = 0;

                while (true) {
                    if (num >= count) {
                        break;
                    }

                    names[num] = ((Actor) players.elementAt(num)).o;
                    num++;
                }

                MenuHandler handler = MenuHandler.Instance;
                string caption = "";
                // Multiplication binds before %, so SelectedId -90005 gives 90005 % 10000 = 5.
                string message = new java.lang.StringBuilder().append(GameMessageHub.GetText(509)).append(" ")
                    .append(-1 * GameState.SelectedId % 10000).ToString();
                handler.OpenDialog(caption, message, names, null, null, null, false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MapScreen() : base(true) {
            // Each cloud slot is allocated here, but slots are filled only by InitSpawnTable.
            clouds = new short[6][];
            for (int i = 0; i < 6; i++) {
                clouds[i] = new short[3];
            }

            scrollX = new ShiftCounter();
            scrollY = new ShiftCounter();
            FarmScene.ConfigureDisplay(this);
            CreateInputBox();
            Title = PublicMapName;
            LeftCommand = mainLeftCommand = new MenuCommand(0, GameMessageHub.GetText(37), this);
            RightCommand = mainRightCommand = new MenuCommand(1, GameMessageHub.GetText(15), this);

            // The static images are loaded on the first construction only; later instances reuse
            // them.
            if (cloudImages == null) {
                cloudImages = new IImage[3];
                propImages = new IImage[2];
                GameScene.LoadImages();
                ImageLoader.a("/bg.dat");
                cloudImages[0] = ImageLoader.a(46);
                cloudImages[1] = ImageLoader.a(47);
                cloudImages[2] = ImageLoader.a(48);
                propImages[0] = ImageLoader.a(43);
                propImages[1] = ImageLoader.a(54);
            }

            slotAllocator = new SlotAllocator();
            lastHeartbeatTime = java.lang.System.currentTimeMillis();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadBackground() {
            // Must run before SpawnActor. Otherwise new BoardCursors receive whatever cursorImage
            // holds, which is null after ResetMapState.
            cursorImage = ImageLoader.a("/bg.dat", 43);
            Bootstrap.mq();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandlePointer(int id, string text, int code) {
            if (itemPanel != null) {
                if (id == Actor.y.n) {
                    itemPanel.RemoveByKey(text);
                }

                // Code 32 puts a non-animated tooltip centred on the actor in screen space. For
                // example, an actor at (300,200), scroll (100,50) and a 40x40 background give a
                // tooltip at (180,130). For Actor.y, the panel is then closed and the skill menu
                // rebuilt.
                if (code == 32) {
                    Actor actor = FarmScene.FindFarmEntityById(id);
                    if (actor != null) {
                        int[] offsets = new int[2]
                        {
                            0,
                            0
                        };
                        if (((GameScreen) BaseCanvas.CurrentScreen).Title.Equals(PublicMapName)) {
                            offsets = ((MapScreen) BaseCanvas.CurrentScreen).GetScrollOffsets();
                        }

                        IImage background = BattleController.BattleBackground;
                        Tooltip tooltip = new Tooltip(actor.X - offsets[0] - (background.getWidth() >> 1),
                            actor.Y - offsets[1] - (background.getHeight() >> 1), background);
                        tooltip.Stop();
                        tooltip.IsThrottled = true;
                        tooltip.IsAnimated = false;
                        BattleController.AddFloatingText(tooltip);
                    }

                    if (id == Actor.y.n) {
                        RemoveWidget(itemPanel);
                        GameMenu.BuildSkillMenu();
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowUseDialog(Vector items) {
            RemoveWidget(itemPanel);
            MenuCommand eventCancel = new MenuCommand(9, "Đóng", this);
            itemPanel = new ItemListPanel(null, null, eventCancel);
            itemPanel.SetBounds(Theme.IconPadding, BaseCanvas.ScreenHeight - 80, BaseCanvas.ScreenWidth - Theme.IconPadding * 2, 40);
            itemPanel.Populate(2, items, null, null, new MenuCommand(10, "Sử dụng", this), eventCancel);
            AddWidget(itemPanel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ResetMapState() {
            for (int i = 0; i < 8; i++) {
                cursors[i] = null;
            }

            GameMenu.ActiveOverlay = null;
            focusedActor = Actor.y;
            int num = 0;
            while (num < trailPoints.Length) {
                trailAges[num] = 0;
                num++;
            }

            FarmScene.ClearEntities();
            cursorImage = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitSpawnTable() {
            // Scene 33 swaps the moving prop for fixed decorations; lowPowerMode turns the prop
            // off in every scene.
            showMovingProp = !lowPowerMode && FarmScene.SceneId != 33;
            showDecorations = FarmScene.SceneId == 33;
            if (showMovingProp) {
                movingPropX = 800 + Util.NextIndex(200);
                movingPropY = 334 + Util.NextIndex(35);
            }

            int i = 0;
            while (i < 6) {
                // Each cloud gets an image index from the allocator, a random x across the whole
                // scroll width and a y in the band chosen by lowPowerMode.
                clouds[i][0] = (short) slotAllocator.Allocate();
                clouds[i][1] = (short) Util.NextIndex(FarmScene.ScrollWidth);
                if (!lowPowerMode)
                    clouds[i][2] = (short) (329 + Util.NextIndex(60));
                else
                    clouds[i][2] = (short) (140 + Util.NextIndex(214));
                i++;
            }
        }

        /// <summary>
        /// Returns a new array holding the current positions, not the targets, so callers see where
        /// the camera is drawn this frame.
        /// </summary>
        public int[] GetScrollOffsets() {
            return new int[2]
            {
                scrollX.Position, scrollY.Position
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryDismissDialog() {
            RemoveWidget(itemPanel);
            if (BattleController.IsSelectingUnit && itemPanel != null) {
                AddWidget(itemPanel);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stores the point in the first free slot with age 1. When all seven slots are in use, the
        /// point is dropped.
        /// </summary>
        public static void RegisterSpawnPoint(short x, short y) {
            int pointX = x;
            int pointY = y;
            int slot = 0;

            while (true) {
                if (slot >= trailPoints.Length) {
                    break;
                }

                if (trailAges[slot] == 0) {
                    trailAges[slot] = 1;
                    trailPoints[slot][0] = (short) pointX;
                    trailPoints[slot][1] = (short) pointY;
                    break;
                }

                slot++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DrawTrail(int step) {
            bool advance = step == 0 || BaseCanvas.FrameCount % step == 0;
            int i = 0;
            while (i < trailPoints.Length) {
                if (trailAges[i] > 0) {
                    int frame = trailAges[i] / 3;
                    if (frame > 0 && frame < 9) {
                        BaseCanvas.Graphics.drawImage(GameScene.dotImages[frame - 1], trailPoints[i][0], trailPoints[i][1], 3);
                    }

                    if (advance) {
                        trailAges[i] = (byte) (trailAges[i] + 1);
                        if (trailAges[i] > 30) {
                            trailAges[i] = 0;
                        }
                    }
                }

                i++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void Hide() {
            // Registers this screen and its default commands with GameMenu. The right command has
            // code 7, which Receive handles as case 13. The battle menu is rebuilt only while
            // effects are on and no unit is being selected.
            GameMenu.CurrentScreen = this;
            GameMenu.DefaultLeftCommand = mainLeftCommand;
            GameMenu.DefaultRightCommand = new MenuCommand(7, GameMessageHub.GetText(573), this);
            if (BattleController.EffectsEnabled && !BattleController.IsSelectingUnit) {
                BattleController.BuildMainMenu();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void SetTitle(string text) {
            GameMenu.SendMessage(text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void Receive(object obj) {
            // The payload is an object array whose first element is the command. Adding 6 maps
            // code -6 to case 0 and code 10 to case 16; any other code goes to the base class.
            MenuCommand command = (MenuCommand) ((object[]) obj)[0];
            switch (command.Code + 6) {
                case 0:
                case 1:
                    HomeScreen.HandleSubmit(this, command.Code);
                    return;
                // Code 0, the left command, opens the options list. In battle mode the list is
                // shorter. Otherwise the last entries depend on whether the game is in single
                // mode.
                case 6:
                    if (BattleController.EffectsEnabled) {
                        Vector items = new Vector();
                        items.addElement(new MenuCommand(24, GameMessageHub.GetText(25), MenuHandler.Instance));
                        items.addElement(new MenuCommand(38, GameMessageHub.GetText(310), MenuHandler.Instance));
                        items.addElement(new MenuCommand(0, GameMessageHub.GetText(277), MenuHandler.Instance));
                        items.addElement(new MenuCommand(3, GameMessageHub.GetText(510), this));
                        ShowOptions(items, 0);
                        return;
                    }

                    Vector items2 = new Vector();
                    items2.addElement(new MenuCommand(4, GameMessageHub.GetText(319), this));
                    items2.addElement(new MenuCommand(24, GameMessageHub.GetText(25), MenuHandler.Instance));
                    items2.addElement(new MenuCommand(31, GameMessageHub.GetText(23), MenuHandler.Instance));
                    items2.addElement(new MenuCommand(38, GameMessageHub.GetText(310), MenuHandler.Instance));
                    items2.addElement(new MenuCommand(0, GameMessageHub.GetText(277), MenuHandler.Instance));

                    if (GameState.IsNotSingleMode()) {
                        items2.addElement(new MenuCommand(3, GameMessageHub.GetText(510), this));
                    } else {
                        items2.addElement(new MenuCommand(41, GameMessageHub.GetText(574), MenuHandler.Instance));
                        items2.addElement(new MenuCommand(42, GameMessageHub.GetText(575), MenuHandler.Instance));
                    }

                    ShowOptions(items2, 0);
                    return;
                // Code 1, the right command, asks for confirmation. Confirming sends code 2, which
                // reaches case 8.
                case 7:
                    string str = GameMessageHub.GetText(86);
                    AlertBox.ShowWithActions(str, new MenuCommand(2, GameMessageHub.GetText(59), this), MenuCommand.CancelInstance);
                    return;
                // Code 2 leaves the map. lowPowerMode is tested before it is cleared so
                // ResetMapState still runs. Scene, shop, battle and portal state are torn down
                // before a new AreaSelectScreen is shown.
                case 8:
                    AlertBox.ShowDefaultNotice();
                    if (lowPowerMode) {
                        ResetMapState();
                        lowPowerMode = false;
                    }

                    BattleController.EffectsEnabled = false;
                    Assets.G();
                    GameClient.SendTradeRequest(GameState.SelectedId, GameState.CurrentPlayer.Id);
                    GameState.State = 0;
                    StripeBackdrop backdrop = new StripeBackdrop();
                    backdrop.Stop();
                    Animations.addElement(backdrop);
                    FarmScene.ResetSelections();
                    ShopScreen.ClearAll();
                    Assets.g();
                    FarmScene.ClearEntities();
                    BattleController.Reset();
                    for (int m = 0; m < 3; m++) {
                        portals[m] = null;
                    }

                    java.lang.System.gc();
                    FarmScene.ResetScene();
                    new AreaSelectScreen().Navigate(0);
                    return;
                // Code 3 picks a target list. With both actors and entities present, a two-item
                // chooser opens; otherwise the animal picker or the player-name dialog opens
                // directly. With neither, nothing happens.
                case 9:
                    int actorCount = 0;
                    if (FarmScene.ActorList != null) {
                        actorCount = FarmScene.ActorList.size();
                    }

                    int entityCount = 0;
                    if (FarmScene.Entities != null) {
                        entityCount = FarmScene.Entities.size();
                    }

                    if (actorCount > 0 && entityCount > 0) {
                        Vector v = new Vector();
                        IImage icon = ImageLoader.a("/common.dat", 5);
                        ItemDefinition item = new ItemDefinition();
                        item.Level = 0;
                        item.Variant = 1;
                        item.Caption = GameMessageHub.GetText(550);
                        item.Description = "";
                        item.Image = icon;
                        v.addElement(item);
                        item = new ItemDefinition();
                        item.Level = 1;
                        item.Variant = 1;
                        item.Caption = GameMessageHub.GetText(551);
                        item.Description = "";
                        item.Image = icon;
                        v.addElement(item);
                        MenuHandler.Instance.ShowSelectableList(5, 1, GameMessageHub.GetText(510), v, true, false, null, null, null);
                        return;
                    }

                    if (actorCount > 0) {
                        ShowUnitPicker(false, 0);
                        return;
                    }

                    if (entityCount > 0) {
                        ShowPlayerNames();
                        return;
                    }

                    return;
                // Code 4 asks for confirmation. Its confirm and cancel commands come back as codes
                // 5 and 6, which are cases 11 and 12.
                case 10:
                    string str1 = GameMessageHub.GetText(325);
                    MenuCommand evHandler = new MenuCommand(5, GameMessageHub.GetText(59), this);
                    AlertBox.ShowWithActions(str1, evHandler, new MenuCommand(6, MenuCommand.CancelInstance.Label, this));
                    return;
                case 11:
                    AlertBox.ShowNotice();
                    if (lowPowerMode) {
                        ResetMapState();
                        lowPowerMode = false;
                    }

                    GameClient.SendRemoveRequest(0);
                    GameState.SetMode(0);
                    GameClient.SendItemRequest(GameState.CurrentPlayer.Id);
                    return;
                case 12:
                    ((GameScreen) BaseCanvas.CurrentScreen).RemovePopup(ActivePopup);
                    return;
                // Code 7 builds the secondary menu. Entry 8 is offered only in non-single mode,
                // while Actor.y.C is null and SelectedId lies outside -99999..-90000; -90005, for
                // example, hides it.
                case 13:
                    Vector items3 = new Vector();
                    items3.addElement(new MenuCommand(40, GameMessageHub.GetText(555), MenuHandler.Instance));
                    if (GameState.IsNotSingleMode() && Actor.y.C == null && (GameState.SelectedId > -90000 || GameState.SelectedId < -99999)) {
                        items3.addElement(new MenuCommand(8, GameMessageHub.GetText(556), this));
                    }

                    items3.addElement(mainRightCommand);
                    ShowOptions(items3, 1);
                    return;
                case 14:
                    GameClient.SendSelectRequest(-2);
                    AlertBox.ShowNotice();
                    return;
                case 15:
                    RemoveWidget(itemPanel);
                    return;
                // Code 10 sends the selected panel item's key. Nothing is sent when no panel
                // exists or no item is selected.
                case 16: {
                    if (itemPanel != null) {
                        ShopItem selected = itemPanel.GetSelectedData();
                        if (selected != null) {
                            string key = selected.Key;
                            MessageWriter message = new MessageWriter(108);

                            try {
                                message.c().writeByte(19);
                                message.c().writeByte(12);
                                message.c().writeUTF(key);
                            } catch (System.Exception ex) {
                                if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null) {
                                    throw;
                                }
                            }

                            GameClient.Outbox.a(message);
                            message.d();
                        }
                    }

                    return;
                }
                default:
                    base.Receive(obj);
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override bool HandleKey(int i, int i2) {
            // Direction state is updated only when the base class did not consume the key.
            if (base.HandleKey(i, i2)) {
                return true;
            }

            GameMenu.SetDirectionState(i, i2);
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void PointerPressed(int i, int i2) {
            base.PointerPressed(i, i2);
            GameMenu.SetTouchOrigin(i, i2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void PointerReleased(int i, int i2) {
            base.PointerReleased(i, i2);
            GameMenu.ResetDirectionFlags();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void PointerDragged(int i, int i2) {
            base.PointerDragged(i, i2);
            GameMenu.UpdateDirection(i, i2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void Render() {
            // Skips the whole frame until the scene reports that its background is ready.
            if (FarmScene.BackgroundReady) {
                base.Render();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void Show() {
            base.Show();
            FarmScene.UpdateLayoutOffsets();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void PaintBackground() {
            try {
                FarmScene.ClearBackdrop();
                FarmScene.SetCameraOffset(-scrollX.Position, -scrollY.Position);
                FarmScene.DrawTiledBackground();
                BaseCanvas.Graphics.translate(FarmScene.CameraX, FarmScene.CameraY);
                DrawTrail(lowPowerMode ? 0 : 2);
                int num = 0;

                while (true) {
                    if (num >= 6) {
                        break;
                    }

                    // A cloud bobs by one pixel depending on its position. For example, x=100 and
                    // y=340 give (440 >> 4) % 2 = 1, so it is drawn at y 341.
                    if (clouds[num][0] != -1) {
                        BaseCanvas.Graphics.drawImage(cloudImages[clouds[num][0]], clouds[num][1],
                            clouds[num][2] + ((clouds[num][1] + clouds[num][2]) >> 4) % 2, 33);
                    }

                    num++;
                }

                if (showDecorations) {
                    BaseCanvas.Graphics.drawImage(propImages[1], 394, 308, 33);
                    BaseCanvas.Graphics.drawImage(propImages[1], 394, 336, 33);
                    BaseCanvas.Graphics.drawImage(propImages[0], 475, 312, 33);
                    BaseCanvas.Graphics.drawImage(propImages[0], 468, 331, 33);
                }

                if (showMovingProp) {
                    // The prop moves one pixel left every second frame. Past -40 it respawns off
                    // the right edge at 800..1099, with a new y.
                    if (BaseCanvas.FrameCount % 2 == 0) {
                        movingPropX--;
                        if (movingPropX < -40) {
                            movingPropX = 800 + Util.NextIndex(300);
                            movingPropY = 334 + Util.NextIndex(35);
                        }
                    }

                    // The prop is drawn only once x is below 810. While drawn, it drops a trail
                    // point 29 pixels left of and 7 above its position every 14th frame.
                    if (movingPropX < 810) {
                        BaseCanvas.Graphics.drawImage(propImages[0], movingPropX, movingPropY + (BaseCanvas.FrameCount >> 5) % 2, 40);
                        if (BaseCanvas.FrameCount % 14 == 0) {
                            RegisterSpawnPoint((short) (movingPropX - 29), (short) (movingPropY - 7));
                        }
                    }
                }

                // Every fourth frame, each cloud moves one pixel left. A cloud past -10 frees its
                // slot, and the first free slot, possibly that same one, is refilled just beyond
                // the right edge of the scroll width.
                if (BaseCanvas.FrameCount % 4 == 0) {
                    num = 0;
                    while (true) {
                        if (num >= 6) {
                            break;
                        }

                        if (clouds[num][0] != -1) {
                            clouds[num][1] = (short) (clouds[num][1] - 1);
                            if (clouds[num][1] < -10) {
                                clouds[num][0] = -1;
                                int slot = 0;
                                while (true) {
                                    if (slot >= 6) {
                                        break;
                                    }

                                    if (clouds[slot][0] == -1) {
                                        clouds[slot][0] = (short) slotAllocator.Allocate();
                                        clouds[slot][1] = (short) (FarmScene.ScrollWidth + Util.NextIndex(20));
                                        if (!lowPowerMode) {
                                            clouds[slot][2] = (short) (329 + Util.NextIndex(60));
                                        } else {
                                            clouds[slot][2] = (short) (140 + Util.NextIndex(214));
                                        }
                                        break;
                                    }
                                    slot++;
                                }
                            }
                        }
                        num++;
                    }
                }

                BaseCanvas.Graphics.translate(-FarmScene.CameraX, -FarmScene.CameraY);
                BattleController.UpdateFloatingTexts();
                FarmScene.DrawEntities();
                GameMenu.DrawCommandSlots();
                // The battle HUD shows "Kv." with -(SelectedId % 10000) + 1, so -90005 shows 6. A
                // pending-count box centred above the footer is added when PendingCount is
                // non-negative and no unit is being selected.
                if (BattleController.EffectsEnabled) {
                    java.lang.StringBuilder builder = new java.lang.StringBuilder("Kv.");
                    int number = -(GameState.SelectedId % 10000) + 1;
                    string msg = builder.append(number).ToString();
                    int width = Assets.TextPainter.MeasureWidth(msg) + (Theme.IconPadding * 2);
                    SpeechBubble.DrawBox(255, BaseCanvas.ScreenWidth - width, 19, width, Assets.TextPainter.GetHeight() + 2);
                    Assets.TextPainter.Draw(BaseCanvas.Graphics, msg, BaseCanvas.ScreenWidth - Theme.IconPadding, 19, 24);
                    if (BattleController.PendingCount >= 0 && !BattleController.IsSelectingUnit) {
                        msg = new java.lang.StringBuilder("C: ").append(BattleController.PendingCount).append("$").ToString();
                        width = Assets.TextPainter.MeasureWidth(msg) + (Theme.IconPadding * 2);
                        int top = BaseCanvas.ScreenHeight - Theme.FooterHeight - Assets.TextPainter.GetHeight() - 4;

                        SpeechBubble.DrawBox(255, BaseCanvas.CenterX - (width >> 1), top, width, Assets.TextPainter.GetHeight() + 2);
                        Assets.TextPainter.Draw(BaseCanvas.Graphics, msg, BaseCanvas.CenterX, top, 17);
                    }

                    BattleController.Draw();
                }

                BorderPainter.DrawPlayerInfo(GameState.CurrentPlayer, true);
                if (!BattleController.EffectsEnabled) {
                    MessageScreen.DrawBorder();
                }

                FarmScene.DrawHarvestIndicator();
            } catch (System.Exception ex) {
                if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null) {
                    throw;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void Update() {
            base.Update();
            BattleController.TickFloatingTexts();
            Actor.y.la = false;
            GameMenu.ProcessDirectionKeys();

            // Each camera target centres the focused entity, with y placed 45 pixels higher, then
            // is clamped at 0 and at the scroll limit. For example, focus x 100 with CenterX 120
            // gives -20, which clamps to 0.
            scrollX.Target = Util.Clamp(focusedActor.X - BaseCanvas.CenterX, 0, FarmScene.ScrollWidth - BaseCanvas.ScreenWidth);
            scrollY.Target = Util.Clamp(focusedActor.Y - BaseCanvas.CenterY - 45, 0, FarmScene.SceneWidth - BaseCanvas.ScreenHeight);
            scrollX.Advance();
            scrollY.Advance();
            FarmScene.UpdateEntities();
            Assets.h();
            // While State is 28, a message carrying SelectedId is queued at most once per 60000
            // ms. now is assigned inside the first condition, so the 20000 ms timeout check uses
            // the same timestamp.
            if (GameState.State == 28) {
                long now;
                if ((now = java.lang.System.currentTimeMillis()) - lastHeartbeatTime >= 60000L) {
                    lastHeartbeatTime = now;
                    int selectedId = GameState.SelectedId;
                    MessageWriter message = new MessageWriter(108);

                    try {
                        message.c().writeByte(4);
                        message.c().writeByte(8);
                        message.c().writeInt(selectedId);
                    } catch (System.Exception ex) {
                        if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null) {
                            throw;
                        }
                    }

                    GameClient.Outbox.a(message);
                    message.d();
                }

                if (hasPendingTimeout && now - pendingTimeoutStart > 20000L) {
                    hasPendingTimeout = false;
                    SetLastActorImage(true);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SpawnActor(Actor actor) {
            actor.X = 120 + Util.NextIndex(720);
            actor.Y = 150 + Util.NextIndex(130);
            actor.a();

            if (actor.lb) {
                cursors[0] = new BoardCursor(cursorImage);
                cursors[0].Board = actor;
                Actor.y = actor;
                focusedActor = cursors[0];
                GameMenu.ActiveOverlay = cursors[0];
                FarmScene.Entities.addElement(cursors[0]);
            } else {
                int num = 1;
                while (true) {
                    if (num >= 8) {
                        break;
                    }

                    if (cursors[num] == null) {
                        cursors[num] = new BoardCursor(cursorImage);
                        cursors[num].Board = actor;
                        FarmScene.Entities.addElement(cursors[num]);
                        break;
                    }

                    num++;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveActor(int id) {
            int num = 0;
            while (true) {
                if (num >= 8) {
                    break;
                }

                if (cursors[num] != null && cursors[num].Board.n == id) {
                    FarmScene.Entities.removeElement(cursors[num]);
                    cursors[num].Board = null;
                    cursors[num] = null;
                    break;
                }

                num++;
            }
        }

        /// <summary>
        /// Returns the board of the first cursor whose board n matches, or null when no slot
        /// matches.
        /// </summary>
        public static Actor FindActorById(int id) {
            for (var i = 0; i < 8; i++) {
                if (cursors[i] != null && cursors[i].Board.n == id) {
                    return cursors[i].Board;
                }
            }

            return null;
        }

        /// <summary>
        /// Sizes the shared tables: seven trail slots, eight cursor slots and three portals.
        /// lowPowerMode starts off.
        /// </summary>
        static MapScreen() {
            PublicMapName = "PUBLIC_MAP";
            trailPoints = new short[7][];
            for (int i = 0; i < 7; i++) {
                trailPoints[i] = new short[2];
            }

            trailAges = new byte[7];
            cursors = new BoardCursor[8];
            portals = new MenuItem[3];
            lowPowerMode = false;
        }
    }
}
