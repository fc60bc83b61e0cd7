/*
 * One thread serves everything the MIDlet sees. Window threads post key and pointer events as int
 * arrays, and serial calls as Runnables, into a queue, or they set a repaint flag, all under this
 * object's lock. The loop handles queued items first and paints only when the queue is empty.
 * After a paint it pulses waiters, which is what serviceRepaints waits for on other threads.
 * During playback a timed wait lets recorded keys be queued as their ticks come due.
 */
using System.Collections.Generic;
using System.Threading;
using emulator.graphics2D;
using javax.microedition.lcdui;

namespace emulator
{
	// The MIDlet's one event thread: keys and pointer events from the window, repaints and serial calls,
	// dispatched in order to the current Displayable; a repaint paints it into the screen's back buffer.
	public sealed class EventQueue : java.lang.Object, java.lang.Runnable
	{
		/// <summary>
		/// Only compared for equality with the event type, so a key event of any other type is
		/// recorded but neither pressed nor released.
		/// </summary>
		public const int KEY_PRESSED = 67108864;

		public const int KEY_RELEASED = 134217728;

		private readonly Queue<object> events = new Queue<object>();

		/// <summary>
		/// Keys seen pressed and not yet released; a second press of one of them becomes a key
		/// repeat.
		/// </summary>
		private readonly HashSet<int> keysDown = new HashSet<int>();

		/// <summary>
		/// Pressed keys that handleSoftKey claimed, so their release is also kept from the MIDlet.
		/// </summary>
		private readonly HashSet<int> softKeysDown = new HashSet<int>();

		private bool repaintPending;

		private System.Threading.Thread eventThread;

		private Graphics screenGraphics;

		private IImage screenGraphicsImage;

		private InputRecording recording;

		private long recordStart;

		private long playedTick;

		public EventQueue()
		{
			new java.lang.Thread(this).start();
		}

		public void sendKeyEvent(int type, int keyCode)
		{
			// The layout is {kind, type, a, b}: kind 0 is a key whose code is in a, kind 1 is a
			// pointer at (a, b).
			this.post(new int[] { 0, type, keyCode, 0 });
		}

		public void sendPointerEvent(int type, int x, int y)
		{
			this.post(new int[] { 1, type, x, y });
		}

		public void callSerially(java.lang.Runnable r)
		{
			this.post(r);
		}

		private void post(object e)
		{
			lock (this)
			{
				this.events.Enqueue(e);
				Monitor.PulseAll(this);
			}
		}

		public void queueRepaint()
		{
			lock (this)
			{
				this.repaintPending = true;
				Monitor.PulseAll(this);
			}
		}

		// Paints a pending repaint before returning (at once on the event thread, else waits for the event thread).
		public void serviceRepaints()
		{
			if (System.Threading.Thread.CurrentThread == this.eventThread)
			{
				bool paintNow;
				lock (this)
				{
					paintNow = this.repaintPending;
					this.repaintPending = false;
				}
				if (paintNow)
				{
					this.paint();
				}
				return;
			}
			lock (this)
			{
				// Off the event thread this waits at most 40 times 50 ms, about 2 s, and stops as
				// soon as it finds the flag clear.
				for (int i = 0; i < 40 && this.repaintPending; i++)
				{
					Monitor.Wait(this, 50);
				}
			}
		}

		// Key recording and playback from the MIDlet's start on, in ticks of 10 ms.
		internal void startRecording()
		{
			this.recordStart = java.lang.System.currentTimeMillis();
			this.playedTick = 0L;
			// Playback wins: when both are set, keys are replayed and not recorded again.
			EmulatorState.isRecording = EmulatorState.recordKeys && !EmulatorState.isPlayBack;
			if (EmulatorState.isRecording)
			{
				EmulatorState.startTime = this.recordStart;
			}
			this.recording = (EmulatorState.isRecording || EmulatorState.isPlayBack) ? new InputRecording() : null;
		}

