/*
 * Holds one cell of ItemListPanel's strip: a payload and a count, painted according to the owner's
 * Mode. Animate moves bounceOffset on a timer, and PaintBackground adds it to the vertical draw
 * position, so a focused cell bobs up and down. Each of modes 0, 1 and 2 expects its own payload
 * type, which ItemListPanel.Populate sets up.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using App.Dispatch;
using App.Game.Views;
using App.Me.Screens;

namespace App.Screens
{
	[SourceFile((string)null)]
	public sealed class ItemEntry : BoardCell
	{
		/// <summary>
		/// Mode 0 holds an ImagePanel, mode 1 an IImage, and mode 2 an object[] of a ShopItem[] and
		/// an image. PaintBackground casts the payload by Mode, so a mismatch throws.
		/// </summary>
		internal object Payload = null;

		internal int Count = 0;

		/// <summary>
		/// Within this code, only the payload constructor and ItemListPanel.ReleaseItem refresh
		/// this text after Count changes.
		/// </summary>
		internal string countText;

		private long lastBounceTime;

		private bool bouncingBack;

		private int bounceOffset;

		[Modifiers(Modifiers.Private | Modifiers.Synthetic)]
		private ItemListPanel owner;

		/// <summary>
		/// Empty; calling it only forces this class's static constructor to run first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics2()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ItemEntry(ItemListPanel owner, object payload, int count)
		{
			this.owner = owner;
			Payload = payload;
			Count = count;
			countText = java.lang.Integer.toString(count);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ItemEntry(ItemListPanel owner)
		{
			this.owner = owner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void Animate()
		{
			base.Animate();
			switch (owner.Mode)
			{
				case 0:
				case 1:
				case 2:
				{
					long num = java.lang.System.currentTimeMillis();
					// Steps only when more than 50 ms have passed: the offset climbs from 0 to 5,
					// flips, falls to -1 and flips again, so it cycles through -1..5.
					if (num - lastBounceTime > 50)
					{
						if (!bouncingBack)
						{
							bounceOffset++;
							if (bounceOffset > 4)
							{
								bouncingBack = true;
							}
						}
						else
						{
							bounceOffset--;
							if (bounceOffset < 0)
							{
								bouncingBack = false;
							}
						}
						lastBounceTime = num;
					}
					break;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void PaintBackground()
		{
			if (Payload != null)
			{
				RichText font;
				switch (owner.Mode)
				{
					case 0:
					{
						font = Assets.op;
						if (!Focused)
						{
							// Unfocused mode 0 cells reset the bounce, so they paint at rest and
							// restart from 0 once focused.
							bounceOffset = 0;
						}
						ImagePanel panel = (ImagePanel)Payload;
						if (panel.Image != null)
						{
							// (Width - w) >> 1 centres the image; for example, Width 36 and a
							// 20-pixel image give x 8.
							vn.me.core.BaseCanvas.Graphics.drawImage(panel.Image, Width - panel.Image.getWidth() >> 1, (Height - panel.Image.getHeight() >> 1) + bounceOffset, 0);
						}
						else
						{
							panel.RefreshImage();
							vn.me.core.BaseCanvas.Graphics.drawImage(ItemListPanel.FillImage, Width - ItemListPanel.FillImage.getWidth() >> 1, Height - ItemListPanel.FillImage.getHeight() >> 1, 0);
						}
						font.Draw(vn.me.core.BaseCanvas.Graphics, countText, Width - 2, Height - font.GetHeight() - 2, 24);
						break;
					}
					case 1:
					{
						game.platform.IImage image = (game.platform.IImage)Payload;
						int num = (!Focused) ? 0 : bounceOffset;
						// The source x is 0 when unfocused and 36 when focused, so the image is
						// read as two 36x32 frames side by side.
						vn.me.core.BaseCanvas.Graphics.drawRegion(image, (!Focused) ? 0 : 36, 0, 36, 32, 0, Width - 36 >> 1, (Height - 32 >> 1) + num, 0);
						break;
					}
					case 2:
					{
						game.platform.IImage image = (game.platform.IImage)((object[])Payload)[1];
						int num = (!Focused) ? 0 : bounceOffset;
						int num2 = image.getHeight() + 4;
						vn.me.core.BaseCanvas.Graphics.drawImage(image, Width - image.getWidth() >> 1, (Height - num2 >> 1) + num, 0);
						// Count is formatted afresh on each paint, so decrements made by
						// RemoveByKey show without updating countText.
						Assets.op.Draw(vn.me.core.BaseCanvas.Graphics, new java.lang.StringBuilder().append(Count).toString(), Width >> 1, Height - Assets.op.GetHeight() >> 1, 17);
						break;
					}
				}
			}
		}

		[IKVM.Attributes.HideFromJava]
		static ItemEntry()
		{
			BoardCell.ResetStatics();
		}
	}
}
