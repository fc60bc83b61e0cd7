/*
 * Holds one entry of a four-slot layout, either an icon or a text label tied to a MenuCommand,
 * with its draw position and travel extent. ApplyOffsets positions a set of four entries from one
 * of two static tables and resets them to state 1.
 */
using game.platform;
using vn.me.Ui;

namespace App.Game.Sprites
{
	public sealed class MovingSprite : java.lang.Object
	{
		/// <summary>
		/// Each row gives startX, startY, extentX and extentY for one slot; the rows are read
		/// through sbyte casts, so stored values above 127 become negative.
		/// </summary>
		private static byte[][] narrowOffsets;

		private static byte[][] wideOffsets;

		internal IImage image;

		public MenuCommand view;

		internal int drawX;

		internal int drawY;

		private int startX;

		private int startY;

		internal int extentX;

		internal int extentY;

		internal string label;

		internal byte kind;

		public byte state;

		public bool isSelected;

		public bool isActive;

		public static void ClassInit()
		{
		}

		static MovingSprite()
		{
			narrowOffsets = new byte[][] { new byte[] { 0, 251, 0, 236 }, new byte[] { 5, 0, 25, 0 }, new byte[] { 0, 5, 0, 20 }, new byte[] { 251, 0, 231, 0 } };
			wideOffsets = new byte[][] { new byte[] { 0, 241, 0, 221 }, new byte[] { 15, 0, 45, 0 }, new byte[] { 0, 15, 0, 35 }, new byte[] { 241, 0, 211, 0 } };
		}

		public MovingSprite() : base()
		{
			isSelected = false;
			isActive = true;
		}

		/// <summary>
		/// kind 1 marks a label entry and kind 0 an icon entry.
		/// </summary>
		public void SetLabel(MenuCommand command)
		{
			kind = 1;
			isActive = true;
			view = command;
			label = command.Label;
		}

		public void SetIcon(IImage icon, MenuCommand command)
		{
			kind = 0;
			isActive = true;
			image = icon;
			view = command;
		}

		/// <summary>
		/// Layout 0 uses the wide table and layout 2 the narrow one; any other layout keeps the
		/// current starts and extents. Every layout resets the draw positions to the starts. The
		/// array needs four non-null entries.
		/// </summary>
		public static void ApplyOffsets(MovingSprite[] sprites, int layout)
		{
			if (layout == 0)
			{
				for (int index = 0; index < 4; index++)
				{
					sprites[index].startX = (sbyte)wideOffsets[index][0];
					sprites[index].startY = (sbyte)wideOffsets[index][1];
					sprites[index].extentX = (sbyte)wideOffsets[index][2];
					sprites[index].extentY = (sbyte)wideOffsets[index][3];
				}
			}
			else
			{
				if (layout == 2)
				{
					for (int index = 0; index < 4; index++)
					{
						sprites[index].startX = (sbyte)narrowOffsets[index][0];
						sprites[index].startY = (sbyte)narrowOffsets[index][1];
						sprites[index].extentX = (sbyte)narrowOffsets[index][2];
						sprites[index].extentY = (sbyte)narrowOffsets[index][3];
					}
				}
			}
			for (int index = 0; index < 4; index++)
			{
				sprites[index].drawX = sprites[index].startX;
				sprites[index].drawY = sprites[index].startY;
				sprites[index].state = 1;
			}
		}
	}
}
