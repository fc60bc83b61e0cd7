/*
 * Supplies a list row for IListItem. The text getters return stored strings, while the image,
 * thumbnail, description and tooltip getters return null. Subtitle, Id and category are stored but
 * are not read by any getter.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using game.platform;
using vn.me.Callbacks;

namespace App.Battle
{
	[SourceFile(null)]
	public sealed class MenuOption : java.lang.Object, IListItem
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MenuOption(int id, string title, int category, string subtitle, string caption)
		{
			this.category = category;
			this.Id = id;
			this.Title = title;
			this.Subtitle = subtitle;
			this.Caption = caption;
		}

		public IImage GetImage()
		{
			return null;
		}

		public IImage GetThumbnail()
		{
			return null;
		}

		/// <summary>
		/// Title and Caption are crossed over: the subtitle shows Title and the title shows
		/// Caption.
		/// </summary>
		public string GetSubtitle()
		{
			return this.Title;
		}

		public string GetTitle()
		{
			return this.Caption;
		}

		public string GetDescription()
		{
			return null;
		}

		public string GetTooltip()
		{
			return null;
		}

		public int Id;

		private int category;

		public string Title;

		public string Subtitle;

		public string Caption;
	}
}
