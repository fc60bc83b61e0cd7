/*
 * Holds one chat message prepared for ChatScreen: its sender, text wrapped to the panel width,
 * pixel height and list position. ChatScreen draws the sender separately, so the constructor cuts
 * the sender off the first wrapped line, which then begins with ":_".
 */
using App.Widgets.Animation;
using java.lang;
using vn.me.core;

namespace App.Screens;

public sealed class ChatEntry : Object
{
    public string sender;

    public string[] wrappedLines;

    public int height;

    public int index;

    public ChatEntry(int index, string sender, string text)
    {
        this.index = index;
        this.sender = sender;
        if (text != null)
        {
            text = new StringBuilder().append(this.sender).append(":_").append(text).toString();
        }
        else 
        {
            text = new StringBuilder().append(this.sender).append(":_").toString();
        }
        wrappedLines = Fonts.TextRenderer2.WrapText(text, BaseCanvas.ScreenWidth - 40 - Theme.IconPadding);
        if (wrappedLines[0].Length > this.sender.Length)
        {
            wrappedLines[0] = wrappedLines[0].Substring(this.sender.Length);
        }
        // Height counts each wrapped line at font height, minus 1.
        height = wrappedLines.Length * Fonts.TextRenderer2.GetHeight() - 1;
    }
}
