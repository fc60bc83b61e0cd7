/*
 * Holds small client helpers around a timed-event list. EventEntry keeps a static table of entries
 * keyed by id, stores it as the "event_list" record through SaveEntries and LoadEntries, and
 * ShowRandomPending picks one due entry at random and shows its title as an alert. Start sets
 * IsRunning and launches a CleanupWorker thread that calls ShowRandomPending every 30 seconds
 * until IsRunning is cleared. Util.NextIndex supplies the random picks for both ShowRandomPending
 * and SlotAllocator, whose Allocate hands out slot indexes in shuffled rounds. Util also carries
 * number formatting, time packing, clamping and image mirroring helpers.
 */
using System;
using System.Runtime.InteropServices;
using global::System.Runtime.CompilerServices;
using global::IKVM.Attributes;

namespace App.Dispatch
{
    [global::IKVM.Attributes.SourceFile(null)]
    public sealed class SlotAllocator : global::java.lang.Object
    {
        /// <summary>
        /// One byte per slot: 0 means free in the current round, 1 means already handed out this
        /// round.
        /// </summary>
        private byte[] slots;

        private int capacity;  // Number of slots

        private int remaining;  // Slots still free

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SlotAllocator()
        {
            capacity = 3;
            slots = new byte[3];
            remaining = 3;
        }

        /// <summary>
        /// Returns each index from 0 to capacity-1 once per round, in random order. While more than
        /// one slot is free, it draws a target from 0 to remaining-1 and walks the slots counting
        /// free ones, taking the target-th free slot. When only one is left it returns that one and
        /// resets every slot to free. Example with capacity 3: targets 1 and then 1 give indexes 1
        /// and then 2, and the third call returns the remaining 0 and starts a new round.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Allocate()
        {
            if (remaining > 1)
            {
                int target = Util.NextIndex(remaining);
                int freeCount = 0;
                for (int k = 0; k < capacity; k++)
                {
                    if ((sbyte)slots[k] == 0)
                    {
                        int current = freeCount;
                        freeCount++;
                        if (current == target)
                        {
                            slots[k] = 1;
                            remaining--;
                            return k;
                        }
                    }
                }
                return 0;
            }
            // Only one slot is free here; its index is found before the reset below wipes the
            // marks.
            int result = 0;
            for (int j = 0; j < capacity; j++)
            {
                if ((sbyte)slots[j] == 0)
                {
                    result = j;
                    break;
                }
            }
            for (int k = 0; k < capacity; k++)
            {
                slots[k] = 0;
            }
            // Restoring the count makes the next call start a fresh round with all slots eligible.
            remaining = capacity;
            return result;
        }
    }

    [global::IKVM.Attributes.SourceFile(null)]
    public sealed class EventEntry : global::java.lang.Object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClearState()
        {
        }

