// Replaces SWT's org.eclipse.swt.widgets core (Display, Widget, Control, Composite, Canvas, Caret, Decorations, Layout, Event, Listener), on Windows Forms and System.Drawing.
using System.Collections.Generic;
using System.Threading;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.@internal;
using SD = System.Drawing;
using WF = System.Windows.Forms;

namespace org.eclipse.swt.widgets
{
	public class Event : java.lang.Object
	{
		public Widget widget;

		public int type;

		public Widget item;

		public GC gc;

		public int x;

		public int y;

		public int count;

		public int time;

		public int button;

		public int keyCode;

		public bool doit = true;
	}

	public interface Listener
	{
		void handleEvent(Event e);
	}

	// Untyped listener that forwards an Event to the typed listener registered for it.
	internal sealed class TypedListener : java.lang.Object, Listener
	{
		internal readonly SWTEventListener listener;

		internal TypedListener(SWTEventListener listener)
		{
			this.listener = listener;
		}

		public void handleEvent(Event e)
		{
			switch (e.type)
			{
			case SWT.KeyDown:
			{
				KeyEvent ke = new KeyEvent(e);
				((KeyListener)listener).keyPressed(ke);
				e.doit = ke.doit;
				break;
			}
			case SWT.KeyUp:
			{
				KeyEvent ke = new KeyEvent(e);
				((KeyListener)listener).keyReleased(ke);
				e.doit = ke.doit;
				break;
			}
			case SWT.MouseDown:
				((MouseListener)listener).mouseDown(new MouseEvent(e));
				break;
			case SWT.MouseUp:
				((MouseListener)listener).mouseUp(new MouseEvent(e));
				break;
			case SWT.MouseDoubleClick:
				((MouseListener)listener).mouseDoubleClick(new MouseEvent(e));
				break;
			case SWT.MouseMove:
				((MouseMoveListener)listener).mouseMove(new MouseEvent(e));
				break;
			case SWT.Paint:
				((PaintListener)listener).paintControl(new PaintEvent(e));
				break;
			case SWT.Move:
				((ControlListener)listener).controlMoved(new ControlEvent(e));
				break;
			case SWT.Resize:
				((ControlListener)listener).controlResized(new ControlEvent(e));
				break;
			case SWT.Dispose:
				((DisposeListener)listener).widgetDisposed(new DisposeEvent(e));
				break;
			case SWT.Selection:
				((SelectionListener)listener).widgetSelected(new SelectionEvent(e));
				break;
			case SWT.DefaultSelection:
				((SelectionListener)listener).widgetDefaultSelected(new SelectionEvent(e));
				break;
			case SWT.FocusIn:
				((FocusListener)listener).focusGained(new FocusEvent(e));
				break;
			case SWT.FocusOut:
				((FocusListener)listener).focusLost(new FocusEvent(e));
				break;
			case SWT.Modify:
				((ModifyListener)listener).modifyText(new ModifyEvent(e));
				break;
			case SWT.Activate:
				((ShellListener)listener).shellActivated(new ShellEvent(e));
				break;
			case SWT.Deactivate:
				((ShellListener)listener).shellDeactivated(new ShellEvent(e));
				break;
			case SWT.Iconify:
				((ShellListener)listener).shellIconified(new ShellEvent(e));
				break;
			case SWT.Deiconify:
				((ShellListener)listener).shellDeiconified(new ShellEvent(e));
				break;
			case SWT.Close:
			{
				ShellEvent se = new ShellEvent(e);
				((ShellListener)listener).shellClosed(se);
				e.doit = se.doit;
				break;
			}
			}
		}
	}

	public class Display : Device
	{
		[System.ThreadStatic]
		private static Display current;

		private static Display defaultDisplay;

		private static readonly object defaultLock = new object();

		// What a listener (or a runnable) threw while Windows Forms dispatched events, which it catches; readAndDispatch throws it on, as SWT's does.
		[System.ThreadStatic]
		private static System.Exception thrown;

		private readonly Thread thread;

		private readonly WF.Control invoker;

		private readonly Queue<RunnableItem> queue = new Queue<RunnableItem>();

