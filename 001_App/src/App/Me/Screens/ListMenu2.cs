/*
 * Draws a vertically scrollable column of text lines inside a widget. Key -2 scrolls it down by a
 * page and key -1 up by one font height, as long as the content is taller than the widget.
 */
using App.Widgets.Animation;
using java.util;
using vn.me.core;

namespace App.Me.Screens
{
	public class ListMenu2 : Widget
	{
		public static void InitializeClass()
		{
		}

		public ListMenu2()
		{
			this.lines = new string[0];
			// In PaintContent, alignment 17 anchors x at mid-width and 24 anchors it at the width
			// minus the margin. Any other value, 20 included, anchors it at 0.
			this.alignment = 20;
			this.itemSpacing = 3;
			this.Margin = Theme.IconPadding;
			this.VerticallyScrollable = true;
		}

		/// <summary>
		/// Draws lines only while Entries is null. Lines sit one font height plus itemSpacing
		/// apart, shifted by the scroll offset. Those wholly above the top are skipped, and drawing
		/// stops once the next line starts below the bottom. With height 12 and spacing 3, lines
		/// start at 0, 15 and 30.
		/// </summary>
		public sealed override void PaintContent()
		{
			if (this.Entries == null && this.lines != null)
			{
				int num = 0;
				for (int i = 0; i < this.lines.Length; i++)
				{
					int num2;
					if (this.alignment == 17)
					{
						num2 = this.Width >> 1;
					}
					else if (this.alignment == 24)
					{
						num2 = this.Width - this.Margin;
					}
					else
					{
						num2 = 0;
					}
					if (num - this.OffsetY + this.font.GetHeight() >= 0)
					{
						this.font.Draw(BaseCanvas.Graphics, this.lines[i], num2 - this.OffsetX, num - this.OffsetY, this.alignment);
					}
					num += this.font.GetHeight() + this.itemSpacing;
					if (num - this.OffsetY > this.Height)
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Scrolling happens only when Metrics.Y exceeds the height minus both margins. Down
		/// requires ScrollTargetY below MaxScroll and up requires it above 0; otherwise the method
		/// returns false.
		/// </summary>
		public sealed override bool HandleKey(int i1, int i2)
		{
			if (i2 == -2 && this.Metrics.Y > this.Height - 2 * this.Margin && this.ScrollTargetY < this.MaxScroll)
			{
				this.ScrollIntoView(this.X2 + this.Margin, this.ScrollTargetY + this.Height - 2 * this.Margin, this.Width - 2 * this.Margin, this.font.GetHeight());
			}
			else
			{
				if (i2 != -1 || this.Metrics.Y <= this.Height - 2 * this.Margin || this.ScrollTargetY <= 0)
				{
					return false;
				}
				this.ScrollIntoView(this.X2 + this.Margin, this.ScrollTargetY - this.font.GetHeight(), this.Width - 2 * this.Margin, this.font.GetHeight());
			}
			return true;
		}

		static ListMenu2()
		{
			Widget.EnsureInitialized();
		}

		private string[] lines;

		protected internal RichText font;

		public int MaxScroll;

		private int alignment;

		public int itemSpacing;

		public Vector Entries;
	}
}