        /// <summary>
        /// Each entry falls into one of three windows, measured in milliseconds against the current
        /// time. Up to 10 minutes before startTime, it is eligible if it was not shown in the last
        /// 2 minutes. From startTime until startTime plus duration, it is eligible if it was not
        /// shown in the last 5 minutes. After that, it is removed from the table. One eligible
        /// entry, chosen by NextIndex, is alerted and stamped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowRandomPending()
        {
            var num = 0;
            var num2 = global::java.lang.System.currentTimeMillis();
            // pending is a shared static scratch list, cleared on every pass so the draw only sees
            // this pass's candidates.
            pending.removeAllElements();
            var enumeration = entries.elements();
            while (enumeration.hasMoreElements())
            {
                var bottleFindingTime = (EventEntry)enumeration.nextElement();
                if (num2 < bottleFindingTime.startTime)
                {
                    if (num2 > bottleFindingTime.startTime - 600000L)
                    {
                        if (num2 - bottleFindingTime.lastShown > 120000L)
                        {
                            pending.addElement(bottleFindingTime);
                        }
                    }
                }
                else if (num2 < bottleFindingTime.startTime + bottleFindingTime.duration)
                {
                    if (num2 - bottleFindingTime.lastShown > 300000L)
                    {
                        pending.addElement(bottleFindingTime);
                    }
                }
                else
                {
                    // Removal takes the same lock as Register and LoadEntries, and num records
                    // that the stored list must be rewritten.
                    lock (syncLock)
                    {
                        entries.remove(global::java.lang.Integer.valueOf(bottleFindingTime.id));
                        num = 1;
                    }
                }
            }
            if (!pending.isEmpty())
            {
                var vector = pending;
                var bottleFindingTime = (EventEntry)vector.elementAt(Util.NextIndex(vector.size()));
                _ = (global::App.Me.Screens.GameScreen)global::vn.me.core.BaseCanvas.CurrentScreen;
                global::App.Me.Screens.GameScreen.ShowAlert(bottleFindingTime.title);
                // Stamping lastShown spaces out repeat alerts for this entry by the 2- and
                // 5-minute gaps above. lastShown lives only in memory because SaveEntries does not
                // write it, so reloaded entries start at 0 and are eligible at once.
                bottleFindingTime.lastShown = num2;
            }
            // The record is rewritten only when something expired, not on every 30-second tick.
            if (num != 0)
            {
                SaveEntries();
            }
        }

        /// <summary>
        /// Parameter names differ from the fields they fill: triggerTime becomes id, and
        /// bufferLength becomes duration, which ShowRandomPending adds to startTime as
        /// milliseconds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventEntry(int triggerTime, long startTime, int bufferLength, string title)
        {
            this.title = title;
            id = triggerTime;
            this.startTime = startTime;
            this.duration = bufferLength;
        }