		private readonly AutoResetEvent wakeEvent = new AutoResetEvent(false);

		private readonly Dictionary<java.lang.Runnable, WF.Timer> timers = new Dictionary<java.lang.Runnable, WF.Timer>();

		private bool drainPosted;

		private bool disposed;

		internal readonly List<Shell> shells = new List<Shell>();

		private sealed class RunnableItem
		{
			internal java.lang.Runnable runnable;

			internal ManualResetEvent done;

			internal System.Exception error;
		}

		static Display()
		{
			WF.Application.ThreadException += delegate(object s, ThreadExceptionEventArgs a) { thrown = a.Exception; };
		}

		/// <summary>
		/// A second Display on the same thread replaces the thread's current one. SWT refuses to
		/// create more than one display per thread and throws.
		/// </summary>
		public Display()
		{
			thread = Thread.CurrentThread;
			current = this;
			lock (defaultLock)
			{
				if (defaultDisplay == null)
				{
					defaultDisplay = this;
				}
			}
			invoker = new WF.Control();
			invoker.CreateControl();
			System.IntPtr unused = invoker.Handle;
		}

		public static Display getDefault()
		{
			lock (defaultLock)
			{
				if (defaultDisplay == null)
				{
					new Display();
				}
				return defaultDisplay;
			}
		}

		public static Display getCurrent()
		{
			return current;
		}

		private bool RunQueue(bool rethrow)
		{
			bool ran = false;
			while (true)
			{
				RunnableItem item;
				lock (queue)
				{
					if (queue.Count == 0)
					{
						drainPosted = false;
						return ran;
					}
					item = queue.Dequeue();
				}
				ran = true;
				try
				{
					item.runnable.run();
				}
				catch (System.Exception ex)
				{
					if (item.done != null)
					{
						item.error = ex;
					}
					else if (rethrow)
					{
						throw;
					}
					else
					{
						thrown = ex;
					}
				}
				finally
				{
					if (item.done != null)
					{
						item.done.Set();
					}
				}
			}
		}

		private void Post(RunnableItem item)
		{
			bool post;
			lock (queue)
			{
				if (disposed)
				{
					throw new SWTException("Device is disposed");
				}
				queue.Enqueue(item);
				post = !drainPosted;
				drainPosted = true;
			}
			wakeEvent.Set();
			if (post)
			{
				try
				{
					invoker.BeginInvoke(new System.Action(delegate { RunQueue(false); }));
				}
				catch (System.Exception)
				{
				}
			}
		}

		/// <summary>
		/// DoEvents dispatches every pending Windows Forms message at once, and the result is true
		/// only if a queued runnable ran. SWT's readAndDispatch returns true whenever it handled
		/// any event. So a loop written as "while readAndDispatch returns true" stops after one
		/// pass here when only window messages were pending.
		/// </summary>
		public bool readAndDispatch()
		{
			bool ran = RunQueue(true);
			WF.Application.DoEvents();
			if (thrown != null)
			{
				System.Exception e = thrown;
				thrown = null;
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
			}
			return RunQueue(true) || ran;
		}

		/// <summary>
		/// Waits at most 10 ms on the wake signal without watching window messages, then returns
		/// true. SWT's sleep blocks until an event or a wake arrives.
		/// </summary>
		public bool sleep()
		{
			lock (queue)
			{
				if (queue.Count > 0)
				{
					return true;
				}
			}
			wakeEvent.WaitOne(10);
			return true;
		}

		public void asyncExec(java.lang.Runnable runnable)
		{
			RunnableItem item = new RunnableItem();
			item.runnable = runnable;
			Post(item);
		}

		/// <summary>
		/// An exception from the runnable is thrown again unchanged. SWT wraps it in an
		/// SWTException with ERROR_FAILED_EXEC.
		/// </summary>
		public void syncExec(java.lang.Runnable runnable)
		{
			if (Thread.CurrentThread == thread)
			{
				runnable.run();
				return;
			}
			RunnableItem item = new RunnableItem();
			item.runnable = runnable;
			item.done = new ManualResetEvent(false);
			Post(item);
			item.done.WaitOne();
			if (item.error != null)
			{
				throw item.error;
			}
		}

