/*
 * Runs a slot-machine betting screen. The player sets a bet, reels of numbered symbols spin, slow
 * down onto chosen result symbols, and a win, loss or near-miss message is shown. LoadProfile
 * starts a spin through ResetReels. Configure, or the 45-second timeout in Update, supplies the
 * outcome and result symbols and calls PickResults, which turns each result symbol into a stop
 * offset. Update then moves the offsets each frame until every reel reaches its stop, and
 * PaintBackground draws frames, symbols and message from these shared arrays. The mode field
 * selects one row of three ten-slot reels (0) or two rows of three six-slot reels (1); the
 * constructor sets 1.
 */
namespace App.Bet.Screens
{
    public sealed class BetScreen : App.Me.Screens.GameScreen
    {
        public static string ScreenId;

        /// <summary>
        /// Layout selector read by nearly every method: 0 is one row of three 10-slot reels, 1 is
        /// two rows of three 6-slot reels.
        /// </summary>
        private byte mode;

        /// <summary>
        /// Symbols per reel, indexed [row][column][slot]; ResetReels fills each reel with values of
        /// NextIndex(length) + 1, with no value repeated on a reel.
        /// </summary>
        private int[][][] reels;

        /// <summary>
        /// Target symbol per [row][column]. Null means no result yet, which lets the timeout in
        /// Update supply one. Configure sets it, PickResults replaces it in mode 0, and ResetReels
        /// clears it.
        /// </summary>
        private int[][] results;

        private vn.me.Ui.SpriteStrip symbolSprites;

        /// <summary>
        /// Pixels added to each reel's offset per Update frame. It starts negative after
        /// ResetReels, grows by 1 per frame up to maxSpeed while spinning, and shrinks to no less
        /// than 1 while stopping.
        /// </summary>
        private int[][] speeds;

        /// <summary>
        /// Vertical scroll of each reel in pixels; DrawReels adds it to every symbol's y, and
        /// Update wraps it to -5 once it passes reel length × 50.
        /// </summary>
        private int[][] offsets;

        /// <summary>
        /// Offset at which each reel shows its result symbol; set by PickResults and null from
        /// ResetReels until PickResults runs.
        /// </summary>
        private int[][] stopOffsets;

        /// <summary>
        /// 0 is a near miss, -1 a loss, and any other value a win; it decides the generated symbols
        /// in mode 0 and the final message in both modes.
        /// </summary>
        private int outcome;

        /// <summary>
        /// Input field of the bet dialog, taken from the active popup when the dialog opens and
        /// read when command 4 confirms it.
        /// </summary>
        private App.Me.Screens.TextField betInput;

        /// <summary>
        /// Player's stake. At 0 the spin command is hidden and the prompt text is shown instead of
        /// the amount.
        /// </summary>
        private int bet;

        /// <summary>
        /// Clock time when LoadProfile started the spin, used by the 45 000 ms timeout in Update.
        /// </summary>
        private long spinStartTime;

        /// <summary>
        /// Per-row flag that the row is animating; Update clears it when all three reels of the row
        /// settle.
        /// </summary>
        private bool[] spinning;

        /// <summary>
        /// Per-row flag that the row is slowing onto stopOffsets instead of speeding up.
        /// </summary>
        private bool[] stopping;

        /// <summary>
        /// Amount added to the current player's Position, and shown in the tooltip, when a winning
        /// spin finishes.
        /// </summary>
        private int reward;

        private game.platform.IImage portrait;

        private vn.me.Ui.MenuCommand spinCommand;

        /// <summary>
        /// True on screens narrower than 240 pixels; mode 1 then shows text instead of the player
        /// image and portrait.
        /// </summary>
        private bool compactLayout;

        /// <summary>
        /// Text blinked by DrawResultMessage. Null hides the box; LoadProfile clears it and Update
        /// sets it when the spin ends.
        /// </summary>
        private string resultMessage;

        private string spinLabel;

        private int maxSpeed;

        /// <summary>
        /// Reel cell size. PickResults, ResetReels and the Update wrap test use a fixed 50 per
        /// slot, so symbols line up only while cellHeight is also 50.
        /// </summary>
        private int cellHeight;

        private int cellWidth;

        static BetScreen()
        {
            App.Me.Screens.GameScreen.InitStatics();
            ScreenId = "BET_GAME_SCREEN";
        }

        public static void ResetStatics()
        {
        }

        /// <summary>
        /// Starts a new spin. It resets reels and results, switches the spin label, marks row 0
        /// (mode 0) or both rows (mode 1) as spinning, and records the start time for the timeout.
        /// In mode 1 it also restores portrait frame 82, replacing the frame Update sets after a
        /// win.
        /// </summary>
        public void LoadProfile()
        {
            this.spinLabel = App.Game.Farm.Messages.GameMessageHub.GetText(534);
            this.resultMessage = null;
            App.Me.Screens.AlertBox.CloseIfPending();
            // Must run before the spinning flags are set, because ResetReels clears them.
            this.ResetReels();
            if (this.mode == 0)
            {
                this.spinning[0] = true;
                this.spinning[1] = false;
            }
            else if (this.mode == 1)
            {
                this.portrait = App.Dispatch.Util.MirrorImage(App.Widgets.Animation.ImageLoader.a("/profile.dat", 82));
                this.spinning[1] = (this.spinning[0] = true);
            }
            this.spinStartTime = java.lang.System.currentTimeMillis();
        }

