/*
 * Provides the log window. println feeds each line to redirectStream and to logStream, a
 * LogPrintStream that routes it back here through a. a hands the text over in the static
 * pendingText and runs a LogAppendRunnable, inline on the UI thread or via RunnableDispatcher.a
 * otherwise. Closing only hides the window.
 */
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace emulator.ui.swt
{
	public sealed class LogConsole : java.lang.Object, ILogStream, ShellListener
	{
		internal static string pendingText;

		private static object syncLock = new object();

		internal java.io.PrintStream logStream;

		private ConsoleRedirectStream redirectStream;

		private Shell shell;

		private Text text;

		public LogConsole()
		{
			this.logStream = new LogPrintStream(this);
			this.redirectStream = new ConsoleRedirectStream(this);
			this.CreateContents();
		}

		internal static Text GetLogText(LogConsole console)
		{
			return console.text;
		}

		public void println(string str)
		{
			this.logStream.println(str);
			this.redirectStream.WriteLineRaw(str);
		}

		internal void a(string str)
		{
			// A non-null current Display means this is the UI thread, so the runnable can run
			// inline.
			if (Display.getCurrent() != null)
			{
				LogConsole.pendingText = str;
				new LogAppendRunnable(this, null).run();
				return;
			}
			// RunnableDispatcher.a waits on syncExec, so holding the lock stops another background
			// caller from replacing pendingText before this runnable has run.
			lock (LogConsole.syncLock)
			{
				LogConsole.pendingText = str;
				RunnableDispatcher.a(new LogAppendRunnable(this, null));
			}
		}

		public bool IsOpened()
		{
			return this.shell.isVisible();
		}

		public void Show(Shell parent)
		{
			// Puts the log under its parent: a parent at (100, 50) that is 400 high gives (100,
			// 450).
			this.shell.setLocation(parent.getLocation().x, parent.getLocation().y + parent.getSize().y);
			this.shell.open();
		}

		public void Hide()
		{
			this.shell.setVisible(false);
		}

		private void CreateContents()
		{
			GridLayout gridLayout = new GridLayout();
			gridLayout.numColumns = 1;
			this.shell = new Shell(1264);
			this.shell.setText(Localization.GetLocalizedString("LOG_FRAME_TITLE", "Log"));
			this.shell.setLayout(gridLayout);
			this.shell.setSize(480, 240);
			this.shell.addShellListener(this);
			GridData gridData = new GridData(1808);
			this.text = new Text(this.shell, 2826);
			this.text.setLayoutData(gridData);
			Button button = new Button(this.shell, 8);
			button.setText(Localization.GetLocalizedString("LOG_FRAME_CLEAR", "Clear"));
			button.setLayoutData(new GridData(128));
			button.addSelectionListener(new ClearTextSelectionListener(this));
		}

		public void shellClosed(ShellEvent e)
		{
			// Vetoing the close keeps the shell alive; IsOpened then reads false through
			// isVisible.
			e.doit = false;
			this.shell.setVisible(false);
		}

		public void shellActivated(ShellEvent e)
		{
		}

		public void shellDeactivated(ShellEvent e)
		{
		}

		public void shellDeiconified(ShellEvent e)
		{
		}

		public void shellIconified(ShellEvent e)
		{
		}
	}
}
