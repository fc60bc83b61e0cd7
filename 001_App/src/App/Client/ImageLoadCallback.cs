/*
 * Models list entries that show a page image, two sets of derived bytes and price text, plus two
 * small helpers: a fixed-point easing counter and a 4x4 grid tiler. When a PageThumbnail is built,
 * PageType picks the image source. Types 0 and 1 load from Assets.a and type 2 from Assets.b. Any
 * other type with a non-empty Note registers an ImageLoadCallback with the server connection, and
 * that callback later decodes the matching byte payload into the thumbnail's Image.
 * BuildStatusText fills the text that GetTitle prefers over Info. ShapeMatcher reads MonsterRoster
 * on each call and caches its result, so an unchanged grid skips the rescan.
 */
using System;

namespace App.Client
{
	[global::IKVM.Attributes.SourceFile(null)]
	internal sealed class ImageLoadCallback : global::java.lang.Object, global::vn.me.Callbacks.IDataCallback
	{
		/// <summary>
		/// Key the callback was registered under; payloads whose first element differs are ignored.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Synthetic)]
		private string imageKey;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Synthetic)]
		private global::App.Client.PageThumbnail owner;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal ImageLoadCallback(global::App.Client.PageThumbnail owner, string imageKey)
		{
			this.owner = owner;
			this.imageKey = imageKey;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Receive(object f)
		{
			object[] array = (object[])f;
			// The payload must be an object array, and only a two-element array whose first
			// element equals imageKey is used. Its second element is decoded as image bytes over
			// their full length. A different key or length leaves Image unchanged.
			if (array.Length == 2 && global::java.lang.String.instancehelper_equals((string)array[0], this.imageKey))
			{
				byte[] data = (byte[])array[1];
				this.owner.Image = game.platform.DriverManager.imageFactory.createImage(data, 0, data.Length);
			}
		}
	}

	[global::IKVM.Attributes.SourceFile(null)]
	[global::IKVM.Attributes.Implements(new string[]
	{
		"vn.me.c.c.b"
	})]
	public sealed class PageThumbnail : global::App.Game.Views.ImagePanel, global::vn.me.Callbacks.IListItem
	{
		public byte PageType;

		public int Index;

		public byte Quality;

		public int Scale;

		// Set only through SetLeftPage, which also refreshes the three Left bytes.
		private int leftPage;

		// Writing this directly does not update the Right bytes; SetRightPage does.
		public int rightPage;

		public byte LeftBottom;

		public byte LeftTop;

		public byte LeftMiddle;

		public byte RightTop;

		public byte RightMiddle;

		public byte RightBottom;

		// Stays null until BuildStatusText sets it, and GetTitle falls back to Info while it is
		// null.
		private string statusText;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PageThumbnail(byte b)
		{
			int num = (int)b;
			PageThumbnail thumbnail = this;
			this.PageType = 0;
			this.Scale = 1;
			this.Name = "";
			this.PageType = (byte)num;
			switch (this.PageType)
			{
				case 0:
				case 1:
					if (this.ImageId != 0)
					{
						game.platform.IImage image = global::App.Dispatch.Assets.a(thumbnail.ImageId);
						game.platform.IImage image2 = image;

						// An image no wider than Assets.os is discarded, so Image ends up null; a
						// width equal to os is rejected and only a strictly wider one is kept.
						if (image != null && image2.getWidth() <= global::App.Dispatch.Assets.os)
						{
							image2 = null;
						}

						thumbnail.Image = image2;
					}

					// leftPage and rightPage are still zero here, so both byte sets are filled
					// from ToTimeBytes(0).
					this.SetLeftPage(this.leftPage);
					this.SetRightPage(this.rightPage);
					return;
				case 2:
					if (thumbnail.ImageId != 0)
					{
						game.platform.IImage image3 = global::App.Dispatch.Assets.b(thumbnail.ImageId);
						game.platform.IImage image2 = image3;

						if (image3 != null && image2.getWidth() <= global::App.Dispatch.Assets.os)
						{
							image2 = null;
						}

						thumbnail.Image = image2;
						return;
					}
					break;
				default:
					{
						string m = thumbnail.Note;
						PageThumbnail owner = thumbnail;

						// A null or empty Note requests nothing. Otherwise the connection is
						// opened before the handler is registered, and the thumbnail is handed to
						// the callback so the later payload can set its Image.
						if (m != null && global::java.lang.String.instancehelper_length(m) != 0)
						{
							global::Net.Connection.ConnectionManager.Connect();
							global::Net.Connection.ServerConnection.GetInstance().RegisterHandler(m, new global::App.Client.ImageLoadCallback(owner, m));
							return;
						}

						break;
					}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetLeftPage(int i)
		{
			// Elements 0, 1 and 3 go to top, middle and bottom, and element 2 is not read, so the
			// array needs at least four elements; SetRightPage uses the same mapping.
			this.leftPage = i;
			byte[] array = global::App.Dispatch.Util.ToTimeBytes(this.leftPage);
			this.LeftTop = array[0];
			this.LeftMiddle = array[1];
			this.LeftBottom = array[3];
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetRightPage(int i)
		{
			this.rightPage = i;
			byte[] array = global::App.Dispatch.Util.ToTimeBytes(this.rightPage);
			this.RightTop = array[0];
			this.RightMiddle = array[1];
			this.RightBottom = array[3];
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void BuildStatusText()
		{
			if (this.Price > 0)
			{
				this.statusText = new global::java.lang.StringBuilder().append(global::App.Game.Farm.Messages.GameMessageHub.GetText(0)).append(": ").append(global::App.Dispatch.Util.FormatGrouped((long)this.Price)).append(" ").append(global::App.Game.Farm.Messages.GameMessageHub.GetText(84)).toString();
			}

			// When a price is present, p is appended in parentheses, e.g. Price 1500 and p 20 give
			// text 0, grouped 1500, text 84, then (grouped 20, text 251). Otherwise p forms the
			// whole text. With both at zero or below, statusText keeps its earlier value.
			if (this.p > 0)
			{
				if (this.Price > 0)
				{
					this.statusText = new global::java.lang.StringBuilder().append(this.statusText).append(" (").append(global::App.Dispatch.Util.FormatGrouped((long)this.p)).append(" ").append(global::App.Game.Farm.Messages.GameMessageHub.GetText(251)).append(")").toString();
					return;
				}

				this.statusText = new global::java.lang.StringBuilder().append(global::App.Game.Farm.Messages.GameMessageHub.GetText(0)).append(": ").append(global::App.Dispatch.Util.FormatGrouped((long)this.p)).append(" ").append(global::App.Game.Farm.Messages.GameMessageHub.GetText(251)).toString();
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public game.platform.IImage GetImage()
		{
			// This reloads from Assets on each call with no width check. Unknown types return
			// whatever Image holds, including one set by ImageLoadCallback.
			if (this.ImageId == 0)
			{
				switch (this.PageType)
				{
					case 0:
						return global::App.Dispatch.Assets.Images.ou;
					case 1:
						return global::App.Dispatch.Assets.Images.ov;
					case 2:
						return global::App.Dispatch.Assets.Images.ow;
					default:
						return this.Image;
				}
			}
			else
			{
				switch (this.PageType)
				{
					case 0:
					case 1:
						return global::App.Dispatch.Assets.a(this.ImageId);
					case 2:
						return global::App.Dispatch.Assets.b(this.ImageId);
					default:
						return this.Image;
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public game.platform.IImage GetThumbnail()
		{
			// The overlay is returned only when an ImageId is set and Level exceeds the current
			// player's Index.
			if (this.ImageId > 0 && this.Level > global::App.Dialogs.GameState.CurrentPlayer.Index)
			{
				return global::App.Dispatch.Assets.Images.pb;
			}

			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetSubtitle()
		{
			// A negative LoadMode selects a per-type text, or empty for other types; otherwise
			// Name is shown.
			if (this.LoadMode < 0)
			{
				switch (this.PageType)
				{
					case 0:
						return global::App.Game.Farm.Messages.GameMessageHub.GetText(126);
					case 1:
						return global::App.Game.Farm.Messages.GameMessageHub.GetText(127);
					case 2:
						return global::App.Game.Farm.Messages.GameMessageHub.GetText(128);
					default:
						return "";
				}
			}
			else
			{
				return this.Name;
			}
		}

		public string GetTitle()
		{
			if (this.statusText != null)
			{
				return this.statusText;
			}

			return this.Info;
		}

		public string GetDescription()
		{
			return null;
		}

		public string GetTooltip()
		{
			return null;
		}
	}

	[global::IKVM.Attributes.SourceFile(null)]
	public sealed class ChunkHeader : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ChunkHeader(int index, long offset, int size)
		{
			this.Size = -1;
			this.Index = index;
			this.Offset = offset;
			this.Size = size;
		}

		public int Index;

		public long Offset;

		public int Size;
	}

	[global::IKVM.Attributes.SourceFile(null)]
	public sealed class ShiftCounter : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ShiftCounter()
		{
		}

		/// <summary>
		/// Each call moves Position a quarter of the remaining gap toward Target, keeping the
		/// fraction in sixteenths in remainder. Example: Position 0, Target 10 gives step 40,
		/// remainder 40, Position 2, remainder 8; the next call gives step 32, remainder 40,
		/// Position 4, remainder 8. The arithmetic shift rounds down, so downward moves work too
		/// and remainder stays within 0 to 15.
		/// </summary>
		public void Advance()
		{
			if (this.Position != this.Target)
			{
				this.step = this.Target - this.Position << 2;
				this.remainder += this.step;
				this.Position += this.remainder >> 4;
				this.remainder &= 15;
			}
		}

		public int Target;

		public int Position;

		private int remainder;

		private int step;
	}

	[global::IKVM.Attributes.SourceFile(null)]
	public sealed class ShapeMatcher : global::java.lang.Object
	{
		/// <summary>
		/// 0 is empty, 1 is a matching entry not covered by a shape, and 2 to 10 are cells of a
		/// placed shape tile.
		/// </summary>
		public static int[][] ActiveGrid;

		/// <summary>
		/// Raw 0/1 grid from the last scan that ran the tiler; cachedGrid holds that scan's tiled
		/// result.
		/// </summary>
		private static int[][] previousGrid;

		private static int[][] cachedGrid;

		/// <summary>
		/// Height and width of each of the nine shapes, largest first.
		/// </summary>
		private static int[][] shapeSizes;

		private static int[][][] shapeTiles;

		/// <summary>
		/// The body is empty, but calling it makes the static constructor run first if it has not,
		/// which builds the grids.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void EnsureInitialized()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void ComputeCells()
		{
			int row;
			int col;

			// Indexes map row-major onto the grid, so index 5 goes to row 1, column 1; a Count
			// above 16 would push row past 3.
			for (int index = 0; index < global::App.Client.MonsterRoster.GetInstance().Count; index++)
			{
				row = index >> 2;
				col = index % 4;
				ShapeMatcher.ActiveGrid[row][col] = 0;

				if (global::App.Client.MonsterRoster.GetInstance().SeenFlags[index])
				{
					global::App.Client.CharacterData data;

					// A cell becomes 1 only for a seen entry whose timer is not done and whose
					// Kind is 56 or 57.
					if (!global::App.Client.FarmScreen.IsTimerDone(data = global::App.Client.MonsterRoster.GetInstance().GetItem(index)) && (data.Kind == 56 || data.Kind == 57))
					{
						ShapeMatcher.ActiveGrid[row][col] = 1;
					}
				}
			}

			// The break exits only the inner loop; the outer loop goes on, which leaves the result
			// unchanged.
			bool unchanged = true;

			for (row = 0; row < 4; row++)
			{
				for (col = 0; col < 4; col++)
				{
					if (ShapeMatcher.ActiveGrid[row][col] != ShapeMatcher.previousGrid[row][col])
					{
						unchanged = false;
						break;
					}
				}
			}

			// When the raw grid matches the last one, the cached tiling is restored instead of
			// being recomputed.
			if (unchanged)
			{
				for (row = 0; row < 4; row++)
				{
					global::System.Array.Copy(ShapeMatcher.cachedGrid[row], 0, ShapeMatcher.ActiveGrid[row], 0, 4);
				}

				return;
			}

			for (row = 0; row < 4; row++)
			{
				global::System.Array.Copy(ShapeMatcher.ActiveGrid[row], 0, ShapeMatcher.previousGrid[row], 0, 4);
			}

			for (int shape = 0; shape < 9; shape++)
			{
				int height = ShapeMatcher.shapeSizes[shape][0];
				int width = ShapeMatcher.shapeSizes[shape][1];

				for (int top = 0; top < 5 - height; top++)
				{
					for (int left = 0; left < 5 - width; left++)
					{
						bool fits = true;

						for (int y = top; y < top + height && fits; y++)
						{
							for (int x = left; x < left + width; x++)
							{
								// Only cells still equal to 1 qualify. Placed tiles hold 2 to 10,
								// so placements never overlap and smaller shapes only claim cells
								// that larger ones left. Example: all 16 cells at 1 give one 4x4
								// tile at 0,0, and no other shape matches.
								if (ShapeMatcher.ActiveGrid[y][x] == 0 || ShapeMatcher.ActiveGrid[y][x] != 1)
								{
									fits = false;
									break;
								}
							}
						}

						if (fits)
						{
							for (int line = 0; line < height; line++)
							{
								global::System.Array.Copy(ShapeMatcher.shapeTiles[shape][line], 0, ShapeMatcher.ActiveGrid[line + top], left, width);
							}
						}
					}
				}
			}

			for (row = 0; row < 4; row++)
			{
				global::System.Array.Copy(ShapeMatcher.ActiveGrid[row], 0, ShapeMatcher.cachedGrid[row], 0, 4);
			}
		}

		static ShapeMatcher()
		{
			ShapeMatcher.ActiveGrid = new int[][] { new int[4], new int[4], new int[4], new int[4] };
			ShapeMatcher.previousGrid = new int[][] { new int[4], new int[4], new int[4], new int[4] };
			ShapeMatcher.cachedGrid = new int[][] { new int[4], new int[4], new int[4], new int[4] };
			ShapeMatcher.shapeSizes = new int[][]
			{
				new int[]{4, 4},
				new int[]{3, 4},
				new int[]{4, 3},
				new int[]{3, 3},
				new int[]{2, 4},
				new int[]{4, 2},
				new int[]{2, 3},
				new int[]{3, 2},
				new int[]{2, 2}
			};
			ShapeMatcher.shapeTiles = new int[][][]
			{
				new int[][]
				{
					new int[]{2, 3, 3, 4},
					new int[]{5, 6, 6, 7},
					new int[]{5, 6, 6, 7},
					new int[]{8, 9, 9, 10}
				},
				new int[][]
				{
					new int[]{2, 3, 3, 4},
					new int[]{5, 6, 6, 7},
					new int[]{8, 9, 9, 10}
				},
				new int[][]
				{
					new int[]{2, 3, 4},
					new int[]{5, 6, 7},
					new int[]{5, 6, 7},
					new int[]{8, 9, 10}
				},
				new int[][]
				{
					new int[]{2, 3, 4},
					new int[]{5, 6, 7},
					new int[]{8, 9, 10}
				},
				new int[][]
				{
					new int[]{2, 3, 3, 4},
					new int[]{8, 9, 9, 10}
				},
				new int[][]
				{
					new int[]{2, 4},
					new int[]{5, 7},
					new int[]{5, 7},
					new int[]{8, 10}
				},
				new int[][]
				{
					new int[]{2, 3, 4},
					new int[]{8, 9, 10}
				},
				new int[][]
				{
					new int[]{2, 4},
					new int[]{5, 7},
					new int[]{8, 10}
				},
				new int[][]
				{
					new int[]{2, 4},
					new int[]{8, 10}
				}
			};
		}
	}
}
