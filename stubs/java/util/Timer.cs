// Replaces java.util.Timer and java.util.TimerTask (Java class library as IKVM exposes them): one background thread running fixed-delay tasks, never overlapping.
using System.Collections.Generic;
using System.Threading;

namespace java.util
{
	public abstract class TimerTask : java.lang.Object, java.lang.Runnable
	{
		internal long nextExecutionTime;
		internal long period;
		internal bool scheduled;

		protected TimerTask()
		{
		}

		public abstract void run();
	}

	public class Timer : java.lang.Object
	{
		private readonly List<TimerTask> queue = new List<TimerTask>();
		private bool cancelled;

		public Timer()
		{
			global::System.Threading.Thread thread = new global::System.Threading.Thread(MainLoop);
			thread.Name = "Timer";
			// A background thread doesn't keep the process alive, like a daemon, while Java's new
			// Timer() starts a non-daemon thread.
			thread.IsBackground = true;
			thread.Start();
		}

		public virtual void schedule(TimerTask task, long delay)
		{
			Schedule(task, delay, 0);
		}

		public virtual void schedule(TimerTask task, long delay, long period)
		{
			if (period <= 0)
			{
				throw new java.lang.IllegalArgumentException("Non-positive period.");
			}
			Schedule(task, delay, period);
		}

		private void Schedule(TimerTask task, long delay, long period)
		{
			if (delay < 0)
			{
				throw new java.lang.IllegalArgumentException("Negative delay.");
			}
			lock (queue)
			{
				if (cancelled)
				{
					throw new java.lang.IllegalStateException("Timer already cancelled.");
				}
				lock (task)
				{
					if (task.scheduled)
					{
						throw new java.lang.IllegalStateException("Task already scheduled or cancelled");
					}
					task.scheduled = true;
					task.nextExecutionTime = java.lang.System.currentTimeMillis() + delay;
					task.period = period;
				}
				queue.Add(task);
				Monitor.PulseAll(queue);
			}
		}

		public virtual void cancel()
		{
			lock (queue)
			{
				cancelled = true;
				queue.Clear();
				Monitor.PulseAll(queue);
			}
		}

		private void MainLoop()
		{
			while (true)
			{
				TimerTask task;
				lock (queue)
				{
					if (cancelled)
					{
						return;
					}
					if (queue.Count == 0)
					{
						Monitor.Wait(queue);
						continue;
					}
					task = queue[0];
					foreach (TimerTask t in queue)
					{
						if (t.nextExecutionTime < task.nextExecutionTime)
						{
							task = t;
						}
					}
					long wait = task.nextExecutionTime - java.lang.System.currentTimeMillis();
					if (wait > 0)
					{
						Monitor.Wait(queue, global::System.TimeSpan.FromMilliseconds(wait));
						continue;
					}
					if (task.period == 0)
					{
						queue.Remove(task);
					}
				}
				try
				{
					task.run();
				}
				catch (global::System.Exception ex)
				{
					lock (queue)
					{
						cancelled = true;
						queue.Clear();
					}
					java.lang.Throwable.instancehelper_printStackTrace(ex);
					return;
				}
				lock (queue)
				{
					// The next run is timed from the end of this run, while Java counts the fixed
					// delay from when the run was dispatched.
					task.nextExecutionTime = java.lang.System.currentTimeMillis() + task.period;
				}
			}
		}
	}
}