		/// <summary>
		/// There is no thread check here, while SWT throws when timerExec is called off the display
		/// thread. A Windows Forms timer created on another thread ticks only if that thread pumps
		/// messages.
		/// </summary>
		public void timerExec(int milliseconds, java.lang.Runnable runnable)
		{
			WF.Timer timer;
			if (timers.TryGetValue(runnable, out timer))
			{
				timer.Stop();
				timer.Dispose();
				timers.Remove(runnable);
			}
			if (milliseconds < 0)
			{
				return;
			}
			timer = new WF.Timer();
			timer.Interval = System.Math.Max(1, milliseconds);
			timer.Tick += delegate
			{
				timer.Stop();
				timer.Dispose();
				timers.Remove(runnable);
				runnable.run();
			};
			timers[runnable] = timer;
			timer.Start();
		}

		public void dispose()
		{
			if (disposed)
			{
				return;
			}
			foreach (Shell shell in shells.ToArray())
			{
				shell.dispose();
			}
			foreach (WF.Timer timer in timers.Values)
			{
				timer.Dispose();
			}
			timers.Clear();
			lock (queue)
			{
				disposed = true;
				foreach (RunnableItem item in queue)
				{
					if (item.done != null)
					{
						item.error = new SWTException("Device is disposed");
						item.done.Set();
					}
				}
				queue.Clear();
			}
			invoker.Dispose();
			if (current == this)
			{
				current = null;
			}
			lock (defaultLock)
			{
				if (defaultDisplay == this)
				{
					defaultDisplay = null;
				}
			}
		}

		public bool isDisposed()
		{
			return disposed;
		}
	}

	/// <summary>
	/// None of Widget's methods here check for a disposed widget or for the calling thread. SWT
	/// throws an SWTException in both cases, so such calls here go on without that exception.
	/// </summary>
	public abstract class Widget : java.lang.Object
	{
		internal Display display;

		internal int style;

		internal bool disposed;

		private bool disposeSent;

		private object data;

		private Dictionary<int, List<Listener>> table;

		internal Widget(Widget parent, int style)
		{
			this.style = style;
			display = parent != null ? parent.display : (Display.getCurrent() ?? Display.getDefault());
		}

		public Display getDisplay()
		{
			return display;
		}

		public bool isDisposed()
		{
			return disposed;
		}

		public object getData()
		{
			return data;
		}

		public void setData(object data)
		{
			this.data = data;
		}

		public void addListener(int eventType, Listener listener)
		{
			if (table == null)
			{
				table = new Dictionary<int, List<Listener>>();
			}
			List<Listener> list;
			if (!table.TryGetValue(eventType, out list))
			{
				table[eventType] = list = new List<Listener>();
			}
			list.Add(listener);
		}

		internal void AddTyped(SWTEventListener listener, params int[] eventTypes)
		{
			TypedListener typed = new TypedListener(listener);
			foreach (int eventType in eventTypes)
			{
				addListener(eventType, typed);
			}
		}

		internal bool Hooks(int eventType)
		{
			List<Listener> list;
			return table != null && table.TryGetValue(eventType, out list) && list.Count > 0;
		}

		public void notifyListeners(int eventType, Event e)
		{
			if (e == null)
			{
				e = new Event();
			}
			e.type = eventType;
			e.widget = this;
			if (e.time == 0)
			{
				e.time = System.Environment.TickCount;
			}
			List<Listener> list;
			if (table == null || !table.TryGetValue(eventType, out list))
			{
				return;
			}
			foreach (Listener listener in list.ToArray())
			{
				listener.handleEvent(e);
			}
		}

		internal Event Send(int eventType)
		{
			Event e = new Event();
			notifyListeners(eventType, e);
			return e;
		}

		public void addDisposeListener(DisposeListener listener)
		{
			AddTyped(listener, SWT.Dispose);
		}

		public virtual void dispose()
		{
			if (disposed || disposeSent)
			{
				return;
			}
			disposeSent = true; // as SWT: a dispose() from a Dispose listener does not send it again
			Send(SWT.Dispose);
			disposed = true;
			Release();
		}

