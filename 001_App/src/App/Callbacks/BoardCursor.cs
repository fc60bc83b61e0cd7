/*
 * Moves and draws a cursor tile that follows the Board actor. TryMoveDirections turns set GameMenu
 * direction flags into TryStep calls, which move Board only when the target point lies in no other
 * non-cursor entity. DrawImage re-derives the tile position from Board each frame, and OnTap
 * registers spawn points while that position keeps changing.
 */
namespace App.Callbacks
{
    using App.Dispatch;
    using App.Game.Sprites;
    using game.platform;
    using vn.me.core;

    public sealed class BoardCursor : IsoTile
    {
        private int lastX;

        private int lastY;

        public Actor Board;

        public void TryMoveDirections()
        {
            if (Board.C != null)
            {
                return;
            }

            // The four flags are checked independently, so several steps can happen in one call,
            // each starting where the last left off. A blocked straight step falls back to two
            // diagonal ones: for slot one that is (0,-4), then (-4,-2), then (4,-2).
            if (GameMenu.DirectionFlags[GameMenu.DirSlotOne] && !this.TryStep(0, -4) && !this.TryStep(-4, -2))
            {
                this.TryStep(4, -2);
            }

            if (GameMenu.DirectionFlags[GameMenu.DirSlotTwo] && !this.TryStep(0, 4) && !this.TryStep(-4, 2))
            {
                this.TryStep(4, 2);
            }

            if (GameMenu.DirectionFlags[GameMenu.DirSlotThree] && !this.TryStep(-4, 0) && !this.TryStep(-4, -2))
            {
                this.TryStep(-4, 2);
            }

            if (GameMenu.DirectionFlags[GameMenu.DirSlotFour] && !this.TryStep(4, 0) && !this.TryStep(4, -2))
            {
                this.TryStep(4, 2);
            }
        }

        private bool TryStep(int dx, int dy)
        {
            // The probe point is Board.L + 25 + dx, clamped to 55..890. With Board.L at 870 and dx
            // 4 it would be 899, so it becomes 890 and Board.L ends at 865.
            int x = Util.Clamp(Board.L + 25 + dx, 55, 890);
            int y = Util.Clamp(Board.M + 15 + dy, 140, 384);

            // Returns false at the first other tile containing the point, leaving this tile and
            // Board unchanged.
            for (int index = FarmScene.Entities.size() - 1; index >= 0; index--)
            {
                IsoTile tile = (IsoTile) FarmScene.Entities.elementAt(index);
                if (tile != this && !(tile is BoardCursor) && tile.Contains(x, y))
                {
                    return false;
                }
            }

            this.X = x;
            this.Y = y;
            // Subtracting the same offsets added above moves Board by exactly dx and dy unless
            // clamping cut the step short.
            this.Board.L = this.X - 25;
            this.Board.M = this.Y - 15;
            return true;
        }

        public BoardCursor(IImage ii)
            : base(3, 160, 160, -60, -50, 120, 60, ii)
        {
        }

        public sealed override void DrawImage()
        {
            this.Board.la = false;
            if (this.Board.D == null)
            {
                this.Board.kz = this.Board.C == null ? 1 : -1;
            }

            this.X = this.Board.L + 15;
            this.Y = this.Board.M + 15;
            BaseCanvas.Graphics.drawImage(this.Image, this.X + 18, this.Y, 33);
            this.Board.c();
            if (this.Board.C != null)
            {
                this.Board.C.Draw();
            }
        }

        public sealed override void OnTap()
        {
            this.Bottom = this.Y - 4;
            this.Board.c(false);
            if (this.Board.C != null)
            {
                this.Board.C.Update();
            }

            // A changed position is acted on only every sixth frame. The spawn point sits 31 to
            // the side opposite the movement: X 300 after 296 gives direction -1 and x 269.
            if (this.lastX != this.X || this.lastY != this.Y)
            {
                if (BaseCanvas.FrameCount % 6 == 0)
                {
                    int direction = this.X <= this.lastX ? 1 : -1;
                    MapScreen.RegisterSpawnPoint((short) (this.X + direction * 31), (short) (this.Y - 7));
                }
            }

            this.lastX = this.X;
            this.lastY = this.Y;
        }
    }
}
