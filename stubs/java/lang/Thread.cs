// Replaces java.lang.Thread (Java class library as IKVM exposes it) on System.Threading.Thread (foreground, as Java's non-daemon default).
using System.Threading;

namespace java.lang
{
	public class Thread : Object, Runnable
	{
		private static int threadInitNumber;

		[global::System.ThreadStatic]
		private static Thread current;

		private readonly Runnable target;
		private readonly string name;
		private global::System.Threading.Thread thread;

		public Thread(Runnable target)
		{
			this.target = target;
			name = "Thread-" + (Interlocked.Increment(ref threadInitNumber) - 1);
		}

		private Thread(global::System.Threading.Thread thread, string name)
		{
			this.thread = thread;
			this.name = name;
		}

		public static Thread currentThread()
		{
			if (current == null)
			{
				global::System.Threading.Thread t = global::System.Threading.Thread.CurrentThread;
				current = new Thread(t, t.Name ?? (t.ManagedThreadId == 1 ? "main" : "Thread-" + t.ManagedThreadId));
			}
			return current;
		}

		public static void sleep(long millis)
		{
			if (millis < 0)
			{
				throw new IllegalArgumentException("timeout value is negative");
			}
			try
			{
				global::System.Threading.Thread.Sleep(global::System.TimeSpan.FromMilliseconds(millis));
			}
			catch (ThreadInterruptedException)
			{
				throw new InterruptedException();
			}
		}

		public virtual void start()
		{
			lock (this)
			{
				if (thread != null)
				{
					throw new IllegalThreadStateException();
				}
				thread = new global::System.Threading.Thread(Run);
				thread.Name = name;
			}
			thread.Start();
		}

		private void Run()
		{
			current = this;
			try
			{
				run();
			}
			catch (global::System.Exception ex)
			{
				System.err.print("Exception in thread \"" + name + "\" ");
				Throwable.instancehelper_printStackTrace(ex);
			}
		}

		public virtual void run()
		{
			if (target != null)
			{
				target.run();
			}
		}

		public override string toString()
		{
			// Priority 5 and group main are fixed text here; Java prints the thread's actual
			// priority and thread group.
			return "Thread[" + name + ",5,main]";
		}
	}

	[global::System.Serializable]
	public class IllegalThreadStateException : IllegalArgumentException
	{
		public IllegalThreadStateException()
		{
		}
	}
}
