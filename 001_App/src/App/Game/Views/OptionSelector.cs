/*
 * List item holding up to two remote options in slots 0 and 1. At construction it reorders them so
 * that slot 0 carries the selected id, then trims each name to one line.
 */
namespace App.Game.Views;

public sealed class OptionSelector : object, vn.me.Callbacks.IListItem
{
	public int Offset;

	private int selectedId;

	public int Extra;

	public byte State;

	public RemoteImage[] Options;

	private int selection;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public OptionSelector(int offset, RemoteImage[] options)
	{
		State = byte.MaxValue;
		// The C# remainder keeps the sign of offset, so this negates the remainder by 90000: 90005
		// gives -5 and -5 gives 5.
		Offset = -(offset % -90000);
		if (options == null)
		{
			return;
		}
		Options = options;
		// selectedId still has its default 0 here, so these checks look for Id 0. A match in slot
		// 1 is swapped into slot 0, or dropped when slot 0 matches too. Otherwise slot 0, or slot
		// 1 copied up when slot 0 is empty, supplies selectedId, and -1 marks both slots empty.
		// The array needs at least two elements.
		if (Options[1] != null && Options[1].Id == selectedId)
		{
			if (Options[0].Id == selectedId)
			{
				Options[1] = null;
			}
			else
			{
				RemoteImage first = Options[0];
				Options[0] = Options[1];
				Options[1] = first;
			}
		}
		else if (Options[0] != null && Options[0].Id != selectedId)
		{
			selectedId = Options[0].Id;
		}
		else if (Options[0] == null && Options[1] != null)
		{
			Options[0] = Options[1];
			selectedId = Options[0].Id;
		}
		else if (Options[0] != null && Options[1] == null)
		{
			selectedId = Options[0].Id;
		}
		else if (Options[0] == null && Options[1] == null)
		{
			selectedId = -1;
		}
		if (Options[0] != null)
		{
			// Keeps only the first line of the name wrapped to CenterX pixels.
			Options[0].Name = global::App.Dispatch.Assets.MetricsProvider.WrapText(Options[0].Name, vn.me.core.BaseCanvas.CenterX)[0];
		}
		if (Options[1] != null)
		{
			Options[1].Name = global::App.Dispatch.Assets.MetricsProvider.WrapText(Options[1].Name, vn.me.core.BaseCanvas.CenterX)[0];
		}
	}

	public void SetSelection(int value)
	{
		// Negative values clamp to 0.
		if (value < 0)
		{
			selection = 0;
		}
		else
		{
			selection = value;
		}
	}

	public bool IsOptionReady(bool first)
	{
		// Reports false when there are no options or the chosen slot is empty.
		if (Options == null)
		{
			return false;
		}
		if (first)
		{
			if (Options[0] != null)
			{
				return Options[0].IsReady;
			}
		}
		else if (Options[1] != null)
		{
			return Options[1].IsReady;
		}
		return false;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public string GetSelectionText()
	{
		return selection.ToString();
	}

	public game.platform.IImage GetImage()
	{
		return null;
	}

	public game.platform.IImage GetThumbnail()
	{
		return null;
	}

	public string GetSubtitle()
	{
		return "";
	}

	public string GetTitle()
	{
		return "";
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
