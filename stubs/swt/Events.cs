// Replaces SWT's org.eclipse.swt.events (typed events, listeners and adapters), filled from the WinForms-driven untyped widgets.Event.
using org.eclipse.swt.graphics;
using org.eclipse.swt.@internal;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
	public class TypedEvent : java.lang.Object
	{
		public Widget widget;

		/// <summary>
		/// Only the widget is copied here, unlike SWT, whose TypedEvent also carries the display,
		/// time and data.
		/// </summary>
		public TypedEvent(Event e)
		{
			widget = e.widget;
		}
	}

	public sealed class ControlEvent : TypedEvent
	{
		public ControlEvent(Event e) : base(e) { }
	}

	public sealed class DisposeEvent : TypedEvent
	{
		public DisposeEvent(Event e) : base(e) { }
	}

	public sealed class ModifyEvent : TypedEvent
	{
		public ModifyEvent(Event e) : base(e) { }
	}

	public sealed class FocusEvent : TypedEvent
	{
		public FocusEvent(Event e) : base(e) { }
	}

	public sealed class ShellEvent : TypedEvent
	{
		public bool doit;

		public ShellEvent(Event e) : base(e) { doit = e.doit; }
	}

	public sealed class KeyEvent : TypedEvent
	{
		public int keyCode;

		public bool doit;

		/// <summary>
		/// Only keyCode and doit are filled here, unlike SWT, which also gives the character and
		/// stateMask.
		/// </summary>
		public KeyEvent(Event e) : base(e)
		{
			keyCode = e.keyCode;
			doit = e.doit;
		}
	}

	public sealed class MouseEvent : TypedEvent
	{
		public int button;

		public int x;

		public int y;

		/// <summary>
		/// Button and position are copied, but not stateMask or count as in SWT.
		/// </summary>
		public MouseEvent(Event e) : base(e)
		{
			button = e.button;
			x = e.x;
			y = e.y;
		}
	}

	public sealed class PaintEvent : TypedEvent
	{
		public GC gc;

		public PaintEvent(Event e) : base(e)
		{
			gc = e.gc;
		}
	}

	public sealed class SelectionEvent : TypedEvent
	{
		public Widget item;

		public SelectionEvent(Event e) : base(e)
		{
			item = e.item;
		}
	}

	public interface ControlListener : SWTEventListener
	{
		void controlMoved(ControlEvent e);

		void controlResized(ControlEvent e);
	}

	public interface DisposeListener : SWTEventListener
	{
		void widgetDisposed(DisposeEvent e);
	}

	public interface FocusListener : SWTEventListener
	{
		void focusGained(FocusEvent e);

		void focusLost(FocusEvent e);
	}

	public interface KeyListener : SWTEventListener
	{
		void keyPressed(KeyEvent e);

		void keyReleased(KeyEvent e);
	}

	public interface ModifyListener : SWTEventListener
	{
		void modifyText(ModifyEvent e);
	}

	public interface MouseListener : SWTEventListener
	{
		void mouseDoubleClick(MouseEvent e);

		void mouseDown(MouseEvent e);

		void mouseUp(MouseEvent e);
	}

	public interface MouseMoveListener : SWTEventListener
	{
		void mouseMove(MouseEvent e);
	}

	public interface PaintListener : SWTEventListener
	{
		void paintControl(PaintEvent e);
	}

	public interface SelectionListener : SWTEventListener
	{
		void widgetSelected(SelectionEvent e);

		void widgetDefaultSelected(SelectionEvent e);
	}

	public interface ShellListener : SWTEventListener
	{
		void shellActivated(ShellEvent e);

		void shellClosed(ShellEvent e);

		void shellDeactivated(ShellEvent e);

		void shellDeiconified(ShellEvent e);

		void shellIconified(ShellEvent e);
	}

	public abstract class KeyAdapter : java.lang.Object, KeyListener
	{
		public virtual void keyPressed(KeyEvent e) { }

		public virtual void keyReleased(KeyEvent e) { }
	}

	public abstract class MouseAdapter : java.lang.Object, MouseListener
	{
		public virtual void mouseDoubleClick(MouseEvent e) { }

		public virtual void mouseDown(MouseEvent e) { }

		public virtual void mouseUp(MouseEvent e) { }
	}

	public abstract class SelectionAdapter : java.lang.Object, SelectionListener
	{
		public virtual void widgetSelected(SelectionEvent e) { }

		public virtual void widgetDefaultSelected(SelectionEvent e) { }
	}

	public abstract class ShellAdapter : java.lang.Object, ShellListener
	{
		public virtual void shellActivated(ShellEvent e) { }

		public virtual void shellClosed(ShellEvent e) { }

		public virtual void shellDeactivated(ShellEvent e) { }

		public virtual void shellDeiconified(ShellEvent e) { }

		public virtual void shellIconified(ShellEvent e) { }
	}
}
