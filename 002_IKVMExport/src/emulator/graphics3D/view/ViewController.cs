// Plain stand-in for KEmulator's OpenGL renderer of the M3G view (not rebuilt): it only clears the view.
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace emulator.graphics3D.view
{
	/// <summary>
	/// Renders the M3G view into its canvas (emulator.ui.swt.ControlHost): here, a clear to the background colour.
	/// </summary>
	public sealed class ViewController : java.lang.Object, PaintListener, java.lang.Runnable
	{
		/// <summary>the canvas the current view context renders into; null once released</summary>
		private static Canvas target;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewController()
			: base()
		{
		}

		/// <summary>
		/// Makes the view context for canvas and returns it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object a(Canvas canvas)
		{
			ViewController.target = canvas;
			return this;
		}

		/// <summary>
		/// Renders the view now (on the UI thread).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Render()
		{
			global::emulator.ui.swt.RunnableDispatcher.a(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			Canvas canvas = ViewController.target;
			if (canvas == null || canvas.isDisposed())
			{
				return;
			}
			GC gc = new GC(canvas);
			ViewController.Clear(gc, canvas);
			gc.dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void paintControl(PaintEvent e)
		{
			ViewController.Clear(e.gc, (Canvas)e.widget);
		}

		private static void Clear(GC gc, Canvas canvas)
		{
			Rectangle area = canvas.getClientArea();
			gc.setBackground(canvas.getDisplay().getSystemColor(org.eclipse.swt.SWT.COLOR_DARK_GRAY));
			gc.fillRectangle(area);
		}

		/// <summary>
		/// Releases the view context.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Release()
		{
			ViewController.target = null;
		}
	}
}