		internal virtual void Release()
		{
		}
	}

	public abstract class Layout : java.lang.Object
	{
		protected internal abstract Point computeSize(Composite composite, int wHint, int hHint, bool flushCache);

		protected internal abstract void layout(Composite composite, bool flushCache);
	}

	public abstract class Control : Widget, Drawable
	{
		public WF.Control handle;

		internal Composite parent;

		private object layoutData;

		private Color background;

		internal Control(Composite parent, int style, WF.Control handle)
			: base(parent, style)
		{
			this.parent = parent;
			this.handle = handle;
			if (parent != null)
			{
				parent.children.Add(this);
				parent.AddChildHandle(this);
			}
			Hook();
		}

		private static int Button(WF.MouseButtons button)
		{
			switch (button)
			{
			case WF.MouseButtons.Left: return 1;
			case WF.MouseButtons.Middle: return 2;
			case WF.MouseButtons.Right: return 3;
			default: return 0;
			}
		}

		private Event MouseEvent(WF.MouseEventArgs a, int count)
		{
			Event e = new Event();
			e.x = a.X;
			e.y = a.Y;
			e.button = Button(a.Button);
			e.count = count;
			return e;
		}

		// WinForms key to SWT keyCode.
		internal static void TranslateKey(WF.KeyEventArgs a, Event e)
		{
			WF.Keys k = a.KeyCode;
			int code = 0;
			if (k >= WF.Keys.A && k <= WF.Keys.Z)
			{
				code = 'a' + (k - WF.Keys.A);
			}
			else if (k >= WF.Keys.D0 && k <= WF.Keys.D9)
			{
				code = '0' + (k - WF.Keys.D0);
			}
			else if (k >= WF.Keys.NumPad0 && k <= WF.Keys.NumPad9)
			{
				code = SWT.KEYPAD_0 + (k - WF.Keys.NumPad0);
			}
			else if (k >= WF.Keys.F1 && k <= WF.Keys.F12)
			{
				code = SWT.F1 + (k - WF.Keys.F1);
			}
			else
			{
				switch (k)
				{
				case WF.Keys.Up: code = SWT.ARROW_UP; break;
				case WF.Keys.Down: code = SWT.ARROW_DOWN; break;
				case WF.Keys.Left: code = SWT.ARROW_LEFT; break;
				case WF.Keys.Right: code = SWT.ARROW_RIGHT; break;
				case WF.Keys.PageUp: code = SWT.PAGE_UP; break;
				case WF.Keys.PageDown: code = SWT.PAGE_DOWN; break;
				case WF.Keys.Home: code = SWT.HOME; break;
				case WF.Keys.End: code = SWT.END; break;
				case WF.Keys.Insert: code = SWT.INSERT; break;
				case WF.Keys.Multiply: code = SWT.KEYPAD_MULTIPLY; break;
				case WF.Keys.Add: code = SWT.KEYPAD_ADD; break;
				case WF.Keys.Subtract: code = SWT.KEYPAD_SUBTRACT; break;
				case WF.Keys.Decimal: code = SWT.KEYPAD_DECIMAL; break;
				case WF.Keys.Divide: code = SWT.KEYPAD_DIVIDE; break;
				case WF.Keys.Return: code = SWT.CR; break;
				case WF.Keys.Escape: code = SWT.ESC; break;
				case WF.Keys.Back: code = SWT.BS; break;
				case WF.Keys.Tab: code = SWT.TAB; break;
				case WF.Keys.Delete: code = SWT.DEL; break;
				case WF.Keys.Space: code = ' '; break;
				case WF.Keys.ShiftKey: code = SWT.SHIFT; break;
				case WF.Keys.ControlKey: code = SWT.CTRL; break;
				case WF.Keys.Menu: code = SWT.ALT; break;
				case WF.Keys.CapsLock: code = SWT.CAPS_LOCK; break;
				case WF.Keys.NumLock: code = SWT.NUM_LOCK; break;
				case WF.Keys.Scroll: code = SWT.SCROLL_LOCK; break;
				case WF.Keys.Pause: code = SWT.PAUSE; break;
				case WF.Keys.PrintScreen: code = SWT.PRINT_SCREEN; break;
				case WF.Keys.OemMinus: code = '-'; break;
				case WF.Keys.Oemplus: code = '='; break;
				case WF.Keys.Oemcomma: code = ','; break;
				case WF.Keys.OemPeriod: code = '.'; break;
				case WF.Keys.OemQuestion: code = '/'; break;
				case WF.Keys.OemSemicolon: code = ';'; break;
				case WF.Keys.OemQuotes: code = '\''; break;
				case WF.Keys.OemOpenBrackets: code = '['; break;
				case WF.Keys.OemCloseBrackets: code = ']'; break;
				case WF.Keys.OemPipe: code = '\\'; break;
				case WF.Keys.Oemtilde: code = '`'; break;
				}
			}
			e.keyCode = code;
		}

