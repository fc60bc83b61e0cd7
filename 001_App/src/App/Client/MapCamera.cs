/*
 * Animates a small sprite that wanders by itself inside a bounded area. Update, called with a time
 * value, alternates two animation frames and steps currentX/currentY toward targetX/targetY. On
 * arrival it picks a new nearby target at random, clamped to 0..MaxX and 40..MaxY, so MaxX and
 * MaxY should be set before the first arrival. Draw renders the current frame there, mirrored when
 * moving left. The two sprite images are static and shared by every instance.
 */
using System;
using IKVM.Attributes;
using App.Dispatch;
using App.Widgets.Animation;

namespace App.Client
{
    [SourceFile(null)]
    public sealed class MapCamera : java.lang.Object
    {
        public int MaxX = 0;

        public int MaxY = 0;

        private int frame;

        private long lastFrameTime;

        public int targetX = 0;

        public int targetY = 0;

        private bool facingRight = true;

        internal int currentX = 0;

        internal int currentY = 0;

        /// <summary>
        /// Index 0 is the loaded sheet and index 1 its mirror; the first instance constructed fills
        /// both.
        /// </summary>
        private static game.platform.IImage[] sprites = new game.platform.IImage[2];

        public MapCamera()
        {
            facingRight = true;
            if (sprites[0] == null)
            {
                sprites[0] = ImageLoader.a("/common.dat", 2);
                sprites[1] = Util.MirrorImage(sprites[0]);
            }
        }

        public void Draw()
        {
            game.platform.IGraphics oBase = vn.me.core.BaseCanvas.Graphics;
            game.platform.IImage[] oArray = sprites;
            int num;
            if (facingRight)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            // Each frame is a 9 by 8 cell, so frame 1 starts at x 9; the sprite is drawn 50 pixels
            // above currentY.
            oBase.drawRegion(oArray[num], 9 * frame, 0, 9, 8, 0, currentX, currentY - 50, 0);
        }

        public void Update(long l)
        {
            // The frame changes only when more than 100 time units have passed since the last
            // change, alternating 0 and 1.
            if (l - lastFrameTime > 100L)
            {
                lastFrameTime = l;
                MapCamera nBase = this;
                int num = frame + 1;

                int num2 = num % 2;
                nBase.frame = num2;
            }
            // Moves while either axis is more than 2 away; otherwise snaps onto the target.
            if (Util.Abs(targetY - currentY) > 2 || Util.Abs(targetX - currentX) > 2)
            {
                // Steps 2 along the axis with the larger gap; facing follows the horizontal
                // direction only.
                if (Util.Abs(targetX - currentX) > Util.Abs(targetY - currentY))
                {
                    if (targetX > currentX)
                    {
                        currentX += 2;
                        facingRight = true;
                    }
                    else
                    {
                        facingRight = false;
                        currentX -= 2;
                    }
                    // The other axis moves by twice its gap over the remaining main-axis gap,
                    // keeping a straight line: from (0,0) toward (10,5), x becomes 2 and y gains
                    // 2*5/8 = 1. The inequality check keeps the divisor non-zero, and truncation
                    // gives no sideways step while that gap is under half the remaining one.
                    if (targetX != currentX)
                    {
                        // With the target to the left, both terms are flipped so y still moves
                        // toward targetY: from (10,0) toward (0,5), x becomes 8 and y gains -10 /
                        // -8 = 1.
                        if (targetX <= currentX)
                        {
                            MapCamera num2Base = this;
                            int num3 = currentY;
                            int num4 = 2 * (currentY - targetY);
                            int num5 = targetX - currentX;
                            int num6;
                            if (num5 == -1)
                            {
                                num6 = -num4;
                            }
                            else
                            {
                                num6 = num4 / num5;
                            }
                            num2Base.currentY = num3 + num6;
                        }
                        else
                        {
                            MapCamera num7Base = this;
                            int num8 = currentY;
                            int num9 = 2 * (targetY - currentY);
                            int num10 = targetX - currentX;
                            int num11;
                            if (num10 == -1)
                            {
                                num11 = -num9;
                            }
                            else
                            {
                                num11 = num9 / num10;
                            }
                            num7Base.currentY = num8 + num11;
                        }
                    }
                }
                else
                {
                    // Vertical moves leave facingRight as it was.
                    if (targetY > currentY)
                    {
                        currentY += 2;
                    }
                    else
                    {
                        currentY -= 2;
                    }
                    // Same as the horizontal case with the axes swapped: x moves by twice its gap
                    // over the remaining y gap.
                    if (targetY != currentY)
                    {
                        if (targetY <= currentY)
                        {
                            MapCamera num12Base = this;
                            int num13 = currentX;
                            int num14 = 2 * (currentX - targetX);
                            int num15 = targetY - currentY;
                            int num16;
                            if (num15 == -1)
                            {
                                num16 = -num14;
                            }
                            else
                            {
                                num16 = num14 / num15;
                            }
                            num12Base.currentX = num13 + num16;
                        }
                        else
                        {
                            MapCamera num17Base = this;
                            int num18 = currentX;
                            int num19 = 2 * (targetX - currentX);
                            int num20 = targetY - currentY;
                            int num21;
                            if (num20 == -1)
                            {
                                num21 = -num19;
                            }
                            else
                            {
                                num21 = num19 / num20;
                            }
                            num17Base.currentX = num18 + num21;
                        }
                    }
                }
            }
            else
            {
                currentX = targetX;
                currentY = targetY;
                // The new target is shifted on each axis by Util.NextIndex(40) minus 20.
                targetX += Util.NextIndex(40) - 20;
                targetY += Util.NextIndex(40) - 20;
                // Clamps run in order, so a MaxX below 0 or a MaxY below 40 overrides the lower
                // bound.
                if (targetX < 0)
                {
                    targetX = 0;
                }
                if (targetX > MaxX)
                {
                    targetX = MaxX;
                }
                // A targetY under 40 is raised to 40.
                if (targetY - 40 < 0)
                {
                    targetY = 40;
                }
                if (targetY > MaxY)
                {
                    targetY = MaxY;
                }
            }
        }
    }
}
