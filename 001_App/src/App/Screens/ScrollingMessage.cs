/*
 * Shows a short message box that slides up from the footer at the right edge, stays for three
 * seconds and slides back down. ShowMessage builds it, resets its position through Stop and queues
 * it in GameScreen.Animations. After that, Start draws the box and Tick moves it through the
 * numbered steps held in phase.
 */
using App.Dispatch;
using App.Me.Screens;
using App.Widgets.Animation;
using vn.me.core;

namespace App.Screens;

public sealed class ScrollingMessage : AnimationTimer
{
    /// <summary>
    /// Tick state: 0 rising, 1 holding, 2 falling. Case 3 is a faster downward move and case 4 a
    /// 2500 ms hold that ends in phase 5.
    /// </summary>
    private byte phase;

    private int y;

    private int targetY;

    private int x;

    private int width;

    private int height;

    private string[] lines;

    private long phaseStartTime;

    public static void ShowMessage(string text)
    {
        ScrollingMessage message;
        (message = new ScrollingMessage(text)).Stop();
        GameScreen.Animations.addElement(message);
    }

    private ScrollingMessage(string text)
    {
        lines = Fonts.TextRenderer2.WrapText(text, BaseCanvas.ScreenWidth >> 1);
        if (lines.Length > 0)
        {
            width = Fonts.TextRenderer2.MeasureWidth(lines[0]) + 10;
            int n = 1;
            while (n < lines.Length)
            {
                int lineWidth;
                if ((lineWidth = Fonts.TextRenderer2.MeasureWidth(lines[n]) + 4) > width)
                {
                    width = lineWidth;
                }
                n++;
            }
            x = BaseCanvas.ScreenWidth - width - 1;
            height = Fonts.TextRenderer2.GetHeight() * lines.Length + 7;
        }
    }

    /// <summary>
    /// Resets to phase 0 with the box's top at the footer line and targetY one box height above it.
    /// </summary>
    public override sealed void Stop()
    {
        Stopped = true;
        phase = 0;
        y = BaseCanvas.ScreenHeight - Theme.FooterHeight;
        targetY = BaseCanvas.ScreenHeight - Theme.FooterHeight - height;
        _ = (GameScreen)BaseCanvas.GetScreen();
    }

    public override sealed void Start()
    {
        BaseCanvas.Graphics.setColor(14473688);
        BorderPainter.DrawInsetBox(x, y, width, height, BaseCanvas.Graphics);
        BaseCanvas.Graphics.setColor(0);
        BorderPainter.DrawFrameBorder(x, y, width, height, BaseCanvas.Graphics);
        int line = 0;
        while (line < lines.Length)
        {
            Fonts.TextRenderer2.Draw(BaseCanvas.Graphics, lines[line], x + 3, y + 2 + line * Fonts.TextRenderer2.GetHeight(), 0);
            line++;
        }
    }

    public override sealed void Tick(long now)
    {
        switch (phase)
        {
            case 0:
                // Rises 3 pixels per tick and snaps to the target once within 3 pixels. A box 40
                // pixels high takes 13 steps to come within 1 pixel, then snaps on the next tick.
                if (Util.Abs(y - targetY) >= 3)
                {
                    y -= 3;
                    return;
                }
                y = targetY;
                phase = 1;
                phaseStartTime = now;
                return;
            case 1:
                if (now - phaseStartTime >= 3000)
                {
                    phase = 2;
                    return;
                }
                break;
            case 2:
                // Falls back to the footer line in the same way, then sets Stopped to false.
                if (Util.Abs(BaseCanvas.ScreenHeight - Theme.FooterHeight - y) >= 3)
                {
                    y += 3;
                    return;
                }
                Stopped = false;
                return;
            case 3:
                // Moves down 6 pixels per tick until within 6 pixels of targetY, then snaps and
                // starts a 2500 ms hold.
                if (Util.Abs(y - targetY) >= 6)
                {
                    y += 6;
                    return;
                }
                y = targetY;
                phase = 4;
                phaseStartTime = now;
                return;
            case 4:
                if (now - phaseStartTime >= 2500)
                {
                    phase = 5;
                }
                break;
        }
    }
}