		public void run()
		{
			this.eventThread = System.Threading.Thread.CurrentThread;
			while (true)
			{
				object e = null;
				lock (this)
				{
					while (this.events.Count == 0 && !this.repaintPending && !this.playBack())
					{
						// -1 waits until pulsed; during playback the wait is 10 ms, one tick, so
						// due keys are queued on time.
						Monitor.Wait(this, (this.recording != null && EmulatorState.isPlayBack) ? 10 : -1);
					}
					if (this.events.Count > 0)
					{
						// repaintPending stays set here, so the paint still happens once the queue
						// is drained.
						e = this.events.Dequeue();
					}
					else
					{
						this.repaintPending = false;
					}
				}
				try
				{
					if (e == null)
					{
						this.paint();
					}
					else if (e is java.lang.Runnable)
					{
						((java.lang.Runnable)e).run();
					}
					else
					{
						this.dispatch((int[])e);
					}
				}
				catch (System.Exception ex)
				{
					Emulator.getEmulator().getLogStream().println(java.lang.Throwable.instancehelper_toString(ex));
					// Logged and swallowed, so one failing event or Runnable does not end the
					// thread.
					java.lang.Throwable.instancehelper_printStackTrace(ex);
				}
				if (e == null)
				{
					lock (this)
					{
						// Wakes serviceRepaints callers blocked in their timed wait.
						Monitor.PulseAll(this);
					}
				}
			}
		}

		private void dispatch(int[] e)
		{
			Displayable d = Emulator.getCurrentDisplay().getCurrent();
			if (d == null)
			{
				return;
			}
			if (e[0] == 0)
			{
				if (this.recording != null && EmulatorState.isRecording)
				{
					// Recorded before dispatch as tick:type,key; for example, a press of 49 at
					// 1234 ms is "123:67108864,49".
					this.recording.WriteRecord(new java.lang.StringBuilder().append(this.tick()).append(":").append(e[1]).append(",").append(e[2]).toString());
				}
				int key = e[2];
				if (e[1] == KEY_PRESSED)
				{
					if (this.keysDown.Contains(key))
					{
						d.invokeKeyRepeated(key);
					}
					else
					{
						this.keysDown.Add(key);
						if (d.handleSoftKey(key))
						{
							this.softKeysDown.Add(key);
						}
						else
						{
							d.invokeKeyPressed(key);
						}
					}
				}
				else if (e[1] == KEY_RELEASED)
				{
					this.keysDown.Remove(key);
					if (!this.softKeysDown.Remove(key))
					{
						d.invokeKeyReleased(key);
					}
				}
			}
			else if (e[1] == 0)
			{
				// A press that handleSoftPointer takes is not passed on, but its release and any
				// drags still are.
				if (!d.handleSoftPointer(e[2], e[3]))
				{
					d.invokePointerPressed(e[2], e[3]);
				}
			}
			else if (e[1] == 1)
			{
				d.invokePointerReleased(e[2], e[3]);
			}
			else if (e[1] == 2)
			{
				d.invokePointerDragged(e[2], e[3]);
			}
			if (!(d is Canvas))
			{
				this.queueRepaint();
			}
		}

		private void paint()
		{
			Displayable d = Emulator.getCurrentDisplay().getCurrent();
			IScreen screen = Emulator.getEmulator().getScreen();
			if (d == null || screen == null)
			{
				return;
			}
			IImage img = screen.getScreenImg();
			// This is the same lock that AwtRenderer and SwtRenderer take in Paint and for pixel
			// access, so they wait for a paint in progress.
			lock (img)
			{
				// The Graphics is reused while the screen keeps the same image and rebuilt when
				// the screen hands out a new one.
				if (this.screenGraphicsImage != img)
				{
					this.screenGraphics = new Graphics(img);
					this.screenGraphicsImage = img;
				}
				if (d.width != img.getWidth())
				{
					d.updateSize();
				}
				this.screenGraphics.reset();
				d.invokePaint(this.screenGraphics);
			}
			screen.repaint();
		}

		private long tick()
		{
			return (java.lang.System.currentTimeMillis() - this.recordStart) / 10L;
		}

		// Queues the recorded key events due by now; true when it queued any.
		private bool playBack()
		{
			if (this.recording == null || !EmulatorState.isPlayBack)
			{
				return false;
			}
			bool queued = false;
			long now = this.tick();
			// Catches up one tick at a time: with playedTick 5 and now 8 it replays ticks 6, 7 and
			// 8, taking each tick's values until GetRecordedValue gives null.
			while (this.playedTick < now)
			{
				this.playedTick++;
				string value;
				while ((value = this.recording.GetRecordedValue(this.playedTick)) != null)
				{
					// Parsed as the event type, then the key code.
					string[] parts = java.lang.String.instancehelper_split(value, ",");
					this.events.Enqueue(new int[] { 0, java.lang.Integer.parseInt(parts[0]), java.lang.Integer.parseInt(parts[1]), 0 });
					queued = true;
				}
			}
			return queued;
		}
	}
}