        /// <summary>
        /// Supplies the outcome, reward and result symbols for each row, then begins stopping. In
        /// mode 1 the given rows are kept, and a symbol missing from its reel leaves that reel's
        /// stop offset at 0. In mode 0, PickResults discards the rows and generates its own from
        /// outcome. LoadProfile must have run first, since PickResults scans the reels array.
        /// </summary>
        public void Configure(int outcome, int reward, int[] firstRow, int[] secondRow)
        {
            this.outcome = outcome;
            this.reward = reward;
            this.results = new int[2][];
            this.results[0] = firstRow;
            this.results[1] = secondRow;
            this.PickResults();
        }

        /// <summary>
        /// Builds the screen in mode 1 with three commands. Left (code 2) opens the bet dialog,
        /// right (code 0) leaves, and the spin command (code 1) becomes the middle command only
        /// when Update sees an idle screen with a bet. Reels, offsets and stopOffsets stay null
        /// until LoadProfile, and Update does no reel work before then because no row is spinning.
        /// </summary>
        public BetScreen() : 
                base(true)
        {
            this.bet = 0;
            this.spinLabel = App.Game.Farm.Messages.GameMessageHub.GetText(523);
            this.maxSpeed = 15;
            this.cellHeight = 50;
            this.cellWidth = 50;
            App.Dispatch.FarmScene.ConfigureDisplay(this);
            this.mode = 1;
            this.Title = ScreenId;
            vn.me.Ui.MenuCommand.StaticInit();
            this.LeftCommand = new vn.me.Ui.MenuCommand(2, App.Game.Farm.Messages.GameMessageHub.GetText(524), this);
            // Starts with an empty label; Update blinks spinLabel into it.
            this.spinCommand = new vn.me.Ui.MenuCommand(1, "", this);
            vn.me.Ui.MenuCommand.StaticInit();
            this.RightCommand = new vn.me.Ui.MenuCommand(0, App.Game.Farm.Messages.GameMessageHub.GetText(11), this);
            this.spinning = new bool[] {
                    false, 
                    false
                };
            // These speeds only give Update and DrawReels a row count before the first spin;
            // ResetReels replaces them.
            if (this.mode == 0)
            {
                this.stopping = new bool[] {
                        false, 
                        true
                    };
                this.speeds = new int[][] {
                        new int[3]
                    };
            }
            else if (this.mode == 1)
            {
                this.stopping = new bool[] {
                        false, 
                        false
                    };
                this.speeds = new int[][] {
                        new int[3], 
                        new int[3]
                    };
                // Six frames; DrawReels draws frame symbol - 1.
                this.symbolSprites = new vn.me.Ui.SpriteStrip(App.Widgets.Animation.ImageLoader.a("/common.dat", 24), 6);
            }
            this.portrait = App.Dispatch.Util.MirrorImage(App.Widgets.Animation.ImageLoader.a("/profile.dat", 82));
            this.compactLayout = vn.me.core.BaseCanvas.ScreenWidth < 240;
            this.maxSpeed = 15;
        }

