/*
 * Treats a sprite sheet as equal frames laid out in a single row or column, and draws or extracts
 * frames by index. The main constructor divides the sheet's length along the strip by the frame
 * step to get FrameCount, and stores each frame's pixel offset. Draw uses those offsets with
 * drawRegion. GetFrame instead computes the offset from the index and copies that frame into a new
 * image.
 */
using game.platform;
using System;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable CS0109

namespace vn.me.Ui {
    [SourceFile(null)]
    public sealed class SpriteStrip : java.lang.Object {
        public int FrameWidth;
        public int FrameHeight;
        public int FrameCount;
        private IImage image;
        private int[] offsets;
        private int stripLength;
        /// <summary>
        /// True when frames run left to right and false when they stack top to bottom; it decides
        /// whether an offset applies to x or to y.
        /// </summary>
        private bool horizontal;

        /// <summary>
        /// Splits the sheet into five frames across. For example, a 100 by 20 sheet gives
        /// 20-pixel-wide frames and a FrameCount of 5.
        /// </summary>
        public SpriteStrip(IImage sheet) : this(sheet, sheet.getWidth() / 5, sheet.getHeight(), true) {
        }

        /// <summary>
        /// A frames value of 0 throws a divide-by-zero exception when the width is computed.
        /// </summary>
        public SpriteStrip(IImage sheet, int frames) : this(sheet, sheet.getWidth() / frames, sheet.getHeight(), true) {
        }

        /// <summary>
        /// Draws nothing when frame lies outside 0 to FrameCount-1 or when the image is null. The
        /// first branch handles vertical strips and the second handles horizontal ones. An
        /// exception that maps to a Java exception is caught and dropped, and any other exception
        /// is rethrown.
        /// </summary>
        public void Draw(IGraphics g, int frame, int x, int y, int anchor) {
            try {
                if (frame >= 0 && frame < this.FrameCount && !this.horizontal && this.image != null) {
                    g.drawRegion(this.image, 0, this.offsets[frame], this.FrameWidth, this.FrameHeight, 0, x, y, anchor);
                    return;
                }
                if (frame >= 0 && frame < this.FrameCount && this.image != null && this.horizontal) {
                    g.drawRegion(this.image, this.offsets[frame], 0, this.FrameWidth, this.FrameHeight, 0, x, y, anchor);
                }
            } catch (Exception ex) {
                if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null) {
                    throw;
                }
            }
        }

        /// <summary>
        /// There is no range check here. For example, frame 2 of a horizontal strip with 20-pixel
        /// frames is copied from x 40, y 0.
        /// </summary>
        public IImage GetFrame(int frame) {
            int x = !this.horizontal ? 0 : frame * this.FrameWidth;
            int y = !this.horizontal ? frame * this.FrameHeight : 0;
            return game.platform.DriverManager.imageFactory.createImage(image, x, y, FrameWidth, FrameHeight, 0);
        }

        /// <summary>
        /// Shorthand for the five-argument Draw with anchor 20; note that its parameter order is
        /// different.
        /// </summary>
        public void Draw(int frame, int x, int y, IGraphics g) {
            this.Draw(g, frame, x, y, 20);
        }

        public SpriteStrip(IImage sheet, int frameWidth, int frameHeight, bool isHorizontal) {
            this.horizontal = false;
            this.image = sheet;
            FrameWidth = frameWidth;
            this.FrameHeight = frameHeight;
            // The sheet's length along the strip, which is the width for a horizontal strip and
            // the height for a vertical one.
            this.stripLength = isHorizontal ? sheet.getWidth() : sheet.getHeight();
            // A zero width is replaced by 1, or else a zero height is, but only in the local copy
            // used for the step; the public fields keep the zero. For example, a 3-pixel-wide
            // sheet split five ways gives width 0, then a step of 1 and a FrameCount of 3.
            if (frameWidth == 0 || frameHeight == 0) {
                if (frameWidth == 0) {
                    frameWidth = 1;
                } else {
                    frameHeight = 1;
                }
            }
            int step = isHorizontal ? frameWidth : frameHeight;
            // Integer division drops leftover pixels, so a 105-pixel strip with 20-pixel frames
            // yields 5 frames.
            this.FrameCount = this.stripLength / step;
            this.offsets = new int[this.FrameCount];
            for (int index = 0; index < this.FrameCount; index++) {
                // Offsets are multiples of the step, such as 0, 20 and 40, measured along x or y.
                this.offsets[index] = index * step;
            }
            this.horizontal = isHorizontal;
        }

        /// <summary>
        /// Builds a vertical strip from an explicit frame width and height.
        /// </summary>
        private SpriteStrip(IImage sheet, int frameWidth, int frameHeight) : this(sheet, frameWidth, frameHeight, false) {
        }
    }
}
