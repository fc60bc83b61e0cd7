using System.Runtime.CompilerServices;
using emulator.graphics3D.view;
using javax.microedition.m3g;
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace emulator.ui.swt
{
	/// <summary>
	/// The M3G view window: a tree of the MIDlet's M3G objects beside the 3D view canvas, with the view camera's
	/// projection (0 perspective, 1 parallel) and field of view. A poll thread renders the view when asked
	/// (PollingRunnable); a redraw thread repaints the canvas every 10 ms (RedrawLoopRunnable).
	/// </summary>
	public sealed class ControlHost : java.lang.Object
	{
		private Shell shell;

		private Tree tree;

		private Canvas canvas;

		private MenuItem fieldOfViewItem;

		private ViewController viewController;

		private object viewContext;

		private bool active;

		private bool redrawRequested;

		private float fieldOfView;

		private int projectionType;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ControlHost()
			: base()
		{
			// Starts at 45 degrees in perspective projection.
			this.fieldOfView = 45f;
			this.projectionType = 0;
			this.viewController = new ViewController();
		}

		/// <summary>
		/// Opens the window over parent.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Open(Shell parent)
		{
			this.shell = new Shell(parent, SWT.SHELL_TRIM);
			this.shell.setText(Localization.GetLocalizedString("M3G_VIEW_TITLE", "M3G View"));
			this.shell.setLayout(new GridLayout(2, false));
			this.CreateMenu();
			this.tree = new Tree(this.shell, SWT.BORDER);
			GridData treeData = new GridData(SWT.FILL, SWT.FILL, false, true);
			// The tree keeps 180 pixels; the canvas takes the rest of the width.
			treeData.widthHint = 180;
			this.tree.setLayoutData(treeData);
			this.canvas = new Canvas(this.shell, SWT.BORDER | SWT.NO_BACKGROUND);
			this.canvas.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			this.canvas.addPaintListener(this.viewController);
			this.canvas.addListener(SWT.MouseWheel, new MouseWheelHandler(this));
			this.shell.addListener(SWT.Dispose, new DisposeHandler(this));
			this.shell.setSize(600, 420);
			// Fills the tree before the window shows; with no live objects nothing is selected.
			ControlHost.SelectItem(this, 0);
			// Set before the threads start, so neither begins with the view inactive.
			this.active = true;
			this.shell.open();
			new java.lang.Thread(new PollingRunnable(this, null)).start();
			new java.lang.Thread(new RedrawLoopRunnable(this, null)).start();
		}

		private void CreateMenu()
		{
			Menu menuBar = new Menu(this.shell, SWT.BAR);
			Menu viewMenu = ControlHost.CreateSubMenu(this.shell, menuBar, Localization.GetLocalizedString("M3G_VIEW_VIEW", "View"));
			MenuItem refreshItem = new MenuItem(viewMenu, SWT.PUSH);
			refreshItem.setText(Localization.GetLocalizedString("M3G_VIEW_REFRESH", "Refresh"));
			refreshItem.addSelectionListener(new FirstItemSelectionAdapter(this));
			Menu cameraMenu = ControlHost.CreateSubMenu(this.shell, menuBar, Localization.GetLocalizedString("M3G_VIEW_CAMERA", "Camera"));
			MenuItem perspectiveItem = new MenuItem(cameraMenu, SWT.RADIO);
			perspectiveItem.setText(Localization.GetLocalizedString("M3G_VIEW_CAMERA_PERSPECTIVE", "Perspective"));
			// Perspective starts checked to match projectionType 0.
			perspectiveItem.setSelection(true);
			perspectiveItem.addSelectionListener(new EnableOnSelectionListener(this));
			MenuItem parallelItem = new MenuItem(cameraMenu, SWT.RADIO);
			parallelItem.setText(Localization.GetLocalizedString("M3G_VIEW_CAMERA_PARALLEL", "Parallel"));
			parallelItem.addSelectionListener(new ParallelSelectionListener(this));
			new MenuItem(cameraMenu, SWT.SEPARATOR);
			this.fieldOfViewItem = new MenuItem(cameraMenu, SWT.PUSH);
			this.fieldOfViewItem.setText(Localization.GetLocalizedString("M3G_VIEW_CAMEAR_FIELD_OF_VIEW", "Field of View") + "...");
			this.fieldOfViewItem.addSelectionListener(new FieldOfViewSelectionAdapter(this));
			this.shell.setMenuBar(menuBar);
		}

		private static Menu CreateSubMenu(Shell shell, Menu menuBar, string text)
		{
			MenuItem item = new MenuItem(menuBar, SWT.CASCADE);
			item.setText(text);
			Menu menu = new Menu(shell, SWT.DROP_DOWN);
			item.setMenu(menu);
			return menu;
		}

		/// <summary>the window</summary>
		internal static Shell a(ControlHost host)
		{
			return host.shell;
		}

		/// <summary>the 3D view canvas</summary>
		internal static Canvas iwx(ControlHost host)
		{
			return host.canvas;
		}

		/// <summary>the "Field of View..." menu item</summary>
		internal static MenuItem ixc(ControlHost host)
		{
			return host.fieldOfViewItem;
		}

		internal static ViewController iwy(ControlHost host)
		{
			return host.viewController;
		}

		/// <summary>sets the view context the renderer made for the canvas</summary>
		internal static void b(ControlHost host, object context)
		{
			host.viewContext = context;
		}

		/// <summary>whether the view is live: its context made and the window not disposed</summary>
		internal static bool iwv(ControlHost host)
		{
			return host.active && host.viewContext != null;
		}

		internal static void SetActive(ControlHost host, bool active)
		{
			host.active = active;
		}

		/// <summary>whether a render was asked for</summary>
		internal static bool b(ControlHost host)
		{
			return host.redrawRequested;
		}

		internal static void a(ControlHost host, bool requested)
		{
			host.redrawRequested = requested;
		}

		/// <summary>asks for a render</summary>
		internal static void Redraw(ControlHost host)
		{
			host.redrawRequested = true;
		}

		/// <summary>renders the view</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ixo(ControlHost host)
		{
			host.viewController.Render();
		}

		/// <summary>the field of view: degrees in perspective projection, view height in parallel projection</summary>
		internal static float GetFieldOfView(ControlHost host)
		{
			return host.fieldOfView;
		}

		internal static void c(ControlHost host, float fieldOfView)
		{
			host.fieldOfView = fieldOfView;
		}

		/// <summary>a mouse wheel turn of count steps: up narrows the field of view</summary>
		internal static void ChangeFieldOfView(ControlHost host, int count)
		{
			// No bound is applied: 45 with count 3 gives 42, and enough turns take it to zero or
			// below.
			host.fieldOfView -= count;
		}

		internal static void RevertFieldOfView(ControlHost host, int count)
		{
			// Undoes ChangeFieldOfView with the same count: 42 + 3 = 45.
			host.fieldOfView += count;
		}

		/// <summary>0 perspective, 1 parallel</summary>
		internal static int GetProjectionType(ControlHost host)
		{
			return host.projectionType;
		}

		internal static void c(ControlHost host, int projectionType)
		{
			host.projectionType = projectionType;
		}

		/// <summary>
		/// Lists the M3G objects in the tree again and selects the item at index.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SelectItem(ControlHost host, int index)
		{
			// The tree is rebuilt from scratch, so the earlier selection is lost; each item keeps
			// its object as data.
			host.tree.removeAll();
			Object3D[] objects = Object3D.GetLiveObjects();
			for (int i = 0; i < objects.Length; i++)
			{
				TreeItem item = new TreeItem(host.tree, SWT.NONE);
				// Items show each object's .NET type name.
				item.setText(objects[i].GetType().Name);
				item.setData(objects[i]);
			}
			// An index past the end leaves nothing selected, e.g. index 0 with no objects.
			if (index < host.tree.getItemCount())
			{
				host.tree.setSelection(host.tree.getItem(index));
			}
			// A render is asked for even when nothing is selected.
			ControlHost.Redraw(host);
		}
	}
}
