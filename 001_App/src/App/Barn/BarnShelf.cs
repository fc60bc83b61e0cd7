/*
 * Holds animals on a barn shelf tile and draws them between a back and a front image. AddItem and
 * RemoveByName change the shared items Vector, then call ArrangeItems, which gives each animal a
 * fixed offset from the shelf origin based on how many animals there are. DrawImage translates the
 * graphics to the tile position, so those offsets are relative to the tile, and OnTap forwards
 * taps to every animal.
 */
using App.Game.Sprites;
using App.Widgets.Animation;
using vn.me.core;

namespace App.Barn
{
	public sealed class BarnShelf : IsoTile
	{
		private int backX;

		private int frontX;

		private int backY;

		private int frontY;

		/// <summary>
		/// Created by the first AddItem and null until then, so every reader checks for null first.
		/// </summary>
		public java.util.Vector items;

		private game.platform.IImage[] images;

		public void RemoveByName(string name)
		{
			if (items != null)
			{
				// Scans from the end and removes only the last animal whose record text equals
				// name. It passes that animal's kind, status and record kind to Animal.ApplyCare.
				// The layout is redone even when nothing matched.
				for (int index = items.size() - 1; index >= 0; index--)
				{
					Animal animal = (Animal)items.elementAt(index);
					if (java.lang.String.instancehelper_equals(animal.Record.Text, name))
					{
						items.removeElementAt(index);
						Animal.ApplyCare(animal.GetKind(), (byte)animal.Record.Status, (byte)animal.Record.Kind);
						break;
					}
				}
				ArrangeItems();
			}
		}

		/// <summary>
		/// Picks one of four slot tables for 1, 2, 3 or 4+ animals. Animals beyond the fourth all
		/// share the last slot; with six animals, items 4 and 5 both go to (-4, -29).
		/// </summary>
		private void ArrangeItems()
		{
			int count = items.size();
			int[][] slots;
			switch (count)
			{
				case 0: return;
				case 1:
				{
					slots = new int[][]
					{
						new int[]
						{
							-7, -25
						}
					};
					break;
				}
				case 2:
				{
					slots = new int[][]
					{
						new int[]
						{
							-3, -25
						},
						new int[]
						{
							-13, -25
						}
					};
					break;
				}
				case 3:
				{
					slots = new int[][]
					{
						new int[]
						{
							-3, -25
						},
						new int[]
						{
							-13, -24
						},
						new int[]
						{
							-10, -30
						}
					};
					break;
				}
				default:
				{
					slots = new int[][]
					{
						new int[]
						{
							-3, -25
						},
						new int[]
						{
							-13, -24
						},
						new int[]
						{
							-13, -29
						},
						new int[]
						{
							-4, -29
						}
					};
					break;
				}
			}
			Animal animal;
			for (int index = 0; index < slots.Length; index++)
			{
				animal = (Animal)items.elementAt(index);
				animal.X = slots[index][0];
				animal.Y = slots[index][1];
			}
			for (int index = items.size() - 1; index >= slots.Length; index--)
			{
				animal = (Animal)items.elementAt(index);
				animal.X = slots[slots.Length - 1][0];
				animal.Y = slots[slots.Length - 1][1];
			}
		}

		public BarnShelf() : base((byte)5, 111, 283, -38, -30, 77, 38, (game.platform.IImage)null)
		{
			backX = -15;
			frontX = -20;
			backY = -20;
			frontY = -17;
			ImageLoader.a("/barn.dat");
			images = new game.platform.IImage[2];
			images[0] = ImageLoader.a(73);
			images[1] = ImageLoader.a(74);
		}

		public void AddItem(Animal animal)
		{
			if (items == null)
			{
				items = new java.util.Vector();
			}
			animal.Facing = 1;
			items.addElement(animal);
			ArrangeItems();
		}

		public sealed override void OnTap()
		{
			if (items != null)
			{
				for (int index = items.size() - 1; index >= 0; index--)
				{
					((Animal)items.elementAt(index)).OnTap();
				}
			}
		}

		/// <summary>
		/// Draws the back image, then the animals from last to first, then the front image, so the
		/// front image covers the animals. The translate is undone so later tiles draw at their own
		/// positions.
		/// </summary>
		public sealed override void DrawImage()
		{
			BaseCanvas.Graphics.translate(X, Y);
			BaseCanvas.Graphics.drawImage(images[0], backX, backY, 0);
			if (items != null)
			{
				for (int index = items.size() - 1; index >= 0; index--)
				{
					((Animal)items.elementAt(index)).DrawImage();
				}
			}
			BaseCanvas.Graphics.drawImage(images[1], frontX, frontY, 0);
			BaseCanvas.Graphics.translate(-X, -Y);
		}
	}
}