		private void Hook()
		{
			handle.MouseDown += delegate(object s, WF.MouseEventArgs a)
			{
				if (a.Clicks >= 2)
				{
					notifyListeners(SWT.MouseDown, MouseEvent(a, 2));
					notifyListeners(SWT.MouseDoubleClick, MouseEvent(a, 2));
				}
				else
				{
					notifyListeners(SWT.MouseDown, MouseEvent(a, 1));
				}
			};
			handle.MouseUp += delegate(object s, WF.MouseEventArgs a) { notifyListeners(SWT.MouseUp, MouseEvent(a, 1)); };
			handle.MouseMove += delegate(object s, WF.MouseEventArgs a) { notifyListeners(SWT.MouseMove, MouseEvent(a, 0)); };
			handle.MouseWheel += delegate(object s, WF.MouseEventArgs a) { notifyListeners(SWT.MouseWheel, MouseEvent(a, a.Delta * 3 / 120)); };
			handle.KeyDown += delegate(object s, WF.KeyEventArgs a)
			{
				Event e = new Event();
				TranslateKey(a, e);
				notifyListeners(SWT.KeyDown, e);
				if (!e.doit)
				{
					a.SuppressKeyPress = true;
					a.Handled = true;
				}
			};
			handle.KeyUp += delegate(object s, WF.KeyEventArgs a)
			{
				Event e = new Event();
				TranslateKey(a, e);
				notifyListeners(SWT.KeyUp, e);
			};
			handle.Paint += delegate(object s, WF.PaintEventArgs a)
			{
				if (!Hooks(SWT.Paint))
				{
					return;
				}
				Event e = new Event();
				GC gc = new GC(this, a.Graphics);
				e.gc = gc;
				e.x = a.ClipRectangle.X;
				e.y = a.ClipRectangle.Y;
				notifyListeners(SWT.Paint, e);
				gc.dispose();
			};
			handle.Resize += delegate { Resized(); };
			handle.Move += delegate { Send(SWT.Move); };
			handle.GotFocus += delegate { Send(SWT.FocusIn); };
			handle.LostFocus += delegate { Send(SWT.FocusOut); };
		}

		internal virtual void Resized()
		{
			Send(SWT.Resize);
		}

		internal override void Release()
		{
			if (parent != null)
			{
				parent.children.Remove(this);
			}
			handle.Dispose();
		}

		public void addControlListener(ControlListener listener)
		{
			AddTyped(listener, SWT.Move, SWT.Resize);
		}

		public void addKeyListener(KeyListener listener)
		{
			AddTyped(listener, SWT.KeyDown, SWT.KeyUp);
		}

		public void addMouseListener(MouseListener listener)
		{
			AddTyped(listener, SWT.MouseDown, SWT.MouseUp, SWT.MouseDoubleClick);
		}

		public void addMouseMoveListener(MouseMoveListener listener)
		{
			AddTyped(listener, SWT.MouseMove);
		}

		public void addPaintListener(PaintListener listener)
		{
			AddTyped(listener, SWT.Paint);
		}

		public object getLayoutData()
		{
			return layoutData;
		}

		public void setLayoutData(object layoutData)
		{
			this.layoutData = layoutData;
		}

		public virtual Point getLocation()
		{
			return new Point(handle.Left, handle.Top);
		}