        /// <summary>
        /// Clears spin state and refills the reels. Starting speeds are negative and differ per
        /// reel, so each reel first drifts back, then speeds up by 1 per frame and reaches full
        /// speed at its own time. In mode 1 the -1 reel hits 15 after 16 frames, the -8 reel after
        /// 23. All offsets start at 50. Nulling results and stopOffsets re-arms the timeout in
        /// Update.
        /// </summary>
        private void ResetReels()
        {
            this.spinning[0] = false;
            this.spinning[1] = false;
            this.stopping[0] = false;
            this.stopping[1] = false;
            if (this.mode == 0)
            {
                this.speeds = new int[][] {
                        new int[] {
                            -1, 
                            -2, 
                            -3
                        }
                    };
                this.offsets = new int[][] {
                        new int[] {
                            50, 
                            50, 
                            50
                        }
                    };
                this.reels = new int[][][] {
                        new int[][] {
                            new int[10], 
                            new int[10], 
                            new int[10]
                        }
                    };
            }
            else if (this.mode == 1)
            {
                this.speeds = new int[][] {
                        new int[] {
                            -1, 
                            -3, 
                            -5
                        }, 
                        new int[] {
                            -4, 
                            -6, 
                            -8
                        }
                    };
                this.offsets = new int[][] {
                        new int[] {
                            50, 
                            50, 
                            50
                        }, 
                        new int[] {
                            50, 
                            50, 
                            50
                        }
                    };
                this.reels = new int[][][] {
                        new int[][] {
                            new int[6], 
                            new int[6], 
                            new int[6]
                        }, 
                        new int[][] {
                            new int[6], 
                            new int[6], 
                            new int[6]
                        }
                    };
            }
            this.stopOffsets = (this.results = null);
            // CallCounter is set from the clock just before the NextIndex draws, as PickResults
            // also does.
            App.Dispatch.Util.CallCounter = java.lang.System.currentTimeMillis() >> 2;
            for (int row = 0; row < this.reels.Length; row++)
            {
                for (int column = this.reels[row].Length - 1; column >= 0; column--)
                {
                    // Slots fill from last to first. A drawn symbol already on the reel makes
                    // slot++ undo the loop's decrement, so the same slot is drawn again until a
                    // new value turns up.
                    for (int slot = this.reels[row][column].Length - 1; slot >= 0; slot--)
                    {
                        // The +1 keeps draws off 0, the value of every unfilled slot, so the scan
                        // below matches only symbols already placed (given NextIndex returns 0 or
                        // more).
                        int symbol = App.Dispatch.Util.NextIndex(this.reels[row][column].Length) + 1;
                        bool duplicate = false;
                        for (int other = this.reels[row][column].Length - 1; other >= 0; other--)
                        {
                            if (this.reels[row][column][other] == symbol)
                            {
                                duplicate = true;
                                break;
                            }
                        }
                        if (duplicate)
                        {
                            slot++;
                        }
                        else
                        {
                            this.reels[row][column][slot] = symbol;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws resultMessage in a framed box centred horizontally on y, blinking. (FrameCount
        /// &gt;&gt; 2) % 8 &gt; 2 holds for 5 of every 8 steps of 4 frames, so the box shows for 20
        /// of every 32 frames. Nothing is drawn while resultMessage is null.
        /// </summary>
        private void DrawResultMessage(int y)
        {
            if (this.resultMessage != null)
            {
                if ((vn.me.core.BaseCanvas.FrameCount >> 2) % 8 > 2)
                {
                    vn.me.core.BaseCanvas.Graphics.setColor(16744192);
                    vn.me.core.BaseCanvas.Graphics.fillRect(vn.me.core.BaseCanvas.CenterX - 48, y - 13, 96, 26);
                    vn.me.core.BaseCanvas.Graphics.setColor(10792103);
                    App.Screens.BorderPainter.DrawFrameBorder(vn.me.core.BaseCanvas.CenterX - 50, y - 15, 100, 30, vn.me.core.BaseCanvas.Graphics);
                    App.Dispatch.Assets.TextPainter.Draw(vn.me.core.BaseCanvas.Graphics, this.resultMessage, vn.me.core.BaseCanvas.CenterX, y - (App.Dispatch.Assets.MetricsProvider.GetHeight() >> 1), 17);
                }
            }
        }

        /// <summary>
        /// Switches both rows to stopping and turns result symbols into stop offsets. Mode 0
        /// generates a fresh row from outcome; mode 1 keeps the results from Configure, or uses
        /// fixed rows when there are none. For each reel it finds the slot holding the result
        /// symbol and sets the stop offset to (len - 1 - slot) × 50 + 7. Example, mode 1, symbol in
        /// slot 2: (6 - 1 - 2) × 50 + 7 = 157. DrawReels then places it at 157 - 250 + 2 × 50 = 7
        /// pixels below the row's y.
        /// </summary>
        private void PickResults()
        {
            this.stopping = new bool[] {
                    true, 
                    true
                };
            App.Dispatch.Util.CallCounter = java.lang.System.currentTimeMillis() >> 2;
            if (this.mode == 0)
            {
                this.stopOffsets = new int[][] {
                        new int[3]
                    };
                // -1 marks empty positions and is below any drawn symbol, so the duplicate scans
                // only see symbols already placed.
                this.results = new int[][] {
                        new int[] {
                            -1, 
                            -1, 
                            -1
                        }
                    };
                // Near miss: two positions share one symbol and the third gets a different one.
                if (this.outcome == 0)
                {
                    int symbol = App.Dispatch.Util.NextIndex(10) + 1;
                    // pattern picks the matching pair. 0 pairs positions 0 and 1 (odd one 2), 1
                    // pairs 0 and 2 (odd one 1), and 2 pairs 1 and 2 (odd one 0); same always
                    // names one of the paired positions.
                    int pattern = App.Dispatch.Util.NextIndex(25) % 3;
                    int odd = 0;
                    int same = 0;
                    switch (pattern)
                    {
                        case 0: 
                            this.results[0][0] = (this.results[0][1] = symbol);
                            odd = 2;
                            same = 0;
                            break;
                        
                        case 1: 
                            this.results[0][0] = (this.results[0][2] = symbol);
                            odd = 1;
                            same = 0;
                            break;
                        
                        case 2: 
                            this.results[0][1] = (this.results[0][2] = symbol);
                            odd = 0;
                            same = 1;
                            break;
                    }
                    // Copying the paired symbol first makes the loop below draw at least once, and
                    // it repeats until the odd position differs.
                    this.results[0][odd] = this.results[0][same];
                    while (this.results[0][odd] == this.results[0][same])
                    {
                        this.results[0][odd] = App.Dispatch.Util.NextIndex(10) + 1;
                    }
                }
                else if (this.outcome > 0)
                {
                    // Win: all three positions get the single value NextIndex(100) % 10 + 1.
                    this.results[0][0] = (this.results[0][1] = (this.results[0][2] = App.Dispatch.Util.NextIndex(100) % 10 + 1));
                }
                else
                {
                    // Loss: three symbols with no repeat, using the same slot++ retry as
                    // ResetReels.
                    for (int slot = this.results[0].Length - 1; slot >= 0; slot--)
                    {
                        int symbol = App.Dispatch.Util.NextIndex(10) + 1;
                        bool duplicate = false;
                        for (int other = this.results[0].Length - 1; other >= 0; other--)
                        {
                            if (this.results[0][other] == symbol)
                            {
                                duplicate = true;
                                break;
                            }
                        }
                        if (duplicate)
                        {
                            slot++;
                        }
                        else
                        {
                            this.results[0][slot] = symbol;
                        }
                    }
                }
            }
            else if (this.mode == 1)
            {
                this.stopOffsets = new int[][] {
                        new int[3], 
                        new int[3]
                    };
                // Results are null here only when the timeout in Update calls this before
                // Configure; the fixed rows then decide where the reels stop.
                if (this.results == null)
                {
                    this.results = new int[][] {
                            new int[] {
                                6, 
                                1, 
                                5
                            }, 
                            new int[] {
                                4, 
                                6, 
                                5
                            }
                        };
                }
            }
            // A result symbol present more than once on a reel stops at its last matching slot.
            for (int row = 0; row < this.reels.Length; row++)
            {
                for (int column = 0; column < this.reels[row].Length; column++)
                {
                    for (int slot = 0; slot < this.reels[row][column].Length; slot++)
                    {
                        if (this.reels[row][column][slot] == this.results[row][column])
                        {
                            this.stopOffsets[row][column] = (this.reels[row][0].Length - 1 - slot) * 50 + 7;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws, for each row, three framed cells and then the scrolling symbols, clipped to a
        /// band per row. y first moves up by gap, and each further row sits 2 × gap + oy's height +
        /// 10 pixels lower. Symbols are skipped while reels is null, that is, before the first
        /// LoadProfile.
        /// </summary>
        private void DrawReels(int y, int gap)
        {
            y -= gap;
            // Centres three cells and the two paddings between them. Example, width 240 and
            // padding 4: (240 - 150 - 8) / 2 = 41. Screens too narrow for that clamp to 0.
            int startX = (vn.me.core.BaseCanvas.ScreenWidth - this.cellWidth * 3 - (App.Widgets.Animation.Theme.IconPadding << 1)) / 2;
            if (startX <= 0)
            {
                startX = 0;
            }
            int x = startX;
            for (int row = 0; row < this.speeds.Length; row++)
            {
                for (int column = 0; column < this.speeds[row].Length; column++)
                {
                    vn.me.core.BaseCanvas.Graphics.setColor(10792103);
                    vn.me.core.BaseCanvas.Graphics.fillRect(x + 2, y + 2, this.cellWidth - 4, this.cellHeight - 4);
                    // Row 0 and row 1 get different inner fill colours.
                    if (row == 0)
                    {
                        vn.me.core.BaseCanvas.Graphics.setColor(27353);
                    }
                    else
                    {
                        vn.me.core.BaseCanvas.Graphics.setColor(1293672);
                    }
                    vn.me.core.BaseCanvas.Graphics.fillRect(x + 3, y + 3, this.cellWidth - 6, this.cellHeight - 6);
                    vn.me.core.BaseCanvas.Graphics.setColor(11510412);
                    App.Screens.BorderPainter.DrawFrameBorder(x, y, this.cellWidth, this.cellHeight, vn.me.core.BaseCanvas.Graphics);
                    x += this.cellWidth + App.Widgets.Animation.Theme.IconPadding;
                }
                y += (gap << 1) + App.Dispatch.Assets.Images.oy.getHeight() + 10;
                x = startX;
            }
            if (this.reels != null)
            {
                x = startX;
                int clipX = vn.me.core.BaseCanvas.Graphics.getClipX();
                int clipY = vn.me.core.BaseCanvas.Graphics.getClipY();
                int clipWidth = vn.me.core.BaseCanvas.Graphics.getClipWidth();
                int clipHeight = vn.me.core.BaseCanvas.Graphics.getClipHeight();
                int symbolWidth = 0;
                int baseOffset = 0;
                // baseOffset equals (reel length - 1) × 50 in both modes (450 for 10 slots, 250
                // for 6), cancelling the slot term of PickResults' stop offsets.
                if (this.mode == 0)
                {
                    baseOffset = 450;
                    symbolWidth = 30;
                }
                else if (this.mode == 1)
                {
                    baseOffset = 250;
                    symbolWidth = 30;
                }
                for (int row = 0; row < this.reels.Length; row++)
                {
                    // Limits drawing to a band starting 3 pixels into the row and cellWidth - 6
                    // high, cutting off symbols scrolled outside it.
                    vn.me.core.BaseCanvas.Graphics.clipRect(0, y + 3, vn.me.core.BaseCanvas.ScreenWidth, this.cellWidth - 6);
                    // Columns are walked from last to first while x moves right, so reel column 2
                    // is drawn in the leftmost cell.
                    for (int column = this.reels[row].Length - 1; column >= 0; column--)
                    {
                        for (int slot = this.reels[row][column].Length - 1; slot >= 0; slot--)
                        {
                            // Frame index is symbol - 1. Each slot sits cellHeight below the
                            // previous one, shifted by the reel's offset.
                            this.symbolSprites.Draw(this.reels[row][column][slot] - 1, x + ((this.cellWidth - symbolWidth) >> 1), y - baseOffset + this.offsets[row][column] + this.cellHeight * slot, vn.me.core.BaseCanvas.Graphics);
                        }
                        x += this.cellWidth + App.Widgets.Animation.Theme.IconPadding;
                    }
                    y += (gap << 1) + App.Dispatch.Assets.Images.oy.getHeight() + 10;
                    x = startX;
                    // Restoring the saved clip after each row lets the next clipRect narrow the
                    // full clip rather than the previous band.
                    vn.me.core.BaseCanvas.Graphics.setClip(clipX, clipY, clipWidth, clipHeight);
                }
                vn.me.core.BaseCanvas.Graphics.setClip(clipX, clipY, clipWidth, clipHeight);
            }
        }

        /// <summary>
        /// Handles menu commands; obj is an object[] whose first element is the MenuCommand. Codes
        /// are 0 leave, 1 spin, 2 open the bet dialog, 4 confirm the bet, and in mode 1, 5 confirm
        /// leaving. In mode 0, code 1 calls LoadProfile directly. In mode 1, code 1 only sends a
        /// request carrying the bet, and the reels start when LoadProfile is called.
        /// </summary>
        public sealed override void Receive(object obj)
        {
            if (this.mode == 0)
            {
                switch (((vn.me.Ui.MenuCommand)((object[])obj)[0]).Code)
                {
                    case 0: 
                        App.Me.Screens.GameScreen.PopScreen(null);
                        return ;
                    
                    case 1: 
                        // A spin is refused with message 48 while any row still moves.
                        if (!this.spinning[0] && !this.spinning[1])
                        {
                            if (this.bet < 0)
                            {
                                App.Me.Screens.AlertBox.ShowCommandDefault(App.Game.Farm.Messages.GameMessageHub.GetText(525));
                            }
                            this.LoadProfile();
                        }
                        else
                        {
                            App.Me.Screens.AlertBox.ShowCommandDefault(App.Game.Farm.Messages.GameMessageHub.GetText(48));
                        }
                        break;
                    
                    case 2: 
                        vn.me.Ui.MenuCommand.StaticInit();
                        App.Me.Screens.AlertBox.OpenDialog(App.Game.Farm.Messages.GameMessageHub.GetText(524), new vn.me.Ui.MenuCommand(4, App.Game.Farm.Messages.GameMessageHub.GetText(59), this), vn.me.Ui.MenuCommand.CancelInstance, 1);
                        // Relies on OpenDialog having made a SelectionPanel the active popup, or
                        // the cast throws.
                        this.betInput = ((App.Me.Screens.SelectionPanel)ActivePopup).Input;
                        break;
                    
                    case 4: 
                        this.RemovePopup(ActivePopup);
                        try
                        {
                            this.bet = java.lang.Integer.parseInt(this.betInput.GetText());
                            // Zero, negative and unparsable amounts all become 0, which keeps the
                            // spin command hidden.
                            this.bet = ((this.bet <= 0) ? 0 : this.bet);
                        }
                        catch (global::System.Exception)
                        {
                            this.bet = 0;
                        }
                        break;
                }
            }
            else if (this.mode == 1)
            {
                switch (((vn.me.Ui.MenuCommand)((object[])obj)[0]).Code)
                {
                    case 0: 
                        vn.me.Ui.MenuCommand.StaticInit();
                        // Leaving in mode 1 first asks for confirmation; command 5 then pops the
                        // screen.
                        App.Me.Screens.AlertBox.ShowWithActions(App.Game.Farm.Messages.GameMessageHub.GetText(86), new vn.me.Ui.MenuCommand(5, App.Game.Farm.Messages.GameMessageHub.GetText(59), this), vn.me.Ui.MenuCommand.CancelInstance);
                        break;
                    
                    case 1: 
                        App.Me.Screens.AlertBox.ShowNotice();
                        if (!this.spinning[0] && !this.spinning[1])
                        {
                            // Mode 1 needs a positive bet before sending.
                            if (this.bet <= 0)
                            {
                                App.Me.Screens.AlertBox.ShowCommandDefault(App.Game.Farm.Messages.GameMessageHub.GetText(525));
                            }
                            else
                            {
                                // Request 108 holds bytes 11 and 1 followed by the bet as an int.
                                App.Me.Messaging.MessageWriter message = new App.Me.Messaging.MessageWriter(108);
                                try
                                {
                                    message.c().writeByte(11);
                                    message.c().writeByte(1);
                                    message.c().writeInt(this.bet);
                                }
                                catch (global::System.Exception)
                                {
                                }
                                global::App.Client.GameClient.Outbox.a(message);
                                message.d();
                            }
                        }
                        else
                        {
                            App.Me.Screens.AlertBox.ShowCommandDefault(App.Game.Farm.Messages.GameMessageHub.GetText(48));
                        }
                        break;
                    
                    case 2: 
                        // In mode 1 the bet cannot be changed mid-spin.
                        if (!this.spinning[0] && !this.spinning[1])
                        {
                            vn.me.Ui.MenuCommand.StaticInit();
                            App.Me.Screens.AlertBox.OpenDialog(App.Game.Farm.Messages.GameMessageHub.GetText(524), new vn.me.Ui.MenuCommand(4, App.Game.Farm.Messages.GameMessageHub.GetText(59), this), vn.me.Ui.MenuCommand.CancelInstance, 1);
                            this.betInput = ((App.Me.Screens.SelectionPanel)ActivePopup).Input;
                        }
                        else
                        {
                            App.Me.Screens.AlertBox.ShowCommandDefault(App.Game.Farm.Messages.GameMessageHub.GetText(48));
                        }
                        break;
                    
                    case 4: 
                        this.RemovePopup(ActivePopup);
                        try
                        {
                            this.bet = java.lang.Integer.parseInt(this.betInput.GetText());
                            // Only negative amounts are clamped here; unparsable text also gives
                            // 0.
                            this.bet = ((this.bet < 0) ? 0 : this.bet);
                        }
                        catch (global::System.Exception)
                        {
                            this.bet = 0;
                        }
                        break;
                    
                    case 5: 
                        App.Me.Screens.GameScreen.PopScreen(null);
                        break;
                }
            }
        }

        /// <summary>
        /// Paints the whole screen: background, bet line (amount, or prompt 527 with no bet),
        /// player details, reels and the blinking result message. Mode 0 centres one reel row with
        /// texts above and below it. Mode 1 puts the bet and player name at the top, text 532 and
        /// portrait at the bottom right, and the two reel rows around the screen centre.
        /// </summary>
        public sealed override void PaintBackground()
        {
            vn.me.core.BaseCanvas.Graphics.setColor(16515070);
            vn.me.core.BaseCanvas.Graphics.fillRect(0, 0, vn.me.core.BaseCanvas.ScreenWidth, vn.me.core.BaseCanvas.ScreenHeight);
            if (this.mode == 0)
            {
                // Top of the single reel row, placing it vertically centred.
                int top = vn.me.core.BaseCanvas.CenterY - (this.cellHeight >> 1);
                App.Dispatch.Assets.MetricsProvider.Draw(vn.me.core.BaseCanvas.Graphics, App.Game.Farm.Messages.GameMessageHub.GetText(526), vn.me.core.BaseCanvas.CenterX, top - App.Dispatch.Assets.MetricsProvider.GetHeight() - (App.Widgets.Animation.Theme.IconPadding << 1), 17);
                if (this.bet > 0)
                {
                    App.Dispatch.Assets.MetricsProvider.Draw(vn.me.core.BaseCanvas.Graphics, new java.lang.StringBuilder().append(App.Game.Farm.Messages.GameMessageHub.GetText(524)).append(": ").append(this.bet).append(" ").append(App.Game.Farm.Messages.GameMessageHub.GetText(84)).toString(), vn.me.core.BaseCanvas.CenterX, top + this.cellHeight + (App.Widgets.Animation.Theme.IconPadding << 1), 17);
                }
                else
                {
                    App.Dispatch.Assets.MetricsProvider.Draw(vn.me.core.BaseCanvas.Graphics, App.Game.Farm.Messages.GameMessageHub.GetText(527), vn.me.core.BaseCanvas.CenterX, top + this.cellHeight + (App.Widgets.Animation.Theme.IconPadding << 1), 17);
                }
                this.DrawReels(top, 0);
                App.Screens.BorderPainter.DrawPlayerInfo(App.Dialogs.GameState.CurrentPlayer, true);
                this.DrawResultMessage(vn.me.core.BaseCanvas.CenterY + this.cellHeight + App.Dispatch.Assets.MetricsProvider.GetHeight());
            }
            else if (this.mode == 1)
            {
                // Top margin below the title bar, or below one line of text on compact screens.
                // Example, title 20 and padding 4: 20 + 16 + 4 = 40.
                int top = (!this.compactLayout ? App.Widgets.Animation.Theme.TitleBarHeight + (App.Widgets.Animation.Theme.IconPadding << 2) : App.Widgets.Animation.Theme.IconPadding + App.Dispatch.Assets.TextPainter.GetHeight()) + App.Widgets.Animation.Theme.IconPadding;
                if (this.bet > 0)
                {
                    App.Dispatch.Assets.MetricsProvider.Draw(vn.me.core.BaseCanvas.Graphics, new java.lang.StringBuilder().append(App.Game.Farm.Messages.GameMessageHub.GetText(524)).append(": ").append(this.bet).append(" ").append(App.Game.Farm.Messages.GameMessageHub.GetText(84)).toString(), vn.me.core.BaseCanvas.ScreenWidth - App.Widgets.Animation.Theme.IconPadding, top, 24);
                }
                else
                {
                    App.Dispatch.Assets.MetricsProvider.Draw(vn.me.core.BaseCanvas.Graphics, App.Game.Farm.Messages.GameMessageHub.GetText(527), vn.me.core.BaseCanvas.ScreenWidth - App.Widgets.Animation.Theme.IconPadding, top, 24);
                }
                game.platform.IImage image = App.Dialogs.GameState.CurrentPlayer.GetImage();
                // Compact screens show only the player's name, without the player image.
                if (this.compactLayout)
                {
                    App.Dispatch.Assets.MetricsProvider.Draw(vn.me.core.BaseCanvas.Graphics, App.Dialogs.GameState.CurrentPlayer.Key, App.Widgets.Animation.Theme.IconPadding, top, 20);
                }
                else
                {
                    vn.me.core.BaseCanvas.Graphics.drawImage(image, App.Widgets.Animation.Theme.IconPadding, top, 0);
                    App.Dispatch.Assets.MetricsProvider.Draw(vn.me.core.BaseCanvas.Graphics, App.Dialogs.GameState.CurrentPlayer.Key, App.Widgets.Animation.Theme.IconPadding + image.getWidth(), top, 20);
                }
                // Compact screens replace the portrait with text 532 and the player's grouped
                // Position beside image pa at the top right.
                if (this.compactLayout)
                {
                    App.Dispatch.Assets.MetricsProvider.Draw(vn.me.core.BaseCanvas.Graphics, App.Game.Farm.Messages.GameMessageHub.GetText(532), vn.me.core.BaseCanvas.ScreenWidth - App.Widgets.Animation.Theme.IconPadding, vn.me.core.BaseCanvas.ScreenHeight - App.Widgets.Animation.Theme.FooterHeight - App.Widgets.Animation.Theme.IconPadding - App.Dispatch.Assets.MetricsProvider.GetHeight(), 24);
                    string str = App.Dispatch.Util.FormatGrouped(App.Dialogs.GameState.CurrentPlayer.Position);
                    int width = App.Dispatch.Assets.TextPainter.MeasureWidth(str);
                    vn.me.core.BaseCanvas.Graphics.drawImage(App.Dispatch.Assets.Images.pa, vn.me.core.BaseCanvas.ScreenWidth - width - 13, App.Widgets.Animation.Theme.IconPadding, 17);
                    App.Dispatch.Assets.TextPainter.Draw(vn.me.core.BaseCanvas.Graphics, str, vn.me.core.BaseCanvas.ScreenWidth - width - 3, App.Widgets.Animation.Theme.IconPadding);
                }
                else
                {
                    vn.me.core.BaseCanvas.Graphics.drawImage(this.portrait, vn.me.core.BaseCanvas.ScreenWidth - App.Widgets.Animation.Theme.IconPadding, vn.me.core.BaseCanvas.ScreenHeight - App.Widgets.Animation.Theme.FooterHeight - App.Widgets.Animation.Theme.IconPadding - this.portrait.getHeight(), 24);
                    App.Dispatch.Assets.MetricsProvider.Draw(vn.me.core.BaseCanvas.Graphics, App.Game.Farm.Messages.GameMessageHub.GetText(532), vn.me.core.BaseCanvas.ScreenWidth - App.Widgets.Animation.Theme.IconPadding - this.portrait.getWidth(), vn.me.core.BaseCanvas.ScreenHeight - App.Widgets.Animation.Theme.FooterHeight - App.Widgets.Animation.Theme.IconPadding - App.Dispatch.Assets.MetricsProvider.GetHeight(), 24);
                    App.Screens.BorderPainter.DrawPlayerInfo(App.Dialogs.GameState.CurrentPlayer, true);
                }
                // Reels start one cell above centre; DrawReels moves them up a further 2 ×
                // padding.
                this.DrawReels(vn.me.core.BaseCanvas.CenterY - this.cellHeight, App.Widgets.Animation.Theme.IconPadding << 1);
                this.DrawResultMessage(vn.me.core.BaseCanvas.CenterY);
            }
        }

        /// <summary>
        /// Advances the reels one frame. While a row is not stopping each reel speeds up; once
        /// stopping it eases toward its stop offset and counts as settled when exactly there. When
        /// all three reels of a row settle the row stops. Once no row is spinning, the outcome
        /// message is set, plus effects and reward for a win. Finally a blinking spin command is
        /// shown only when idle with a bet set.
        /// </summary>
        public sealed override void Update()
        {
            base.Update();
            for (int row = 0; row < this.speeds.Length; row++)
            {
                int settled = 0;
                if (this.spinning[row])
                {
                    // Timeout: with no results 45 s after the spin began, the spin ends without
                    // Configure, as a near miss with no reward in mode 0 or a loss in mode 1.
                    // PickResults sets results, so this fires once per spin.
                    if (this.results == null && java.lang.System.currentTimeMillis() - this.spinStartTime > 45000L && !this.stopping[row])
                    {
                        this.stopping[1] = (this.stopping[0] = true);
                        if (this.mode == 0)
                        {
                            this.outcome = 0;
                            this.reward = 0;
                            this.PickResults();
                        }
                        else
                        {
                            this.outcome = -1;
                            this.PickResults();
                        }
                    }
                    for (int column = this.speeds[row].Length - 1; column >= 0; column--)
                    {
                        if (!this.stopping[row])
                        {
                            this.speeds[row][column] += 1;
                            if (this.speeds[row][column] > this.maxSpeed)
                            {
                                this.speeds[row][column] = this.maxSpeed;
                            }
                        }
                        else
                        {
                            // A reel at its stop offset neither moves nor changes speed.
                            if (this.stopOffsets[row][column] == this.offsets[row][column])
                            {
                                ++settled;
                                continue;
                            }
                            // Below the target the reel slows by 1 per frame, never below 1. Above
                            // it the speed is kept, so the reel runs on through the wrap and
                            // approaches again from -5.
                            if (this.stopOffsets[row][column] > this.offsets[row][column])
                            {
                                this.speeds[row][column] -= 1;
                                if (this.speeds[row][column] <= 1)
                                {
                                    this.speeds[row][column] = 1;
                                }
                            }
                        }
                        this.offsets[row][column] += this.speeds[row][column];
                        // When 10 pixels or less short of the target, the reel jumps onto it; a
                        // larger step can carry it past instead.
                        if (this.stopOffsets != null && this.stopOffsets[row][column] > this.offsets[row][column] && this.stopOffsets[row][column] - this.offsets[row][column] <= 10)
                        {
                            this.offsets[row][column] = this.stopOffsets[row][column];
                        }
                        // Wraps once offset exceeds reel length × 50 (500 in mode 0, 300 in mode
                        // 1), restarting at -5.
                        if (this.offsets[row][column] > this.reels[row][0].Length * 50)
                        {
                            this.offsets[row][column] = -5;
                        }
                    }
                }
                // settled is 0 for a row that is not spinning, so this runs once, on the frame the
                // third reel of a spinning row settles.
                if (settled == 3)
                {
                    this.spinning[row] = false;
                    this.stopping[row] = false;
                    // Mode 1 waits for the second row; in mode 0 row 1 never spins, so row 0 alone
                    // decides.
                    if (!this.spinning[0] && !this.spinning[1])
                    {
                        if (this.outcome == 0)
                        {
                            this.resultMessage = App.Game.Farm.Messages.GameMessageHub.GetText(529);
                        }
                        else if (this.outcome == -1)
                        {
                            this.resultMessage = App.Game.Farm.Messages.GameMessageHub.GetText(530);
                        }
                        else
                        {
                            this.resultMessage = App.Game.Farm.Messages.GameMessageHub.GetText(528);
                            if (this.mode == 1)
                            {
                                this.portrait = App.Dispatch.Util.MirrorImage(App.Widgets.Animation.ImageLoader.a("/profile.dat", 83));
                            }
                            // Win: a particle burst and a reward tooltip are queued in Animations.
                            // A positive reward gets text 80 as a prefix. The reward is added to
                            // Position once, because the row's spinning flag was just cleared.
                            App.Effects.ParticleBurst burst;
                            (burst = new App.Effects.ParticleBurst((string)null)).Stop();
                            App.Me.Screens.GameScreen.Animations.addElement(burst);
                            App.Effects.Tooltip tooltip;
                            (tooltip = new App.Effects.Tooltip(vn.me.core.BaseCanvas.CenterX, vn.me.core.BaseCanvas.CenterY, (this.reward <= 0) ? java.lang.Long.toString((long)this.reward) : new java.lang.StringBuilder().append(App.Game.Farm.Messages.GameMessageHub.GetText(80)).append(this.reward).toString(), App.Dispatch.Assets.Images.pa, (vn.me.Ui.SpriteStrip)null)).Stop();
                            App.Me.Screens.GameScreen.Animations.addElement(tooltip);
                            App.Dialogs.GameState.CurrentPlayer.Position += this.reward;
                        }
                    }
                }
            }
            if (!this.spinning[0] && !this.spinning[1] && this.bet > 0)
            {
                // (FrameCount >> 1) % 10 > 5 holds for 4 of every 10 steps of 2 frames, so the
                // label shows for 8 of every 20 frames.
                if ((vn.me.core.BaseCanvas.FrameCount >> 1) % 10 > 5)
                {
                    this.spinCommand.Label = this.spinLabel;
                }
                else
                {
                    this.spinCommand.Label = "";
                }
                this.MiddleCommand = this.spinCommand;
            }
            else
            {
                // No middle command while spinning or without a bet, so the spin command cannot be
                // picked then.
                this.MiddleCommand = null;
            }
        }
    }
}
