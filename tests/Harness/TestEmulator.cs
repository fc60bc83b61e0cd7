using System;
using System.Linq;
using System.Threading;
using emulator;
using emulator.ui.swt;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// Runs the program in this process as Emulator.Main does (without leaving the process), on its own UI thread,
	// and works its windows as a user does: menu items, keys, pointer.
	public static class TestEmulator
	{
		private static Thread ui;

		private static string started;

		// What ended the program's loop by an exception (Emulator.Main ends the process with it).
		public static Exception Thrown;

		public static string GameJad
		{
			get { return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GoFarm", "GoFarm.jad"); }
		}

		public static EmulatorScreen Screen
		{
			get { return ((RunnableDispatcher)Emulator.getEmulator()).GetScreen(); }
		}

		public static bool Running
		{
			get { return ui != null && ui.IsAlive; }
		}

		// Starts the program (with a .jad, or none) unless it runs already with the same arguments.
		public static void Start(params string[] args)
		{
			if (Running && string.Join(" ", args) == started)
			{
				return;
			}
			if (Running)
			{
				Exit();
			}
			started = string.Join(" ", args);
			Emulator.midletJar = null; // a process runs the program once: a start with no .jad must not start the last one's MIDlet
			object previous = Emulator.getEmulator();
			ui = new Thread(() =>
			{
				try
				{
					Emulator.run(args);
				}
				catch (Exception e) when (!(e is ThreadAbortException)) // not the end of the test run
				{
					Thrown = e;
					org.eclipse.swt.widgets.Display.getCurrent().dispose(); // its windows go with the process
				}
			});
			ui.SetApartmentState(ApartmentState.STA);
			ui.IsBackground = true;
			ui.Start();
			Until(() => Emulator.getEmulator() != null && Emulator.getEmulator() != previous && On(() => EmulatorScreen.GetShell(Screen).isVisible()), 20000);
		}

		// Midlet > Exit, and waits for the program's loop to end.
		public static void Exit()
		{
			Menu("Midlet", "Exit");
			Assert(ui.Join(20000), "the program did not end");
			ui = null;
		}

		// Runs f on the UI thread and waits for it (a UI thread that no longer answers fails the test, not the whole run).
		public static T On<T>(Func<T> f)
		{
			return Call(RunnableDispatcher.b, f);
		}

		public static void On(Action a)
		{
			On(() => { a(); return 0; });
		}

		// Runs f on the MIDlet's event thread, where the program hands the game its keys, commands and serial calls.
		public static T OnGame<T>(Func<T> f)
		{
			return Call(Emulator.getEventQueue().callSerially, f);
		}

		public static void OnGame(Action a)
		{
			OnGame(() => { a(); return 0; });
		}

		private static T Call<T>(Action<java.lang.Runnable> post, Func<T> f)
		{
			T result = default(T);
			Exception error = null;
			ManualResetEvent done = new ManualResetEvent(false);
			post(new Run(() =>
			{
				try
				{
					result = f();
				}
				catch (Exception e)
				{
					error = e;
				}
				done.Set();
			}));
			Assert(done.WaitOne(30000), "the thread did not answer");
			if (error != null)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
			}
			return result;
		}

		// Runs on the UI thread without waiting (for what opens a modal dialog).
		public static void Post(Action a)
		{
			RunnableDispatcher.b(new Run(a));
		}

		// Selects a menu item of the main window, as a click does.
		public static void Menu(string menu, string item)
		{
			RunnableDispatcher.b(new Run(() =>
			{
				var sub = Windows.MenuItems(Windows.Main, menu).FirstOrDefault(i => i.Text == item);
				if (sub == null)
				{
					throw new InvalidOperationException(menu + " > " + item + " is not in the menu");
				}
				sub.PerformClick();
			}));
		}

		public static void Until(Func<bool> condition, int millis = 20000, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
		{
			DateTime end = DateTime.UtcNow.AddMilliseconds(millis);
			while (!condition())
			{
				Assert(DateTime.UtcNow < end, "timed out at line " + line);
				Thread.Sleep(50);
			}
		}

		private static void Assert(bool ok, string message)
		{
			if (!ok)
			{
				throw new Xunit.Sdk.XunitException(message);
			}
		}

		private sealed class Run : java.lang.Object, java.lang.Runnable
		{
			private readonly Action action;

			public Run(Action action)
			{
				this.action = action;
			}

			public void run()
			{
				action();
			}
		}
	}
}