		public virtual void setLocation(int x, int y)
		{
			handle.Location = new SD.Point(x, y);
		}

		public virtual Point getSize()
		{
			return new Point(handle.Width, handle.Height);
		}

		public virtual void setSize(int width, int height)
		{
			handle.Size = new SD.Size(System.Math.Max(0, width), System.Math.Max(0, height));
		}

		public void setSize(Point size)
		{
			setSize(size.x, size.y);
		}

		public virtual Rectangle getBounds()
		{
			return new Rectangle(handle.Left, handle.Top, handle.Width, handle.Height);
		}

		public virtual void setBounds(int x, int y, int width, int height)
		{
			handle.SetBounds(x, y, System.Math.Max(0, width), System.Math.Max(0, height));
		}

		public void setBounds(Rectangle rect)
		{
			setBounds(rect.x, rect.y, rect.width, rect.height);
		}

		public virtual bool isVisible()
		{
			return handle.Visible;
		}

		public virtual void setVisible(bool visible)
		{
			handle.Visible = visible;
		}

		public virtual void setEnabled(bool enabled)
		{
			handle.Enabled = enabled;
		}

		public virtual bool setFocus()
		{
			return handle.Focus();
		}

		public bool isFocusControl()
		{
			return handle.Focused;
		}

		public virtual void setBackground(Color color)
		{
			background = color;
			handle.BackColor = color == null ? SD.Color.Empty : color.handle;
		}

		public Color getBackground()
		{
			if (background != null)
			{
				return background;
			}
			SD.Color c = handle.BackColor;
			return new Color(display, c.R, c.G, c.B);
		}

		public void redraw()
		{
			handle.Invalidate();
		}

		// Size that fits the content, without trim; hints are honoured by computeSize.
		internal virtual Point Preferred(int wHint, int hHint)
		{
			return new Point(64, 64);
		}

		internal static SD.Size Measure(string text, SD.Font font)
		{
			if (string.IsNullOrEmpty(text))
			{
				SD.Size one = WF.TextRenderer.MeasureText("X", font);
				return new SD.Size(0, one.Height);
			}
			return WF.TextRenderer.MeasureText(text, font);
		}

		public Point computeSize(int wHint, int hHint)
		{
			return computeSize(wHint, hHint, true);
		}

		public virtual Point computeSize(int wHint, int hHint, bool changed)
		{
			Point size = Preferred(wHint, hHint);
			if (wHint != SWT.DEFAULT)
			{
				size.x = wHint;
			}
			if (hHint != SWT.DEFAULT)
			{
				size.y = hHint;
			}
			return size;
		}

		public void pack()
		{
			pack(true);
		}

		public void pack(bool changed)
		{
			Point size = computeSize(SWT.DEFAULT, SWT.DEFAULT, changed);
			setSize(size.x, size.y);
		}
	}

	// Panel used for Composite and Canvas: selectable, double buffered or opaque by SWT style.
	internal sealed class SwtPanel : WF.Panel
	{
		internal SwtPanel(int style, bool canvas)
		{
			if (canvas)
			{
				SetStyle(WF.ControlStyles.Selectable | WF.ControlStyles.UserPaint | WF.ControlStyles.AllPaintingInWmPaint, true);
				TabStop = true;
			}
			if ((style & SWT.DOUBLE_BUFFERED) != 0)
			{
				SetStyle(WF.ControlStyles.OptimizedDoubleBuffer, true);
			}
			if ((style & SWT.NO_BACKGROUND) != 0)
			{
				SetStyle(WF.ControlStyles.Opaque, true);
			}
			if ((style & SWT.BORDER) != 0)
			{
				BorderStyle = WF.BorderStyle.Fixed3D;
			}
		}

		protected override bool IsInputKey(WF.Keys keyData)
		{
			return true;
		}

		protected override void OnMouseDown(WF.MouseEventArgs e)
		{
			if (GetStyle(WF.ControlStyles.Selectable))
			{
				Focus();
			}
			base.OnMouseDown(e);
		}
	}

	public class Composite : Control
	{
		internal readonly List<Control> children = new List<Control>();

