/*
 * Draws a framed text bubble above a point, optionally with a tail. SetText must run first: it
 * picks a wrap width, splits the text into lines, and sets Width, Height and line spacing. Until
 * then DrawAt draws nothing. DrawBorder paints the edges and image corners for both bubbles and
 * DrawBox.
 */
#define TRACE
using System;
using System.Runtime.CompilerServices;

using App.Dispatch;
using vn.me.core;

namespace App.Game.Sprites
{
	public sealed class SpeechBubble : java.lang.Object
	{
		private String[] lines;

		public int Width;

		public int Height;

		private int lineHeight;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpeechBubble()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DrawAt(int x, int y, bool showTail)
		{
			if (this.lines != null)
			{
				// Centres the bubble on x and puts its bottom edge 6 pixels above y.
				x -= this.Width >> 1;
				y = y - this.Height - 6;
				BaseCanvas.Graphics.translate(x, y);
				BaseCanvas.Graphics.setColor(15987183);
				BaseCanvas.Graphics.fillRect(2, 2, this.Width - 4, this.Height - 4);
				for (int line = 0; line < this.lines.Length; line++)
				{
					Assets.ol.Draw(BaseCanvas.Graphics, this.lines[line], this.Width >> 1, 2 + line * this.lineHeight, 17);
				}
				if (showTail)
				{
					DrawBorder(this.Width, this.Height, this.Width >> 1);
				}
				else
				{
					// A tail x of -1 fails DrawBorder's positive check, so no tail is drawn.
					DrawBorder(this.Width, this.Height, -1);
				}
				BaseCanvas.Graphics.translate(-x, -y);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetText(String str)
		{
			this.lineHeight = Assets.ol.GetHeight() - 1;
			this.Width = Assets.ol.MeasureWidth(str);
			// Text up to 80 pixels wide stays on one line.
			if (this.Width > 80)
			{
				int wrapWidth = this.Width;
				// Narrows in 10-pixel steps until the estimated text block is at most twice as
				// wide as tall. For example, with width 200 and line height 12: at 90 the height
				// is 26 and 90/26 is 3; at 80 the height is 30 and 80/30 is 2, so 80 is used. If
				// no step qualifies before dropping below 40, the full width stays.
				while (wrapWidth >= 40)
				{
					int wrappedHeight = this.Width * this.lineHeight / wrapWidth;
					if (wrapWidth / wrappedHeight <= 2)
					{
						this.Width = wrapWidth;
						break;
					}
					wrapWidth -= 10;
				}
				this.lines = Assets.ol.WrapText(str, this.Width);
				// Width becomes the widest wrapped line, which can be less than the wrap width.
				this.Width = 0;
				for (int i = 0; i < this.lines.Length; i++)
				{
					int lineWidth = Assets.ol.MeasureWidth(this.lines[i]);
					if (this.Width < lineWidth)
					{
						this.Width = lineWidth;
					}
				}
				this.Height = this.lines.Length * this.lineHeight + 8;
			}
			else
			{
				this.lines = new String[1];
				this.lines[0] = str;
				this.Height = this.lineHeight + 10;
			}
			// Adds 10 pixels of padding, or uses 40 for narrow text: 25 becomes 40, and 80 becomes
			// 90.
			this.Width = this.Width >= 30 ? this.Width + 10 : 40;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DrawBox(int color, int x, int y, int width, int height)
		{
			BaseCanvas.Graphics.translate(x, y);
			BaseCanvas.Graphics.setColor(color);
			BaseCanvas.Graphics.fillRect(2, 2, width - 4, height - 4);
			DrawBorder(width, height, -1);
			BaseCanvas.Graphics.translate(-x, -y);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DrawBorder(int width, int height, int tailX)
		{
			BaseCanvas.Graphics.setColor(0);
			// Straight edges stop 3 pixels short of each corner so the 2-by-2 corner images from Q
			// fill the gaps; a second pass draws a line one pixel inside.
			BaseCanvas.Graphics.drawLine(3, 0, width - 4, 0);
			BaseCanvas.Graphics.fillRect(0, 3, 1, height - 6);
			BaseCanvas.Graphics.fillRect(3, height - 1, width - 6, 1);
			BaseCanvas.Graphics.fillRect(width - 1, 3, 1, height - 6);
			BaseCanvas.Graphics.setColor(16777215);
			BaseCanvas.Graphics.drawLine(3, 1, width - 4, 1);
			BaseCanvas.Graphics.fillRect(1, 3, 1, height - 6);
			BaseCanvas.Graphics.fillRect(3, height - 2, width - 6, 1);
			BaseCanvas.Graphics.fillRect(width - 2, 3, 1, height - 6);
			BaseCanvas.Graphics.drawRegion(Assets.Images.Q, 0, 0, 2, 2, 0, 1, 1, 0);
			BaseCanvas.Graphics.drawRegion(Assets.Images.Q, 2, 0, 2, 2, 0, width - 3, 1, 0);
			BaseCanvas.Graphics.drawRegion(Assets.Images.Q, 0, 2, 2, 2, 0, 1, height - 3, 0);
			BaseCanvas.Graphics.drawRegion(Assets.Images.Q, 2, 2, 2, 2, 0, width - 3, height - 3, 0);
			if (tailX > 0)
			{
				BaseCanvas.Graphics.drawRegion(Assets.Images.Q, 0, 4, 5, 7, 0, tailX, height - 2, 17);
			}
		}
	}
}