        /// <summary>
        /// Writes the whole table as a count followed by, for each entry, id as int, startTime as
        /// long, duration as int and title as modified UTF-8. This is the exact order LoadEntries
        /// reads back. The old record is deleted before the new bytes are saved. Exceptions that
        /// map to java.lang.Exception are swallowed, and any other exception is rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveEntries()
        {
            try
            {
                var byteArrayOutputStream = new global::java.io.ByteArrayOutputStream();
                var dataOutputStream = new global::java.io.DataOutputStream(byteArrayOutputStream);
                var array = entries.size();
                dataOutputStream.writeInt(array);
                var enumeration = entries.elements();
                while (enumeration.hasMoreElements())
                {
                    var bottleFindingTime = (EventEntry)enumeration.nextElement();
                    dataOutputStream.writeInt(bottleFindingTime.id);
                    dataOutputStream.writeLong(bottleFindingTime.startTime);
                    dataOutputStream.writeInt(bottleFindingTime.duration);
                    dataOutputStream.writeUTF(bottleFindingTime.title);
                }
                ((global::java.io.FilterOutputStream)dataOutputStream).close();
                global::App.Client.GameClient.DeleteRecord("event_list");
                global::App.Client.GameClient.SaveRecord("event_list", byteArrayOutputStream.toByteArray());
                return;
            }
            catch (global::System.Exception exception)
            {
                if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(exception, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
                {
                    throw;
                }
                return;
            }
        }

        /// <summary>
        /// The id is the hash, so it matches the Integer key under which the entry is stored.
        /// </summary>
        public sealed override int hashCode()
        {
            return id;
        }

        /// <summary>
        /// Each call starts another worker. Clearing IsRunning stops a worker at its next loop
        /// check, after its current sleep.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Start()
        {
            IsRunning = true;
            new global::java.lang.Thread(new CleanupWorker()).start();
        }

        /// <summary>
        /// Keyed by id, so registering an entry whose id is already present replaces the earlier
        /// one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Register(EventEntry timeBottle)
        {
            lock (syncLock)
            {
                entries.put(global::java.lang.Integer.valueOf(timeBottle.id), timeBottle);
            }
        }

        /// <summary>
        /// Clears the table first, then rebuilds it from the "event_list" record in SaveEntries'
        /// layout. A missing record leaves the table empty. A read failure mapped to
        /// java.lang.Exception is swallowed and keeps whatever entries were read before it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadEntries()
        {
            lock (syncLock)
            {
                entries.clear();
                var array = global::App.Client.GameClient.ReadRecord("event_list");
                if (array != null)
                {
                    try
                    {
                        var dataInputStream = new global::java.io.DataInputStream(new global::java.io.ByteArrayInputStream(array));
                        var num = dataInputStream.readInt();
                        for (var i = 0; i < num; i++)
                        {
                            var timeBottle = new EventEntry(dataInputStream.readInt(), dataInputStream.readLong(), dataInputStream.readInt(), dataInputStream.readUTF());
                            entries.put(global::java.lang.Integer.valueOf(timeBottle.id), timeBottle);
                        }
                        ((global::java.io.FilterInputStream)dataInputStream).close();
                        return;
                    }
                    catch (global::System.Exception exception)
                    {
                        if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(exception, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
                        {
                            throw;
                        }
                    }
                }
                return;
            }
        }

        /// <summary>
        /// Compares only hash codes, so two entries with the same id count as equal. Any object
        /// whose hash equals this id also matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override bool equals(object obj)
        {
            if (hashCode() == global::java.lang.Object.instancehelper_hashCode(obj))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// IsRunning starts false, so no worker runs until Start is called.
        /// </summary>
        static EventEntry()
        {
            entries = new global::java.util.Hashtable();
            syncLock = new global::java.lang.Object();
            IsRunning = false;
            pending = new global::java.util.Vector();
        }
        private static global::java.util.Hashtable entries;
        private int id;
        private long startTime;
        private int duration;
        private long lastShown;
        private string title;
        private static object syncLock;
        public static bool IsRunning;
        private static global::java.util.Vector pending;
    }

    [global::IKVM.Attributes.SourceFile(null)]
    internal sealed class CleanupWorker : global::java.lang.Object, global::java.lang.Runnable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CleanupWorker()
        {
        }

        /// <summary>
        /// Ticks immediately on start, then every 30 seconds. An exception mapped to
        /// java.lang.Exception during the sleep is swallowed, and the loop rechecks IsRunning.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void run()
        {
            while (EventEntry.IsRunning)
            {
                EventEntry.ShowRandomPending();
                try
                {
                    global::java.lang.Thread.sleep(30000L);
                }
                catch (global::System.Exception exception)
                {
                    if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(exception, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
                    {
                        throw;
                    }
                }
            }
        }
    }

    [SourceFile(null)]
    public sealed class Util : global::java.lang.Object
    {
        /// <summary>
        /// Counts NextIndex calls and also serves as the seed of each draw.
        /// </summary>
        public static long CallCounter;

        private static global::java.util.Random random;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ResetState()
        {
        }

        /// <summary>
        /// Reseeds the shared Random with the incremented counter before each draw, so the n-th
        /// call in a process always yields the same value. The result is the absolute value of the
        /// draw modulo x, and an x of -1 returns 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int NextIndex(int x)
        {
            CallCounter += 1L;
            random.setSeed(CallCounter);
            int num = global::java.lang.Math.abs(random.nextInt());
            int num2 = x;
            int result;
            if (x == -1)
            {
                result = 0;
            }
            else
            {
                result = num % num2;
            }
            return result;
        }

        /// <summary>
        /// Peels three digits at a time off the right of the decimal text and joins the groups with
        /// dots. Example: 1234567 gives text 567, then 234.567, leaving text2 as 1, so the result
        /// is 1.234.567. A value of three digits or fewer comes back unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatGrouped(long c)
        {
            var text = "";
            string text2;
            for (text2 = global::System.Convert.ToString(c); text2.Length > 3; text2 = text2.Substring(0, text2.Length - 3))
            {
                if (text.Length == 0)
                {
                    text = text2.Substring(text2.Length - 3);
                }
                else
                {
                    text = new global::java.lang.StringBuilder().append(text2.Substring(text2.Length - 3)).append(".").append(text).toString();
                }
            }
            if (text.Length == 0)
            {
                return text2;
            }
            return new global::java.lang.StringBuilder().append(text2).append(".").append(text).toString();
        }

        public static int Abs(int i)
        {
            if (i > 0)
            {
                return i;
            }
            return -i;
        }

        /// <summary>
        /// Rounds seconds up to whole minutes, then packs hour of the day, minutes, minutes again
        /// and whole days into four bytes. Example: 90061 seconds is 1501 minutes with a remainder,
        /// so 1502 minutes and 25 hours. The bytes are 1, 2, 2 and 1.
        /// </summary>
        public static byte[] ToTimeBytes(long timeInSec)
        {
            var num = (int)(timeInSec / 60L);
            if (timeInSec % 60L != 0L)
            {
                num++;
            }
            var num2 = num / 60;
            var b = (sbyte)(num % 60);
            var b2 = (sbyte)(num % 60 % 60);
            var b3 = (sbyte)(num2 / 24);
            return new byte[]
            {
                (byte)(sbyte)(num2 % 24),
                (byte)b,
                (byte)b2,
                (byte)b3
            };
        }

        /// <summary>
        /// Flips the image left to right. Each row swaps pixel j with pixel width-1-j for j below
        /// half the width, so with an odd width the middle column stays in place. The swaps work on
        /// the pixel array read out by getRGB, and a new image is built from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static game.platform.IImage MirrorImage(game.platform.IImage imgIn)
        {
            int width = imgIn.getWidth();
            int height = imgIn.getHeight();
            int num = width >> 1;
            int[] array = new int[width * height];
            imgIn.getRGB(array, 0, width, 0, 0, width, height);
            for (int i = 0; i < height; i++)
            {
                int num2;
                int num3 = (num2 = i * width) + width - 1;
                for (int j = 0; j < num; j++)
                {
                    int num4 = array[num2 + j];
                    array[num2 + j] = array[num3 - j];
                    array[num3 - j] = num4;
                }
            }
            return game.platform.DriverManager.imageFactory.createRGBImage(array, width, height, true);
        }

        /// <summary>
        /// On a tie, the second argument is returned.
        /// </summary>
        public static int Max(int FirstNumber, int SecondNumber)
        {
            if (FirstNumber > SecondNumber)
            {
                return FirstNumber;
            }
            return SecondNumber;
        }

        /// <summary>
        /// Uses the same grouping as FormatGrouped but with commas, so 1234567 becomes 1,234,567.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatWithCommas(long l)
        {
            var text = "";
            string text2;
            for (text2 = global::System.Convert.ToString(l); text2.Length > 3; text2 = text2.Substring(0, text2.Length - 3))
            {
                if (text.Length == 0)
                {
                    text = text2.Substring(text2.Length - 3);
                }
                else
                {
                    text = new global::java.lang.StringBuilder().append(text2.Substring(text2.Length - 3)).append(",").append(text).toString();
                }
            }
            if (text.Length == 0)
            {
                return text2;
            }
            return new global::java.lang.StringBuilder().append(text2).append(",").append(text).toString();
        }

        /// <summary>
        /// The lower bound is checked first, so it wins if min exceeds max and i is below min.
        /// </summary>
        public static int Clamp(int i, int min, int max)
        {
            if (i < min)
            {
                return min;
            }
            if (i > max)
            {
                return max;
            }
            return i;
        }

        static Util()
        {
            random = new global::java.util.Random();
        }
    }

    /// <summary>
    /// Receives values through the data callback and forwards each one unchanged to Assets.a.
    /// </summary>
    [SourceFile(null)]
    internal sealed class ShowHandler : global::java.lang.Object, global::vn.me.Callbacks.IDataCallback
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ShowHandler()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Receive(object value)
        {
            Assets.a(value);
        }
    }
}
