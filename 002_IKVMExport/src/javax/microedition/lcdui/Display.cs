/*
 * Keeps the single displayable on screen and switches it: show swaps in the next displayable,
 * sends hide and show notices only when it really changes, rebuilds its commands and queues a
 * repaint. Alerts remember the displayable to return to, and a timer task goes back there after
 * the alert's timeout unless something else is shown by then.
 */
using emulator;
using java.lang;
using java.util;

namespace javax.microedition.lcdui
{
	// The one display of the running MIDlet: what the emulator's screen shows.
	public class Display : Object
	{
		private static readonly Display display = new Display();

		private Displayable current;

		private Display()
		{
		}

		public static Display getDisplay(javax.microedition.midlet.MIDlet m)
		{
			// The MIDlet argument is not used; every caller gets the same instance.
			return display;
		}

		public virtual Displayable getCurrent()
		{
			return this.current;
		}

		public virtual void setCurrent(Displayable nextDisplayable)
		{
			if (nextDisplayable is Alert)
			{
				// When an alert replaces an alert, the new one takes over the old one's return
				// target, so the return target is not itself an alert.
				this.setCurrent((Alert)nextDisplayable, (this.current is Alert) ? ((Alert)this.current).next : this.current);
				return;
			}
			this.show(nextDisplayable);
		}

		public virtual void setCurrent(Alert alert, Displayable nextDisplayable)
		{
			if (alert == null || nextDisplayable is Alert)
			{
				throw new IllegalArgumentException();
			}
			alert.next = nextDisplayable;
			this.show(alert);
			if (alert.getTimeout() != Alert.FOREVER)
			{
				new Timer().schedule(new AlertTimeout(this, alert), alert.getTimeout());
			}
		}

		internal virtual void show(Displayable next)
		{
			if (next == null)
			{
				return;
			}
			Displayable previous = this.current;
			// Closes any open command popup before the switch.
			Displayable.menuinit = false;
			this.current = next;
			if (previous != next)
			{
				if (previous != null)
				{
					previous.invokeHideNotify();
				}
				next.updateSize();
				next.invokeShowNotify();
			}
			next.updateCommands();
			Emulator.getEventQueue().queueRepaint();
		}

		public virtual bool vibrate(int duration)
		{
			if (duration < 0)
			{
				throw new IllegalArgumentException();
			}
			if (duration == 0)
			{
				Emulator.getEmulator().getScreen().stopVibra();
			}
			else
			{
				Emulator.getEmulator().getScreen().startVibra(duration);
			}
			return true;
		}

		public virtual void callSerially(Runnable r)
		{
			Emulator.getEventQueue().callSerially(r);
		}

		private sealed class AlertTimeout : TimerTask
		{
			private readonly Display display;

			private readonly Alert alert;

			internal AlertTimeout(Display display, Alert alert)
			{
				this.display = display;
				this.alert = alert;
			}

			public override void run()
			{
				// Another displayable may have been set in the meantime; in that case the timeout
				// does nothing.
				if (this.display.current == this.alert)
				{
					this.display.show(this.alert.next);
				}
			}
		}
	}
}
