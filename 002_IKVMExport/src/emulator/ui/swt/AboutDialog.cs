/*
 * Builds and runs an About and Help window with an animated logo. ShowAndWait creates every widget
 * through CreateContents, centres the shell over the parent and then pumps the parent's display
 * until the shell is disposed. CreateLogoCanvas loads the logo into source and target pixel
 * buffers and starts a timer whose RenderTask keeps passing both arrays to the effect object.
 * Mouse presses and moves on the canvas feed coordinates to that same effect. The help text is
 * read line by line from a bundled resource once the rest of the window exists.
 */
using System.Runtime.CompilerServices;
using emulator.ui.effect;
using emulator.graphics2D.swt;
using java.lang;
using java.util;
using java.io;
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.swt.events;

namespace emulator.ui.swt
{
	public sealed class AboutDialog : Object, MouseListener, MouseMoveListener
	{

		private Shell shell;

		private CLabel infoLabel;

		private Link authorLink;

		private Link checkVersionLink;

		private Link suggestionLink;

		private StyledText helpText;

		private Button okButton;

		private Canvas logoCanvas;

		/// <summary>
		/// Assigned only in LoadLogo. RenderTask reads it through GetEffect on each tick and the
		/// mouse handlers call it directly, so it stays null if LoadLogo throws before creating it.
		/// </summary>
		private lr effect;

		private SwtRenderer sourceImage;

		private SwtRenderer targetImage;

		/// <summary>
		/// Created in LoadLogo. It runs a RenderTask every 30 ms on its own thread, starting at
		/// once.
		/// </summary>
		private Timer renderTimer;

		internal GC canvasGc;

		/// <summary>
		/// These arrays back sourceImage and targetImage. They are taken once in LoadLogo and
		/// handed together to the effect by RenderTask on each tick.
		/// </summary>
		internal int[] sourcePixels;

		internal int[] targetPixels;

		private Button manualButton;

