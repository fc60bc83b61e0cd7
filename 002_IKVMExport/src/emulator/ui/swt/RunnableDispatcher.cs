/*
 * Owns the SWT Display in a static field, plus the log console, screen and 3D graphics object that
 * the IEmulator getters return. Static a runs a runnable on that display through syncExec and
 * waits until it has run, while b queues it through asyncExec and returns. Both do nothing once
 * the display is null or disposed.
 */
using emulator.graphics2D;
using org.eclipse.swt.widgets;

namespace emulator.ui.swt
{
	public sealed class RunnableDispatcher : java.lang.Object, IEmulator
	{
		private static Display display;

		private EmulatorScreen screen;

		private LogConsole log;

		private IProperty property;

		private emulator.graphics3D.IGraphics3D graphics3D = new emulator.graphics3D.Graphics3D();

		private java.util.Hashtable appProperties;

		public RunnableDispatcher(IProperty property)
		{
			// The Display is created before the LogConsole and EmulatorScreen that rely on it; SWT
			// binds a Display to the thread that creates it.
			RunnableDispatcher.display = new Display();
			this.property = property;
			this.log = new LogConsole();
			this.screen = new EmulatorScreen(RunnableDispatcher.display, this);
		}

		public static void a(java.lang.Runnable runnable)
		{
			if (RunnableDispatcher.display != null && !RunnableDispatcher.display.isDisposed())
			{
				RunnableDispatcher.display.syncExec(runnable);
			}
		}

		public static void b(java.lang.Runnable runnable)
		{
			if (RunnableDispatcher.display != null && !RunnableDispatcher.display.isDisposed())
			{
				RunnableDispatcher.display.asyncExec(runnable);
			}
		}

		public EmulatorScreen GetScreen()
		{
			return this.screen;
		}

		public IScreen getScreen()
		{
			return this.screen;
		}

		public ILogStream getLogStream()
		{
			return this.log;
		}

		public IProperty getProperty()
		{
			return this.property;
		}

		public emulator.graphics3D.IGraphics3D getGraphics3D()
		{
			return this.graphics3D;
		}

		public IImage newImage(int width, int height, bool transparent, int color)
		{
			// Engine 1 gives an AwtRenderer; any other value falls through to SwtRenderer.
			if (EmulatorState.graphics2DEngine == 1)
			{
				return new emulator.graphics2D.awt.AwtRenderer(width, height, transparent, color);
			}
			return new emulator.graphics2D.swt.SwtRenderer(width, height, transparent, color);
		}

		public string getAppProperty(string key)
		{
			// The table is filled only once. Later calls reuse it, even when the jar was null or
			// reading failed, and then return null.
			if (this.appProperties == null)
			{
				this.appProperties = new java.util.Hashtable();
				if (Emulator.midletJar != null)
				{
					try
					{
						java.io.BufferedReader reader = new java.io.BufferedReader(new java.io.InputStreamReader(new java.io.FileInputStream(Emulator.midletJar), "UTF-8"));
						string line;
						while ((line = reader.readLine()) != null)
						{
							// Splits at the first colon, so "Time: 12:30" stores "Time" with
							// "12:30". Lines with no colon or starting with one are skipped, and a
							// repeated key keeps its last value.
							int index = java.lang.String.instancehelper_indexOf(line, ':');
							if (index > 0)
							{
								this.appProperties.put(java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(line, 0, index)), java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(line, index + 1)));
							}
						}
						reader.close();
					}
					catch (java.io.IOException)
					{
					}
				}
			}
			return (string)this.appProperties.get(key);
		}
	}
}