		private Layout layout_;

		private bool inLayout;

		internal SD.Size trim;

		public Composite(Composite parent, int style)
			: this(parent, style, new SwtPanel(style, false))
		{
		}

		internal Composite(Composite parent, int style, WF.Control handle)
			: base(parent, style, handle)
		{
			SD.Rectangle area = handle.DisplayRectangle;
			trim = new SD.Size(handle.Width - area.Width, handle.Height - area.Height);
		}

		internal virtual WF.Control ClientHandle
		{
			get { return handle; }
		}

		internal virtual void AddChildHandle(Control child)
		{
			ClientHandle.Controls.Add(child.handle);
		}

		public Control[] getChildren()
		{
			return children.ToArray();
		}

		public void setLayout(Layout layout)
		{
			layout_ = layout;
		}

		public Rectangle getClientArea()
		{
			SD.Rectangle r = ClientHandle.DisplayRectangle;
			return new Rectangle(r.X, r.Y, r.Width, r.Height);
		}

		public void layout(bool changed)
		{
			if (layout_ == null || inLayout)
			{
				return;
			}
			inLayout = true;
			ClientHandle.SuspendLayout();
			try
			{
				layout_.layout(this, changed);
			}
			finally
			{
				ClientHandle.ResumeLayout(false);
				inLayout = false;
			}
		}

		internal override void Resized()
		{
			layout(false);
			base.Resized();
		}

		internal virtual SD.Size Trim
		{
			get { return trim; }
		}

		public override Point computeSize(int wHint, int hHint, bool changed)
		{
			Point size;
			if (layout_ != null)
			{
				size = layout_.computeSize(this, wHint, hHint, changed);
			}
			else if (children.Count > 0)
			{
				size = new Point(0, 0);
				foreach (Control child in children)
				{
					Rectangle b = child.getBounds();
					size.x = System.Math.Max(size.x, b.x + b.width);
					size.y = System.Math.Max(size.y, b.y + b.height);
				}
			}
			else
			{
				size = Preferred(wHint, hHint);
			}
			if (wHint != SWT.DEFAULT)
			{
				size.x = wHint;
			}
			if (hHint != SWT.DEFAULT)
			{
				size.y = hHint;
			}
			return new Point(size.x + Trim.Width, size.y + Trim.Height);
		}

		internal override void Release()
		{
			foreach (Control child in children.ToArray())
			{
				child.dispose();
			}
			base.Release();
		}
	}

	public class Canvas : Composite
	{
		public Canvas(Composite parent, int style)
			: base(parent, style, new SwtPanel(style, true))
		{
		}

		internal Canvas(Composite parent, int style, WF.Control handle)
			: base(parent, style, handle)
		{
		}
	}

	// The caret: a bar, a small Windows Forms control, that ad moves and shows.
	public class Caret
	{
		/// <summary>
		/// The bar is never added to any control, so nothing is drawn. SWT's Caret is created on a
		/// Canvas and draws on it, whereas this class takes no parent.
		/// </summary>
		private readonly WF.Control bar = new WF.Control();

		public void setLocation(int x, int y)
		{
			bar.Location = new SD.Point(x, y);
		}

		public void setSize(int width, int height)
		{
			bar.Size = new SD.Size(System.Math.Max(1, width), System.Math.Max(1, height));
		}

		public void setVisible(bool visible)
		{
			bar.Visible = visible;
			bar.BringToFront();
		}
	}

	public class Decorations : Canvas
	{
		internal Decorations(int style, WF.Form form)
			: base(null, style, form)
		{
		}

		public virtual void setText(string text)
		{
			handle.Text = text;
		}

		public void setImage(Image image)
		{
			((WF.Form)handle).Icon = image == null ? null : SD.Icon.FromHandle(image.handle.GetHicon());
		}

		/// <summary>
		/// A menu created without BAR fails the cast with an InvalidCastException. SWT throws an
		/// IllegalArgumentException for such a menu.
		/// </summary>
		public void setMenuBar(Menu menu)
		{
			((WF.Form)handle).Menu = menu == null ? null : (WF.MainMenu)menu.holder;
		}
	}
}
