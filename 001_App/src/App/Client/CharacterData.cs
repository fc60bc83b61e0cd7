/*
 * Holds one character slot: its stats, a growth timer and the icon shown for it. Tick turns the
 * time since StartMillis plus ElapsedBase into a Stage from 0 to 5, the seconds left in that stage
 * (stored as three bytes) and a percent Progress. RefreshIcon picks Icon from Kind and Stage, so
 * it should run after Tick to match it. Reset sets Kind to 0, which makes Tick do nothing and
 * RefreshIcon clear the icon.
 */
using System;
using IKVM.Attributes;
using App.Dispatch;

namespace App.Client
{
    [SourceFile(null)]
    public sealed class CharacterData : java.lang.Object
    {
        public int FrameLimit = 60;

        public long CreatedAt;

        public string DisplayName = "";

        public int Kind = 0;

        public game.platform.IImage Icon;

        public byte Attack = 0;

        public byte Defense = 0;

        public byte Speed = 0;

        public byte Stamina = 0;

        public byte Luck = 0;

        public int Cost = 0;

        public int Reward = 0;

        public int ElapsedBase = 0;

        public int Duration = 0;

        public byte Mode = 0;

        public byte Variant = 0;

        public byte Stage = 0;

        /// <summary>
        /// Seconds until the current stage ends; zero once the total elapsed time reaches Duration.
        /// </summary>
        private int remainingSeconds;

        public byte PaletteR = 0;

        public byte PaletteG = 0;

        private byte paletteB;

        public byte Progress = 0;

        public int ElapsedSeconds = 0;

        public long StartMillis;

        public long EndMillis;

        public void Tick()
        {
            if (Kind > 0)
            {
                // One stage is a fifth of Duration, truncated; Duration 100 gives 20-second
                // stages.
                int num5 = Duration / 5;
                ElapsedSeconds = (int)((java.lang.System.currentTimeMillis() - StartMillis) / 1000L);
                int num7 = ElapsedBase + ElapsedSeconds;
                if (Duration > 0)
                {
                    CharacterData dBase = this;
                    // Stage is elapsed time times 5 over Duration: with Duration 100 and 45
                    // seconds elapsed, 225 / 100 gives stage 2.
                    int num11 = num7 * 5;
                    int num12 = Duration;
                    int num2;
                    if (num12 == -1)
                    {
                        num2 = -num11;
                    }
                    else
                    {
                        num2 = num11 / num12;
                    }
                    dBase.Stage = (byte)(sbyte)num2;
                    // Read as signed so results outside 0 to 5 are clamped.
                    if ((sbyte)Stage < 0)
                    {
                        Stage = 0;
                    }
                    else if ((sbyte)Stage > 5)
                    {
                        Stage = 5;
                    }
                }
                // A finished timer zeroes the countdown bytes and leaves Progress unchanged. With
                // Duration 0 this return is taken for any non-negative elapsed time, so the later
                // division by Duration isn't reached.
                if (num7 >= Duration)
                {
                    remainingSeconds = 0;
                    PaletteR = 0;
                    PaletteG = 0;
                    paletteB = 0;
                    return;
                }
                // With 20-second stages, stage 2 and 45 seconds elapsed, 3 * 20 - 45 leaves 15
                // seconds.
                remainingSeconds = ((sbyte)Stage + 1) * num5 - num7;
                byte[] array = Util.ToTimeBytes(remainingSeconds);
                PaletteR = array[0];
                PaletteG = array[1];
                paletteB = array[2];
                CharacterData d1Base = this;

                // Progress uses ElapsedBase alone, not the live ElapsedSeconds; ElapsedBase 30 of
                // Duration 100 gives 30.
                int num22 = ElapsedBase * 100;
                int b10 = Duration;
                int num23;
                if (b10 == -1)
                {
                    num23 = -num22;
                }
                else
                {
                    num23 = num22 / b10;
                }
                d1Base.Progress = (byte)(sbyte)num23;
            }
        }

        public void RefreshIcon()
        {
            if (Kind == 0)
            {
                Icon = null;
                return;
            }
            if (Kind < 0)
            {
                Icon = FarmScreen.GetInstance().ShopIcon;
                return;
            }
            // Stage 0 shows the sell icon and 1 to 5 a per-kind image; any other value leaves Icon
            // unchanged.
            sbyte b = (sbyte)Stage;
            switch (b)
            {
                case 0:
                    Icon = FarmScreen.GetInstance().SellIcon;
                    return;
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    int m2 = Kind;
                    sbyte nb2 = (sbyte)Stage;
                    int num = nb2;

                    game.platform.IImage image = Assets.a(m2, num);
                    game.platform.IImage image2 = image;
                    // An image no wider than Assets.os is dropped, leaving Icon null.
                    if (image != null && image2.getWidth() <= Assets.os)
                    {
                        image2 = null;
                    }
                    Icon = image2;
                    break;
            }
        }

        public void Reset()
        {
            // CreatedAt, StartMillis, EndMillis, the countdown bytes, Progress and Icon keep their
            // old values.
            Kind = 0;
            DisplayName = "";
            Attack = 0;
            Stamina = 0;
            Luck = 0;
            Cost = 0;
            Stage = 0;
            Reward = 0;
            Defense = 0;
            ElapsedBase = 0;
            Duration = 0;
            Speed = 0;
            Variant = 0;
            Mode = 0;
            FrameLimit = 60;
        }
    }
}
