/*
 * Plain record of a title, text and count, plus two private integers set once at construction.
 */
namespace App.Game.Views;

public sealed class LabelEntry : object
{
	public string Title;

	public string Text;

	public int Count;

	private int first;

	private int second;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public LabelEntry(string title, string text, int count, int first, int second)
	{
		Title = title;
		Text = text;
		Count = count;
		this.first = first;
		this.second = second;
	}
}