		/// <summary>
		/// Static accessors like this one let helper classes in this namespace reach private state;
		/// RenderTask, for example, goes through GetEffect.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Canvas GetLogoCanvas(AboutDialog dialog)
		{
			return dialog.logoCanvas;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Timer GetRenderTimer(AboutDialog dialog)
		{
			return dialog.renderTimer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static lr SetEffect(AboutDialog dialog, lr value)
		{
			return dialog.effect = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static SwtRenderer GetTargetImage(AboutDialog dialog)
		{
			return dialog.targetImage;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AboutDialog()
		{
			shell = null;
			infoLabel = null;
			authorLink = null;
			checkVersionLink = null;
			suggestionLink = null;
			helpText = null;
			okButton = null;
			logoCanvas = null;
			manualButton = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ShowAndWait(Shell parent)
		{
			CreateContents(parent);
			Display display = parent.getDisplay();
			// Half the width difference is added to the parent's x. For example, a parent at x 100
			// with width 500 and a 355-wide shell gives 100 + (145 >> 1) = 172. A shell wider than
			// its parent gets a negative offset.
			int num = parent.getLocation().x + (parent.getSize().x - shell.getSize().x >> 1);
			int num2 = parent.getLocation().y + (parent.getSize().y - shell.getSize().y >> 1);
			shell.setLocation(num, num2);
			shell.open();
			// This local event loop dispatches pending events and sleeps when none are queued. It
			// returns only once the shell is disposed.
			while (!shell.isDisposed())
			{
				if (!display.readAndDispatch())
				{
					display.sleep();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Shell GetShell(AboutDialog dialog)
		{
			return dialog.shell;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadHelpText()
		{
			// Each resource line is appended with a newline. Lines starting with $ lose the marker
			// and get a system-colour style range. Any exception ends reading silently and keeps
			// the text appended so far.
			try
			{
				BufferedReader bufferedReader = new BufferedReader(new InputStreamReader(Object.instancehelper_getClass(this).getResourceAsStream("/res/help")));
				while (true)
				{
					string text = bufferedReader.readLine();
					if (text == null)
					{
						break;
					}
					int charCount = helpText.getCharCount();
					if (text.StartsWith("$", System.StringComparison.Ordinal))
					{
						helpText.append(new StringBuffer().append(text.Substring(1)).append("\n").toString());
						// The range starts at the character count taken before the append and
						// spans text.Length characters, which is the stripped line plus its
						// newline. For example, "$Keys" appends "Keys\n" and styles those 5
						// characters.
						helpText.setStyleRange(new StyleRange(charCount, text.Length, Display.getCurrent().getSystemColor(9), null));
					}
					else
					{
						helpText.append(new StringBuffer().append(text).append("\n").toString());
					}
				}
				bufferedReader.close();
			}
			catch (Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadLogo(InputStream input)
		{
			// The target renderer copies the source's width and height, so the two pixel arrays
			// line up index for index when RenderTask passes them together.
			try
			{
				sourceImage = new SwtRenderer(input);
				targetImage = new SwtRenderer(sourceImage.getWidth(), sourceImage.getHeight(), false, 6393563);
				sourcePixels = sourceImage.getData();
				targetPixels = targetImage.getData();
				effect = new lr();
				effect.a(sourceImage.getWidth(), sourceImage.getHeight());
				// This first call uses the image centre, for example (75, 70) for a 150x140 logo,
				// and happens before the timer starts.
				effect.a(sourceImage.getWidth() >> 1, sourceImage.getHeight() >> 1, 10, 500, effect.d);
				renderTimer = new Timer();
				// Delay 0 and period 30 ms mean the first tick runs immediately, on the timer's
				// thread rather than the UI thread.
				renderTimer.schedule(new RenderTask(this, null), 0L, 30L);
			}
			catch (Exception ex)
			{
				// The failure is only printed and the dialog still opens; effect and timer stay
				// unset if the exception came before their creation.
				Throwable.instancehelper_printStackTrace(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateLogoCanvas()
		{
			GridData layoutData = new GridData
			{
				horizontalAlignment = 4,
				verticalAlignment = 4,
				heightHint = 146,
				widthHint = 156
			};
			logoCanvas = new Canvas(shell, 537133056);
			logoCanvas.setLayoutData(layoutData);
			logoCanvas.addMouseListener(this);
			logoCanvas.addMouseMoveListener(this);
			canvasGc = new GC(logoCanvas);
			LoadLogo(Object.instancehelper_getClass("").getResourceAsStream("/res/sign"));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateContents(Shell parent)
		{
			GridData layoutData = new GridData
			{
				horizontalIndent = 2,
				horizontalSpan = 2,
				horizontalAlignment = 4,
				verticalAlignment = 2,
				grabExcessHorizontalSpace = true
			};
			GridData gridData = new GridData
			{
				heightHint = 20,
				widthHint = 90
			};
			GridData layoutData3 = new GridData
			{
				horizontalAlignment = 3,
				grabExcessHorizontalSpace = false,
				verticalAlignment = 2
			};
			GridData layoutData4 = new GridData
			{
				horizontalAlignment = 4,
				grabExcessHorizontalSpace = true,
				grabExcessVerticalSpace = true,
				horizontalSpan = 2,
				verticalAlignment = 4
			};
			GridData layoutData5 = new GridData
			{
				horizontalAlignment = 4,
				grabExcessHorizontalSpace = true,
				grabExcessVerticalSpace = false,
				verticalAlignment = 4,
				verticalSpan = 3
			};
			GridData layoutData6 = new GridData
			{
				horizontalIndent = 5,
				horizontalAlignment = 4,
				grabExcessHorizontalSpace = false,
				grabExcessVerticalSpace = false,
				verticalAlignment = 4
			};
			// Widgets fill the two columns in creation order. infoLabel spans three rows of column
			// one, so the logo canvas and the version and suggestion links stack in column two.
			// The author line and help text each span both columns, and the manual and OK buttons
			// share the last row.
			GridLayout gridLayout = new GridLayout
			{
				numColumns = 2
			};
			shell = new Shell(parent, 67680);
			shell.setText(Localization.GetLocalizedString("ABOUT_FRAME_TITLE", "About & Help"));
			shell.setImage(new Image(Display.getCurrent(), Object.instancehelper_getClass(this).getResourceAsStream("/res/icon")));
			shell.setLayout(gridLayout);
			// ShowAndWait relies on this fixed size when centring the shell.
			shell.setSize(new Point(355, 400));
			infoLabel = new CLabel(shell, 0);
			infoLabel.setLayoutData(layoutData5);
			infoLabel.setText(Emulator.getInfoString());
			CreateLogoCanvas();
			checkVersionLink = new Link(shell, 0);
			checkVersionLink.setText(new StringBuffer().append("<a>").append(Localization.GetLocalizedString("ABOUT_CHACK_NEW_VER", "Check new version")).append("</a>").toString());
			checkVersionLink.setLayoutData(layoutData6);
			checkVersionLink.addSelectionListener(new aW(this));
			suggestionLink = new Link(shell, 0);
			suggestionLink.setText(new StringBuffer().append("<a>").append(Localization.GetLocalizedString("ABOUT_SUGGESTION", "Suggestions")).append("</a>").toString());
			suggestionLink.setLayoutData(layoutData6);
			suggestionLink.addSelectionListener(new bJ(this));
			authorLink = new Link(shell, 0);
			authorLink.setText(new StringBuffer().append(Localization.GetLocalizedString("ABOUT_AUTHOR", "Author")).append(": <a>J. Doe</a>  (c) 2006,2008").toString());
			authorLink.setLayoutData(layoutData);
			authorLink.addSelectionListener(new J(this));
			helpText = new StyledText(shell, 2562);
			helpText.setLayoutData(layoutData4);
			helpText.setFocus();
			helpText.setEditable(false);
			helpText.setIndent(5);
			manualButton = new Button(shell, 8388608);
			manualButton.setText(Localization.GetLocalizedString("ABOUT_ONLINE_MANUAL", "Online Manual"));
			manualButton.setLayoutData(gridData);
			manualButton.addSelectionListener(new ac(this));
			okButton = new Button(shell, 8388616);
			okButton.setText(Localization.GetLocalizedString("DIALOG_OK", "OK"));
			okButton.setLayoutData(layoutData3);
			// This reads back layoutData3 and adds hints to it. The earlier gridData object stays
			// with manualButton, so the buttons end up 90x20 and 70x20.
			gridData = (GridData)okButton.getLayoutData();
			gridData.heightHint = 20;
			gridData.widthHint = 70;
			okButton.addSelectionListener(new SelectionDisposeListener(this));
			// This call must follow the creation of helpText, since LoadHelpText appends to that
			// widget.
			LoadHelpText();
		}

		public void mouseDoubleClick(MouseEvent me)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void mouseDown(MouseEvent me)
		{
			// This repeats the start-up call from LoadLogo but at the click point, with 5 and 500.
			// Mouse moves use 50 instead of 500. Both handlers need effect to have been set by
			// LoadLogo.
			effect.a(me.x, me.y, 5, 500, effect.d);
		}

		public void mouseUp(MouseEvent me)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void mouseMove(MouseEvent me)
		{
			effect.a(me.x, me.y, 5, 50, effect.d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static lr GetEffect(AboutDialog dialog)
		{
			return dialog.effect;
		}
	}
}
