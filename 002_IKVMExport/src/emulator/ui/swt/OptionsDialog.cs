/*
 * Holds the emulator's persisted settings and shows them in a tabbed SWT options window. The
 * constructor reads property.txt under Emulator.getAbsolutePath() into instance fields and the
 * shared EmulatorState, then turns the proxy settings into Java system properties. ShowDialog
 * later builds every widget from those values and runs a modal event loop until the window is
 * disposed. CollectSettings copies widget values back into the fields, EmulatorState,
 * DeviceProfiles and KeyCodeTable, and saveProperties writes them to the same file under the same
 * keys loadProperties reads. Key bindings pass through the static keyBindings array, indexed 0 to
 * 18, which the key map tab and CollectSettings share.
 */
namespace emulator.ui.swt
{
	using StringComparison = System.StringComparison;

	using emulator;
	using emulator.graphics2D;
	using emulator.graphics2D.awt;
	using emulator.graphics2D.swt;

	using java.io;
	using java.lang;
	using java.nio.charset;
	using java.util;
	using java.net;

	using org.eclipse.swt.layout;
	using org.eclipse.swt.widgets;
	using org.eclipse.swt.custom;
	using org.eclipse.swt.graphics;

	/// <summary>
	/// One instance holds two kinds of state. The stored settings are the string and int fields,
	/// and they are valid from construction onward. The widget tree is every other instance field;
	/// those fields stay null until ShowDialog calls CreateShell and refer to disposed widgets
	/// after the window closes.
	/// </summary>
	public sealed class OptionsDialog : object, IProperty
	{
		/// <summary>
		/// Static, so every instance shares it. ShowDialog sets it from the parent shell and
		/// CreateFontCombo reads it, so it must be assigned before any widget is built.
		/// </summary>
		private static Display display;

		/// <summary>
		/// Top-level options window. It is null until CreateShell runs, and GetOptionsShell hands
		/// it to other code in the assembly.
		/// </summary>
		private Shell shell;

		private Combo deviceCombo;

		private CLabel deviceLabel;

		private CLabel encodingLabel;

		private Combo encodingCombo;

		private CLabel rmsFolderLabel;

		private Group customPropertiesGroup;

		private Text rmsFolderText;

		private Button browseRmsButton;

		private CLabel screenWidthLabel;

		private Text screenWidthText;

		private CLabel screenHeightLabel;

		private Text screenHeightText;

		private CLabel customLskLabel;

		private Text customLskText;

		private CLabel customRskLabel;

		private Text customRskText;

		private CLabel customFireLabel;

		private Text customFireText;

		private CLabel customUpLabel;

		private Text customUpText;

		private CLabel customDownLabel;

		private Text customDownText;

		private CLabel customLeftLabel;

		private Text customLeftText;

		private CLabel customRightLabel;

		private Text customRightText;

		private Composite buttonComposite;

		private Button okButton;

		private Button cancelButton;

		private Scale fpsScale;

		private CLabel fpsLabel;

		private CTabFolder tabFolder;

		private Composite customTab;

		private Composite keyMapTab;

		private CLabel keyMapLskLabel;

		/// <summary>
		/// The key map text fields are read-only. Each one's text names the key bound to one slot,
		/// and StoreKeyBindings copies these texts into keyBindings.
		/// </summary>
		private Text keyMapLskText;

		private CLabel keyMapRskLabel;

		private Text keyMapRskText;

		private CLabel padLeftKeyLabel;

		private Text padLeftKeyText;

		private CLabel padRightKeyLabel;

		private Text padRightKeyText;

		private CLabel padUpKeyLabel;

		private Text padUpKeyText;

		private CLabel padDownKeyLabel;

		private Text padDownKeyText;

		private CLabel padMiddleKeyLabel;

		private Text padMiddleKeyText;

		private CLabel num1KeyLabel;

		private Text num1KeyText;

		private CLabel num2KeyLabel;

		private Text num2KeyText;

		private CLabel num3KeyLabel;

		private Text num3KeyText;

		private CLabel num4KeyLabel;

		private Text num4KeyText;

		private CLabel num5KeyLabel;

		private Text num5KeyText;

		private CLabel num6KeyLabel;

		private Text num6KeyText;

		private CLabel num7KeyLabel;

		private Text num7KeyText;

		private CLabel num8KeyLabel;

		private Text num8KeyText;

		private CLabel num9KeyLabel;

		private Text num9KeyText;

		private CLabel num0KeyLabel;

		private Text num0KeyText;

		private CLabel keyStarLabel;

		private Text keyStarText;

		private CLabel keyHashLabel;

		private Text keyHashText;

		/// <summary>
		/// CollectSettings compares this checkbox with EmulatorState.enableKeyCache. Only a change
		/// clears KeyCodeTable.eda before the new value is stored.
		/// </summary>
		private Button keyCacheCheck;

		private Button releasedImgCheck;

		private Button autoGenJadCheck;

		private Button trackNewCheck;

		private Button trackMethodCheck;

		private Composite systemTab;

		private Composite coreApiTab;

		private Group coreApiGroup;

		private Group systemGroup;

		private Button vibrationCheck;

		private Button keyRepeatCheck;

		private Button ignoreFullScreenCheck;

		/// <summary>
		/// Only a change of this checkbox against EmulatorState.associateWithJar makes
		/// CollectSettings call SetJarAssociation, so unchanged state never repeats the native
		/// calls.
		/// </summary>
		private Button associateJarCheck;

		private Button rightClickMenuCheck;

		private Button xrayOverlapCheck;

		private Button xrayClipCheck;

		private Button infoColorHexCheck;

		private Composite sysFontTab;

		private CLabel defaultFontLabel;

		private Combo fontCombo;

		private CLabel largeSizeLabel;

		private Spinner largeSizeSpinner;

		private Canvas largePreviewCanvas;

		private CLabel mediumSizeLabel;

		private Spinner mediumSizeSpinner;

		private Canvas mediumPreviewCanvas;

		private CLabel smallSizeLabel;

		private Spinner smallSizeSpinner;

		private Canvas smallPreviewCanvas;

		private CLabel testTextLabel;

		private Text testText;

		/// <summary>
		/// Device name as loaded or as last collected. GetDeviceFolderName uses it for the RMS
		/// subfolder name, and setCustomProperties compares it against Emulator.deviceName.
		/// </summary>
		private string deviceName;

		private string defaultFontName;

		/// <summary>
		/// RMS root as typed, for example "/rms". A leading dot or slash makes it relative to
		/// Emulator.getAbsolutePath() when getRmsFolderPath resolves it.
		/// </summary>
		private string rmsFolder;

		/// <summary>
		/// Screen width and height are kept as trimmed strings, exactly as entered or loaded. They
		/// are written to property.txt and passed to DeviceProfiles without ever being parsed, and
		/// they form part of the RMS subfolder name.
		/// </summary>
		private string screenWidth;

		private string screenHeight;

		/// <summary>
		/// The seven custom key codes are stored as text. When property.txt is missing the defaults
		/// are "-6", "-7", "-5", "-1", "-2", "-3" and "-4", in field order. DeviceProfiles receives
		/// them under KEY_S1, KEY_S2, KEY_FIRE, KEY_UP, KEY_DOWN, KEY_LEFT and KEY_RIGHT.
		/// </summary>
		private string keyLsoft;

		private string keyRsoft;

		private string keyFire;

		private string keyUp;

		private string keyDown;

		private string keyLeft;

		private string keyRight;

		/// <summary>
		/// Point sizes for the small, medium and large spinners. They default to 12, 14 and 16 when
		/// property.txt cannot be read.
		/// </summary>
		private int fontSmallSize;

		private int fontMediumSize;

		private int fontLargeSize;

		private CLabel controllerLabel;

		/// <summary>
		/// Item 0 is always "Keyboard", and item n + 1 is gamepad n, as RefreshControllerList fills
		/// it. UpdateKeyMap relies on this offset.
		/// </summary>
		private Combo controllerCombo;

		private Button refreshButton;

		/// <summary>
		/// Static, so shared across instances, with 19 slots. Slots 0 to 9 are the digit keys, 10
		/// star, 11 pound, 12 up, 13 down, 14 left, 15 right, 16 middle, 17 left soft and 18 right
		/// soft. saveProperties uses the same indexes with KeyCodeTable.iuz.
		/// </summary>
		private static string[] keyBindings;

		/// <summary>
		/// Off-screen images drawn by UpdatePreviews and returned by the Get*PreviewImage
		/// accessors. Each update replaces them, and ShowDialog sets them to null once its event
		/// loop ends.
		/// </summary>
		private IImage largePreviewImage;

		private IImage mediumPreviewImage;

		private IImage smallPreviewImage;

		private Composite recordsTab;

		/// <summary>
		/// Holds one row per record file found by RefreshRecordList. Rows are reused across
		/// refreshes rather than recreated.
		/// </summary>
		private Table recordsTable;

		private CLabel recordsLabel;

		private Button clearRecordsButton;

		private Button selectAllButton;

		private Composite networkTab;

		private Group proxyGroup;

		private CLabel proxyTypeLabel;

		/// <summary>
		/// The item index equals EmulatorState.proxyType: 0 none, 1 HTTP, 2 SOCKS, in the order
		/// CreateProxyTypeCombo adds the items.
		/// </summary>
		private Combo proxyTypeCombo;

		private CLabel proxyHostLabel;

		private Text proxyHostText;

		private CLabel proxyPortLabel;

		private CLabel proxySpacerLabel;

		private Text proxyPortText;

		private CLabel proxyUserLabel;

		private Text proxyUserText;

		private CLabel proxyPassLabel;

		/// <summary>
		/// CollectSettings reads this field without Trim, unlike every other text field, so any
		/// spaces around the password are kept.
		/// </summary>
		private Text proxyPassText;

		private CLabel proxyDomainLabel;

		private Text proxyDomainText;

		private Button connectButton;

		public static void ResetStaticState()
		{
		}

		/// <summary>
		/// This helper and the other internal static helpers in this class are pass-throughs that
		/// let other code in the assembly reach a given dialog's private members. They add no
		/// checks, so a widget getter called before ShowDialog has built the window returns null.
		/// </summary>
		internal static string ReadRmsFolder(OptionsDialog dialog)
		{
			// Goes through the RMS text box, so the widgets must already exist. As a side effect
			// it creates the folder and the device subfolder when they are missing.
			return dialog.ResolveRmsFolder();
		}

		internal static Table GetRecordsTable(OptionsDialog dialog)
		{
			return dialog.recordsTable;
		}

		internal static void InvokeRefreshRecordList(OptionsDialog dialog)
		{
			dialog.RefreshRecordList();
		}

		internal static IImage GetLargePreviewImage(OptionsDialog dialog)
		{
			return dialog.largePreviewImage;
		}

		internal static void InvokeUpdatePreviews(OptionsDialog dialog, int flags)
		{
			// flags is the bit mask UpdatePreviews reads: 1 large, 2 medium, 4 small.
			dialog.UpdatePreviews(flags);
		}

		internal static string[] GetKeyBindings()
		{
			// Returns the shared array itself rather than a copy. A caller writing into it changes
			// what UpdateKeyMap shows and what CollectSettings applies.
			return OptionsDialog.keyBindings;
		}

		internal static Combo GetControllerCombo(OptionsDialog dialog)
		{
			return dialog.controllerCombo;
		}

		internal static Text GetNum9KeyText(OptionsDialog dialog)
		{
			return dialog.num9KeyText;
		}

		internal static Text GetKeyMapLskText(OptionsDialog dialog)
		{
			return dialog.keyMapLskText;
		}

		internal static void InvokeRefreshControllerList(OptionsDialog dialog)
		{
			dialog.RefreshControllerList();
		}

		internal static Text GetNum5KeyText(OptionsDialog dialog)
		{
			return dialog.num5KeyText;
		}

		internal static Text GetKeyHashText(OptionsDialog dialog)
		{
			return dialog.keyHashText;
		}

		internal static Text GetKeyMapRskText(OptionsDialog dialog)
		{
			return dialog.keyMapRskText;
		}

		internal static Text GetPadRightKeyText(OptionsDialog dialog)
		{
			return dialog.padRightKeyText;
		}

		internal static Shell GetOptionsShell(OptionsDialog dialog)
		{
			return dialog.shell;
		}

		internal static void InvokeCollectSettings(OptionsDialog dialog)
		{
			dialog.CollectSettings();
		}

		/// <summary>
		/// Writes every persisted setting to property.txt, mixing this instance's fields (device,
		/// font, RMS folder, custom properties) with shared EmulatorState, EmulatorScreen and
		/// KeyCodeTable values. Key names must match those loadProperties reads, or the value is
		/// lost on the next start. Any exception that is not a Java Error, such as a failing file
		/// open, is swallowed and the method returns normally, so a failed save is silent.
		/// </summary>
		public void saveProperties()
		{
			try
			{
				// Opening a FileOutputStream on the path truncates any existing file, so the whole
				// file is rewritten on every save.
				FileOutputStream fileOutputStream = new FileOutputStream(new StringBuffer().append(Emulator.getAbsolutePath()).append("/property.txt").toString());
				SortedProperties properties;
				(properties = new SortedProperties(this, null)).setProperty("Device", this.deviceName);
				properties.setProperty("DefaultFont", this.defaultFontName);
				properties.setProperty("RMSFolder", this.rmsFolder);
				// Numbers and booleans are stored as their String.valueOf text, so 12 becomes "12"
				// and true becomes "true". loadProperties parses them back with Integer.parseInt
				// and Boolean.valueOf.
				properties.setProperty("FontSmallSize", String.valueOf(this.fontSmallSize));
				properties.setProperty("FontMediumSize", String.valueOf(this.fontMediumSize));
				properties.setProperty("FontLargeSize", String.valueOf(this.fontLargeSize));
				properties.setProperty("SCREEN_WIDTH", this.screenWidth);
				properties.setProperty("SCREEN_HEIGHT", this.screenHeight);
				properties.setProperty("KEY_LSOFT", this.keyLsoft);
				properties.setProperty("KEY_RSOFT", this.keyRsoft);
				properties.setProperty("KEY_FIRE", this.keyFire);
				properties.setProperty("KEY_UP", this.keyUp);
				properties.setProperty("KEY_DOWN", this.keyDown);
				properties.setProperty("KEY_LEFT", this.keyLeft);
				properties.setProperty("KEY_RIGHT", this.keyRight);
				// The 2D engine index is stored as a name: 0 is written "SWT" and any other value
				// "AWT". loadProperties maps "SWT" in any case back to 0 and everything else to 1,
				// so the pair round-trips.
				properties.setProperty("2D_Graphics_Enginge", EmulatorState.graphics2DEngine != 0 ? "AWT" : "SWT");
				properties.setProperty("AlwaysOnTop", String.valueOf(EmulatorState.alwaysOnTop));
				properties.setProperty("CanvasScale", String.valueOf(EmulatorState.canvasScale));
				properties.setProperty("FrameRate", String.valueOf(EmulatorState.frameRate));
				// The 3D engine is written "WGL" for 0 and "LWJ" otherwise. loadProperties reads
				// "WGL" in any case as 0 and anything else as 1.
				properties.setProperty("3D_Graphics_Enginge", EmulatorState.graphics3DEngine != 0 ? "LWJ" : "WGL");
				// Slots 0 to 18 follow the keyBindings layout. Each value is the text
				// KeyCodeTable.iuz returns for that slot, and loadProperties passes the same text
				// through KeyCodeTable.b and KeyCodeTable.a under the same index.
				properties.setProperty("MAP_KEY_NUM_0", KeyCodeTable.iuz(0));
				properties.setProperty("MAP_KEY_NUM_1", KeyCodeTable.iuz(1));
				properties.setProperty("MAP_KEY_NUM_2", KeyCodeTable.iuz(2));
				properties.setProperty("MAP_KEY_NUM_3", KeyCodeTable.iuz(3));
				properties.setProperty("MAP_KEY_NUM_4", KeyCodeTable.iuz(4));
				properties.setProperty("MAP_KEY_NUM_5", KeyCodeTable.iuz(5));
				properties.setProperty("MAP_KEY_NUM_6", KeyCodeTable.iuz(6));
				properties.setProperty("MAP_KEY_NUM_7", KeyCodeTable.iuz(7));
				properties.setProperty("MAP_KEY_NUM_8", KeyCodeTable.iuz(8));
				properties.setProperty("MAP_KEY_NUM_9", KeyCodeTable.iuz(9));
				properties.setProperty("MAP_KEY_STAR", KeyCodeTable.iuz(10));
				properties.setProperty("MAP_KEY_POUND", KeyCodeTable.iuz(11));
				properties.setProperty("MAP_KEY_UP", KeyCodeTable.iuz(12));
				properties.setProperty("MAP_KEY_DOWN", KeyCodeTable.iuz(13));
				properties.setProperty("MAP_KEY_LEFT", KeyCodeTable.iuz(14));
				properties.setProperty("MAP_KEY_RIGHT", KeyCodeTable.iuz(15));
				properties.setProperty("MAP_KEY_MIDDLE", KeyCodeTable.iuz(16));
				properties.setProperty("MAP_KEY_LSOFT", KeyCodeTable.iuz(17));
				properties.setProperty("MAP_KEY_RSOFT", KeyCodeTable.iuz(18));
				properties.setProperty("EnableKeyCache", String.valueOf(EmulatorState.enableKeyCache));
				properties.setProperty("EnableVibration", String.valueOf(EmulatorState.enableVibration));
				properties.setProperty("EnableKeyRepeat", String.valueOf(EmulatorState.enableKeyRepeat));
				properties.setProperty("IgnoreFullScreenMode", String.valueOf(EmulatorState.ignoreFullScreenMode));
				properties.setProperty("AssociateWithJar", String.valueOf(EmulatorState.associateWithJar));
				properties.setProperty("RightClickMenu", String.valueOf(EmulatorState.rightClickMenu));
				properties.setProperty("XRayOverLapScreen", String.valueOf(EmulatorState.xRayOverlapScreen));
				properties.setProperty("XRayShowClipBorder", String.valueOf(EmulatorState.xRayShowClipBorder));
				properties.setProperty("InfoColorHex", String.valueOf(EmulatorState.infoColorHex));
				properties.setProperty("RecordReleasedImg", String.valueOf(EmulatorState.recordReleasedImg));
				properties.setProperty("AutoGenJad", String.valueOf(EmulatorState.autoGenJad));
				properties.setProperty("EnableNewTrack", String.valueOf(EmulatorState.enableNewTrack));
				properties.setProperty("EnableMethodTrack", String.valueOf(EmulatorState.enableMethodTrack));
				properties.setProperty("LocationX", String.valueOf(EmulatorScreen.locationX));
				properties.setProperty("LocationY", String.valueOf(EmulatorScreen.locationY));
				properties.setProperty("FileEncoding", EmulatorState.fileEncoding);
				properties.setProperty("RecordKeys", String.valueOf(EmulatorState.recordKeys));
				// Exactly five MRU entries are written, keyed MRUList0 to MRUList4, matching the
				// loop in loadProperties. EmulatorState.mruList needs at least five slots or this
				// loop throws, ending the save early.
				for (int index = 0; index < 5; index++)
				{
					properties.setProperty(new StringBuffer().append("MRUList").append(index).toString(), EmulatorState.mruList[index]);
				}
				properties.setProperty("ProxyType", String.valueOf(EmulatorState.proxyType));
				properties.setProperty("ProxyHost", EmulatorState.proxyHost);
				properties.setProperty("ProxyPort", EmulatorState.proxyPort);
				properties.setProperty("ProxyUsername", EmulatorState.proxyUsername);
				properties.setProperty("ProxyPassword", EmulatorState.proxyPassword);
				properties.setProperty("ProxyDomain", EmulatorState.proxyDomain);
				// store writes the comment as a header line, followed by one key=value line per
				// property.
				properties.store(fileOutputStream, "KEmulator properties");
				fileOutputStream.close();
			}
			catch (global::System.Exception ex) when (!(ex is Error))
			{
			}
		}

		internal static Text GetKeyStarText(OptionsDialog dialog)
		{
			return dialog.keyStarText;
		}

		/// <summary>
		/// Only loads settings and installs the proxy configuration. No widget exists until
		/// ShowDialog, which is why every widget field starts out null here.
		/// </summary>
		public OptionsDialog()
		{
			this.shell = null;
			this.deviceCombo = null;
			this.deviceLabel = null;
			this.encodingLabel = null;
			this.encodingCombo = null;
			this.rmsFolderLabel = null;
			this.customPropertiesGroup = null;
			this.rmsFolderText = null;
			this.browseRmsButton = null;
			this.screenWidthLabel = null;
			this.screenWidthText = null;
			this.screenHeightLabel = null;
			this.screenHeightText = null;
			this.customLskLabel = null;
			this.customLskText = null;
			this.customRskLabel = null;
			this.customRskText = null;
			this.customFireLabel = null;
			this.customFireText = null;
			this.customUpLabel = null;
			this.customUpText = null;
			this.customDownLabel = null;
			this.customDownText = null;
			this.customLeftLabel = null;
			this.customLeftText = null;
			this.customRightLabel = null;
			this.customRightText = null;
			this.buttonComposite = null;
			this.okButton = null;
			this.cancelButton = null;
			this.fpsScale = null;
			this.fpsLabel = null;
			this.tabFolder = null;
			this.customTab = null;
			this.keyMapTab = null;
			this.keyMapLskLabel = null;
			this.keyMapLskText = null;
			this.keyMapRskLabel = null;
			this.keyMapRskText = null;
			this.padLeftKeyLabel = null;
			this.padLeftKeyText = null;
			this.padRightKeyLabel = null;
			this.padRightKeyText = null;
			this.padUpKeyLabel = null;
			this.padUpKeyText = null;
			this.padDownKeyLabel = null;
			this.padDownKeyText = null;
			this.padMiddleKeyLabel = null;
			this.padMiddleKeyText = null;
			this.num1KeyLabel = null;
			this.num1KeyText = null;
			this.num2KeyLabel = null;
			this.num2KeyText = null;
			this.num3KeyLabel = null;
			this.num3KeyText = null;
			this.num4KeyLabel = null;
			this.num4KeyText = null;
			this.num5KeyLabel = null;
			this.num5KeyText = null;
			this.num6KeyLabel = null;
			this.num6KeyText = null;
			this.num7KeyLabel = null;
			this.num7KeyText = null;
			this.num8KeyLabel = null;
			this.num8KeyText = null;
			this.num9KeyLabel = null;
			this.num9KeyText = null;
			this.num0KeyLabel = null;
			this.num0KeyText = null;
			this.keyStarLabel = null;
			this.keyStarText = null;
			this.keyHashLabel = null;
			this.keyHashText = null;
			this.keyCacheCheck = null;
			this.releasedImgCheck = null;
			this.autoGenJadCheck = null;
			this.trackNewCheck = null;
			this.trackMethodCheck = null;
			this.systemTab = null;
			this.coreApiTab = null;
			this.coreApiGroup = null;
			this.systemGroup = null;
			this.vibrationCheck = null;
			this.keyRepeatCheck = null;
			this.ignoreFullScreenCheck = null;
			this.associateJarCheck = null;
			this.rightClickMenuCheck = null;
			this.xrayOverlapCheck = null;
			this.xrayClipCheck = null;
			this.infoColorHexCheck = null;
			this.sysFontTab = null;
			this.defaultFontLabel = null;
			this.fontCombo = null;
			this.largeSizeLabel = null;
			this.largeSizeSpinner = null;
			this.largePreviewCanvas = null;
			this.mediumSizeLabel = null;
			this.mediumSizeSpinner = null;
			this.mediumPreviewCanvas = null;
			this.smallSizeLabel = null;
			this.smallSizeSpinner = null;
			this.smallPreviewCanvas = null;
			this.testTextLabel = null;
			this.testText = null;
			this.controllerLabel = null;
			this.controllerCombo = null;
			this.refreshButton = null;
			this.recordsTab = null;
			this.recordsTable = null;
			this.recordsLabel = null;
			this.clearRecordsButton = null;
			this.selectAllButton = null;
			this.networkTab = null;
			this.proxyGroup = null;
			this.proxyTypeLabel = null;
			this.proxyTypeCombo = null;
			this.proxyHostLabel = null;
			this.proxyHostText = null;
			this.proxyPortLabel = null;
			this.proxySpacerLabel = null;
			this.proxyPortText = null;
			this.proxyUserLabel = null;
			this.proxyUserText = null;
			this.proxyPassLabel = null;
			this.proxyPassText = null;
			this.proxyDomainLabel = null;
			this.proxyDomainText = null;
			this.connectButton = null;
			// Order matters: ApplyProxySettings reads the EmulatorState proxy fields that
			// loadProperties has just filled, or reset to empty strings and type 0 when loading
			// failed.
			this.loadProperties();
			this.ApplyProxySettings();
		}

		public string getDefaultFontName()
		{
			return this.defaultFontName;
		}

		internal static Button GetConnectButton(OptionsDialog dialog)
		{
			return dialog.connectButton;
		}

		internal static Combo GetProxyTypeCombo(OptionsDialog dialog)
		{
			return dialog.proxyTypeCombo;
		}

		internal static void InvokeClearProxyProperties(OptionsDialog dialog)
		{
			OptionsDialog.ClearProxyProperties();
		}

		internal static Text GetProxyHostText(OptionsDialog dialog)
		{
			return dialog.proxyHostText;
		}

		internal static Text GetProxyPortText(OptionsDialog dialog)
		{
			return dialog.proxyPortText;
		}

		internal static Text GetProxyUserText(OptionsDialog dialog)
		{
			return dialog.proxyUserText;
		}

		internal static Text GetProxyPassText(OptionsDialog dialog)
		{
			return dialog.proxyPassText;
		}

		internal static Text GetProxyDomainText(OptionsDialog dialog)
		{
			return dialog.proxyDomainText;
		}

		internal static Text GetNum1KeyText(OptionsDialog dialog)
		{
			return dialog.num1KeyText;
		}

		internal static Text GetPadMiddleKeyText(OptionsDialog dialog)
		{
			return dialog.padMiddleKeyText;
		}

		internal static Text GetNum7KeyText(OptionsDialog dialog)
		{
			return dialog.num7KeyText;
		}

		internal static void InvokeTestProxy(OptionsDialog dialog)
		{
			dialog.TestProxy();
		}

		internal static Text GetRmsFolderText(OptionsDialog dialog)
		{
			return dialog.rmsFolderText;
		}

		internal static IImage GetMediumPreviewImage(OptionsDialog dialog)
		{
			return dialog.mediumPreviewImage;
		}

		internal static void InvokeUpdateKeyMap(OptionsDialog dialog)
		{
			dialog.UpdateKeyMap();
		}

		/// <summary>
		/// Builds the window over parent, centres it and blocks in an SWT event loop until the
		/// shell is disposed, so the caller resumes only after the window closes.
		/// </summary>
		public void ShowDialog(Shell parent)
		{
			// Must come before CreateShell, because CreateFontCombo reads the static display while
			// the tabs are built.
			OptionsDialog.display = parent.getDisplay();
			this.CreateShell(parent);
			// pack computes the natural size. The width is then forced to 320 while the packed
			// height is kept.
			this.shell.pack();
			this.shell.setSize(320, this.shell.getSize().y);
			// Centres on the parent: x = parentX + ((parentWidth - 320) >> 1), since subtraction
			// binds before the shift. A parent at 100 with width 800 gives 100 + (480 >> 1) = 340.
			// A parent narrower than the dialog gives a negative offset, placing the dialog partly
			// left of it. Y is computed the same way from the heights.
			this.shell.setLocation(parent.getLocation().x + (parent.getSize().x - this.shell.getSize().x >> 1), parent.getLocation().y + (parent.getSize().y - this.shell.getSize().y >> 1));
			this.shell.open();
			// Standard SWT loop: dispatch pending events, and sleep when there are none, until
			// some handler disposes the shell.
			while (!this.shell.isDisposed())
			{
				if (!OptionsDialog.display.readAndDispatch())
				{
					OptionsDialog.display.sleep();
				}
			}
			// Once the window is gone, the preview images are released so this instance no longer
			// references them.
			this.largePreviewImage = null;
			this.mediumPreviewImage = null;
			this.smallPreviewImage = null;
		}

		internal static Text GetNum4KeyText(OptionsDialog dialog)
		{
			return dialog.num4KeyText;
		}

		internal static Text GetNum8KeyText(OptionsDialog dialog)
		{
			return dialog.num8KeyText;
		}

		internal static Text GetNum6KeyText(OptionsDialog dialog)
		{
			return dialog.num6KeyText;
		}

		internal static Text GetNum2KeyText(OptionsDialog dialog)
		{
			return dialog.num2KeyText;
		}

		internal static Text GetNum0KeyText(OptionsDialog dialog)
		{
			return dialog.num0KeyText;
		}

		internal static Text GetNum3KeyText(OptionsDialog dialog)
		{
			return dialog.num3KeyText;
		}

		internal static Text GetPadLeftKeyText(OptionsDialog dialog)
		{
			return dialog.padLeftKeyText;
		}

		internal static Text GetPadUpKeyText(OptionsDialog dialog)
		{
			return dialog.padUpKeyText;
		}

		internal static Text GetPadDownKeyText(OptionsDialog dialog)
		{
			return dialog.padDownKeyText;
		}

		internal static Scale GetFpsScale(OptionsDialog dialog)
		{
			return dialog.fpsScale;
		}

		internal static CLabel GetFpsLabel(OptionsDialog dialog)
		{
			return dialog.fpsLabel;
		}

		/// <summary>
		/// The item order fixes the index mapping shared by EmulatorState.proxyType,
		/// CollectSettings and ApplyProxySettings, so a new type has to be appended, not inserted.
		/// </summary>
		private void CreateProxyTypeCombo()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalAlignment = 4;
			gridData.grabExcessHorizontalSpace = true;
			// Spans two of the proxy group's four columns, to the right of the type label.
			gridData.horizontalSpan = 2;
			gridData.verticalAlignment = 2;
			this.proxyTypeCombo = new Combo(this.proxyGroup, 8);
			this.proxyTypeCombo.setLayoutData(gridData);
			this.proxyTypeCombo.add("None Proxy");
			this.proxyTypeCombo.add("HTTP Proxy");
			this.proxyTypeCombo.add("Socks5 Proxy");
		}

		/// <summary>
		/// Removes every system property ApplyProxySettings can set, so a new configuration never
		/// inherits a host or port from the previous proxy type. It changes process-wide state and
		/// leaves the default Authenticator as it is.
		/// </summary>
		private static void ClearProxyProperties()
		{
			java.lang.System.getProperties().remove("http.proxyHost");
			java.lang.System.getProperties().remove("http.proxyPort");
			java.lang.System.getProperties().remove("http.auth.ntlm.domain");
			java.lang.System.getProperties().remove("socksProxyHost");
			java.lang.System.getProperties().remove("socksProxyPort");
		}

		/// <summary>
		/// Checks only that a host was typed and reports the result in a message box. No connection
		/// is attempted in either branch.
		/// </summary>
		private void TestProxy()
		{
			Emulator.getEmulator().getScreen();
			// Emulation is suspended while the modal message box is open and resumed through the
			// screen object afterwards, on both branches.
			EmulatorScreen.Suspend();
			MessageBox messageBox;
			// Because of Trim, a host made only of spaces counts as empty.
			if (this.proxyHostText.getText().Trim().Length < 1)
			{
				(messageBox = new MessageBox(this.shell)).setText(Localization.GetLocalizedString("OPTION_NETWORK_PROXY_TEST", "Proxy Test"));
				messageBox.setMessage(Localization.GetLocalizedString("OPTION_NETWORK_PROXY_EMPTY", "Empty proxy host!"));
				messageBox.open();
			}
			else
			{
				(messageBox = new MessageBox(this.shell)).setText(Localization.GetLocalizedString("OPTION_NETWORK_PROXY_TEST", "Proxy Test"));
				messageBox.setMessage(Localization.GetLocalizedString("OPTION_NETWORK_PROXY_UNIMP", "Proxy test is underimplemented!"));
				messageBox.open();
			}
			((EmulatorScreen)Emulator.getEmulator().getScreen()).Resume();
		}

		/// <summary>
		/// Turns EmulatorState.proxyType into Java networking system properties. Type 1 sets
		/// http.proxyHost and http.proxyPort, plus http.auth.ntlm.domain when a domain is given.
		/// Type 2 sets socksProxyHost and socksProxyPort. Type 0 leaves all of them cleared and
		/// returns before the authenticator step.
		/// </summary>
		private void ApplyProxySettings()
		{
			// Clearing first means switching from HTTP to SOCKS, or to none, leaves no earlier
			// host or port behind.
			OptionsDialog.ClearProxyProperties();
			int proxyType = EmulatorState.proxyType;
			if (proxyType == 0)
			{
				return;
			}
			if (proxyType == 1)
			{
				java.lang.System.setProperty("http.proxyHost", EmulatorState.proxyHost);
				java.lang.System.setProperty("http.proxyPort", EmulatorState.proxyPort);
				// An empty domain leaves the NTLM domain property unset, since it was just removed
				// above.
				if (EmulatorState.proxyDomain.Length > 0)
				{
					java.lang.System.setProperty("http.auth.ntlm.domain", EmulatorState.proxyDomain);
				}
			}
			else if (proxyType == 2)
			{
				java.lang.System.setProperty("socksProxyHost", EmulatorState.proxyHost);
				java.lang.System.setProperty("socksProxyPort", EmulatorState.proxyPort);
			}
			// Installs a process-wide default Authenticator built with the stored username and
			// password. Every type except 0 reaches this line.
			Authenticator.setDefault(new ProxyAuthenticator(this, EmulatorState.proxyUsername, EmulatorState.proxyPassword));
		}

		/// <summary>
		/// Draws the test text into an off-screen image for each preview selected in flags: bit 1
		/// large, bit 2 medium, bit 4 small. For example, flags 6 redraws medium and small but
		/// leaves the large image as it was. Each image takes the font name from the combo and the
		/// size from the matching spinner.
		/// </summary>
		private void UpdatePreviews(int flags)
		{
			// Nothing is drawn while the shell is hidden, so calls made while the widgets are
			// still being built, before open, have no effect.
			if (!this.shell.isVisible())
			{
				return;
			}
			// Holds the text-image object built for the current 2D engine. It is cast to IFont
			// below, so both SwtTextImage and AwtTextImage have to implement IFont or the cast
			// throws.
			object font = null;
			if ((flags & 1) != 0)
			{
				// Engine 0 uses the SWT text image and engine 1 the AWT one. Each is built from
				// the combo's font name, the large spinner's size and 0 as the third argument.
				if (EmulatorState.graphics2DEngine == 0)
				{
					font = new SwtTextImage(this.fontCombo.getText(), this.largeSizeSpinner.getSelection(), 0);
				}
				else if (EmulatorState.graphics2DEngine == 1)
				{
					font = new AwtTextImage(this.fontCombo.getText(), this.largeSizeSpinner.getSelection(), 0);
				}
				// The canvas size at call time fixes the image size, so after a resize the preview
				// needs another UpdatePreviews call to fill the new area.
				int x = this.largePreviewCanvas.getSize().x;
				int y = this.largePreviewCanvas.getSize().y;
				// Each call creates a fresh image and replaces the previous reference in
				// largePreviewImage.
				this.largePreviewImage = Emulator.getEmulator().newImage(x, y, false, 0);
				IGraphics2D graphics = this.largePreviewImage.createGraphics();
				graphics.setColor(65280, false);
				graphics.setFont((IFont)font);
				// The text starts at x = 1 and at y = half the canvas height, so a 40-pixel-high
				// canvas draws at y = 20.
				graphics.drawString(this.testText.getText(), 1, y >> 1);
				// redraw only schedules a paint event for the canvas. The painting happens later,
				// when the event loop dispatches it.
				this.largePreviewCanvas.redraw();
			}
			// Same steps as the large preview, but with the medium spinner, canvas and image
			// field.
			if ((flags & 2) != 0)
			{
				if (EmulatorState.graphics2DEngine == 0)
				{
					font = new SwtTextImage(this.fontCombo.getText(), this.mediumSizeSpinner.getSelection(), 0);
				}
				else if (EmulatorState.graphics2DEngine == 1)
				{
					font = new AwtTextImage(this.fontCombo.getText(), this.mediumSizeSpinner.getSelection(), 0);
				}
				int x = this.mediumPreviewCanvas.getSize().x;
				int y = this.mediumPreviewCanvas.getSize().y;
				this.mediumPreviewImage = Emulator.getEmulator().newImage(x, y, false, 0);
				IGraphics2D graphics = this.mediumPreviewImage.createGraphics();
				graphics.setColor(65280, false);
				graphics.setFont((IFont)font);
				graphics.drawString(this.testText.getText(), 1, y >> 1);
				this.mediumPreviewCanvas.redraw();
			}
			// Same steps again, with the small spinner, canvas and image field.
			if ((flags & 4) != 0)
			{
				if (EmulatorState.graphics2DEngine == 0)
				{
					font = new SwtTextImage(this.fontCombo.getText(), this.smallSizeSpinner.getSelection(), 0);
				}
				else if (EmulatorState.graphics2DEngine == 1)
				{
					font = new AwtTextImage(this.fontCombo.getText(), this.smallSizeSpinner.getSelection(), 0);
				}
				int x = this.smallPreviewCanvas.getSize().x;
				int y = this.smallPreviewCanvas.getSize().y;
				this.smallPreviewImage = Emulator.getEmulator().newImage(x, y, false, 0);
				IGraphics2D graphics = this.smallPreviewImage.createGraphics();
				graphics.setColor(65280, false);
				graphics.setFont((IFont)font);
				graphics.drawString(this.testText.getText(), 1, y >> 1);
				this.smallPreviewCanvas.redraw();
			}
		}

		/// <summary>
		/// Copies every widget value back into the instance fields and shared state, and applies
		/// side effects. Texts are trimmed except the proxy password. Key map slots come from the
		/// static keyBindings array, not the text fields, so a gamepad view showing in the key map
		/// tab does not change what is stored. File association and right-click menu calls run only
		/// when their checkbox differs from the current state.
		/// </summary>
		private void CollectSettings()
		{
			string text = this.deviceCombo.getText().Trim();
			this.deviceName = text;
			// The device name is written both to this field and to Emulator.deviceName before
			// DeviceProfiles.dui is recomputed from it with DeviceProfiles.isp.
			Emulator.deviceName = text;
			DeviceProfiles.dui = DeviceProfiles.isp(Emulator.deviceName);
			this.defaultFontName = this.fontCombo.getText().Trim();
			this.rmsFolder = this.rmsFolderText.getText().Trim();
			EmulatorState.fileEncoding = this.encodingCombo.getText().Trim();
			this.fontSmallSize = this.smallSizeSpinner.getSelection();
			this.fontMediumSize = this.mediumSizeSpinner.getSelection();
			this.fontLargeSize = this.largeSizeSpinner.getSelection();
			this.screenWidth = this.screenWidthText.getText().Trim();
			this.screenHeight = this.screenHeightText.getText().Trim();
			this.keyLsoft = this.customLskText.getText().Trim();
			this.keyRsoft = this.customRskText.getText().Trim();
			this.keyFire = this.customFireText.getText().Trim();
			this.keyUp = this.customUpText.getText().Trim();
			this.keyDown = this.customDownText.getText().Trim();
			this.keyLeft = this.customLeftText.getText().Trim();
			this.keyRight = this.customRightText.getText().Trim();
			// Each of the 19 keyBindings entries is passed through KeyCodeTable.b and handed to
			// KeyCodeTable.a under its own slot index. The call order differs from index order,
			// but each slot is written exactly once.
			KeyCodeTable.a(17, KeyCodeTable.b(OptionsDialog.keyBindings[17]));
			KeyCodeTable.a(18, KeyCodeTable.b(OptionsDialog.keyBindings[18]));
			KeyCodeTable.a(14, KeyCodeTable.b(OptionsDialog.keyBindings[14]));
			KeyCodeTable.a(15, KeyCodeTable.b(OptionsDialog.keyBindings[15]));
			KeyCodeTable.a(12, KeyCodeTable.b(OptionsDialog.keyBindings[12]));
			KeyCodeTable.a(13, KeyCodeTable.b(OptionsDialog.keyBindings[13]));
			KeyCodeTable.a(16, KeyCodeTable.b(OptionsDialog.keyBindings[16]));
			KeyCodeTable.a(10, KeyCodeTable.b(OptionsDialog.keyBindings[10]));
			KeyCodeTable.a(11, KeyCodeTable.b(OptionsDialog.keyBindings[11]));
			KeyCodeTable.a(1, KeyCodeTable.b(OptionsDialog.keyBindings[1]));
			KeyCodeTable.a(2, KeyCodeTable.b(OptionsDialog.keyBindings[2]));
			KeyCodeTable.a(3, KeyCodeTable.b(OptionsDialog.keyBindings[3]));
			KeyCodeTable.a(4, KeyCodeTable.b(OptionsDialog.keyBindings[4]));
			KeyCodeTable.a(5, KeyCodeTable.b(OptionsDialog.keyBindings[5]));
			KeyCodeTable.a(6, KeyCodeTable.b(OptionsDialog.keyBindings[6]));
			KeyCodeTable.a(7, KeyCodeTable.b(OptionsDialog.keyBindings[7]));
			KeyCodeTable.a(8, KeyCodeTable.b(OptionsDialog.keyBindings[8]));
			KeyCodeTable.a(9, KeyCodeTable.b(OptionsDialog.keyBindings[9]));
			KeyCodeTable.a(0, KeyCodeTable.b(OptionsDialog.keyBindings[0]));
			// The seven custom key texts go to DeviceProfiles under its own key names, with KEY_S1
			// and KEY_S2 for the soft keys. Screen width and height are not pushed here; only
			// setCustomProperties sends them.
			DeviceProfiles.a("KEY_S1", this.keyLsoft);
			DeviceProfiles.a("KEY_S2", this.keyRsoft);
			DeviceProfiles.a("KEY_FIRE", this.keyFire);
			DeviceProfiles.a("KEY_UP", this.keyUp);
			DeviceProfiles.a("KEY_DOWN", this.keyDown);
			DeviceProfiles.a("KEY_LEFT", this.keyLeft);
			DeviceProfiles.a("KEY_RIGHT", this.keyRight);
			// DeviceProfiles.a() and KeyCodeTable.a() are each called once, after all per-key
			// updates to their class.
			DeviceProfiles.a();
			KeyCodeTable.a();
			// KeyCodeTable.eda is cleared only when the key cache setting actually changes, and
			// before the new value is stored.
			if (EmulatorState.enableKeyCache != this.keyCacheCheck.getSelection())
			{
				KeyCodeTable.eda.clear();
				EmulatorState.enableKeyCache = this.keyCacheCheck.getSelection();
			}
			if (EmulatorState.enableVibration != this.vibrationCheck.getSelection())
			{
				EmulatorState.enableVibration = this.vibrationCheck.getSelection();
				// Turning vibration off stops any vibration the screen is running. Turning it on
				// needs no immediate action.
				if (!EmulatorState.enableVibration)
				{
					Emulator.getEmulator().getScreen().stopVibra();
				}
			}
			// The native registration runs only on a change, so pressing OK repeatedly does not
			// repeat the system calls.
			if (EmulatorState.associateWithJar != this.associateJarCheck.getSelection())
			{
				EmulatorState.associateWithJar = this.associateJarCheck.getSelection();
				OptionsDialog.SetJarAssociation(EmulatorState.associateWithJar);
			}
			if (EmulatorState.rightClickMenu != this.rightClickMenuCheck.getSelection())
			{
				EmulatorState.rightClickMenu = this.rightClickMenuCheck.getSelection();
				OptionsDialog.SetRightClickMenu(EmulatorState.rightClickMenu);
			}
			// The remaining flags have no side effects here and are copied unconditionally.
			EmulatorState.enableKeyRepeat = this.keyRepeatCheck.getSelection();
			EmulatorState.ignoreFullScreenMode = this.ignoreFullScreenCheck.getSelection();
			EmulatorState.xRayOverlapScreen = this.xrayOverlapCheck.getSelection();
			EmulatorState.xRayShowClipBorder = this.xrayClipCheck.getSelection();
			EmulatorState.infoColorHex = this.infoColorHexCheck.getSelection();
			EmulatorState.recordReleasedImg = this.releasedImgCheck.getSelection();
			EmulatorState.autoGenJad = this.autoGenJadCheck.getSelection();
			EmulatorState.enableNewTrack = this.trackNewCheck.getSelection();
			EmulatorState.enableMethodTrack = this.trackMethodCheck.getSelection();
			// The selection index maps directly to the proxy type, 0 to 2, following the item
			// order set in CreateProxyTypeCombo.
			EmulatorState.proxyType = this.proxyTypeCombo.getSelectionIndex();
			EmulatorState.proxyHost = this.proxyHostText.getText().Trim();
			EmulatorState.proxyPort = this.proxyPortText.getText().Trim();
			EmulatorState.proxyUsername = this.proxyUserText.getText().Trim();
			EmulatorState.proxyPassword = this.proxyPassText.getText();
			EmulatorState.proxyDomain = this.proxyDomainText.getText().Trim();
			// Applying at the end makes the new proxy settings take effect in this process at
			// once, without a restart.
			this.ApplyProxySettings();
		}

		/// <summary>
		/// Builds "&lt;device&gt;_&lt;width&gt;x&lt;height&gt;" from the stored fields, so "Dev",
		/// "240" and "320" give "Dev_240x320" and each device and screen size gets its own RMS
		/// subfolder. It uses the last loaded or collected values, not what the text boxes
		/// currently show.
		/// </summary>
		private string GetDeviceFolderName()
		{
			return new StringBuffer().append(this.deviceName).append("_").append(this.screenWidth).append("x").append(this.screenHeight).toString();
		}

		/// <summary>
		/// Adds or removes a shell right-click entry through native methods on Emulator. A missing
		/// native library shows up as UnsatisfiedLinkError, which is logged; any other exception
		/// that is not a Java Error is ignored.
		/// </summary>
		private static void SetRightClickMenu(bool enable)
		{
			try
			{
				if (enable)
				{
					string absoluteFile = Emulator.getAbsoluteFile();
					// Replaces the last three characters of the running file's path with "exe" and
					// turns forward slashes into backslashes, so "C:/emu/app.jar" becomes
					// "C:\emu\app.exe".
					absoluteFile = new StringBuffer().append(absoluteFile.Substring(0, absoluteFile.Length - 3)).append("exe").toString().Replace('/', '\\');
					// The command quotes both the executable and the %1 placeholder, so paths with
					// spaces stay single arguments, giving "C:\emu\app.exe" "%1".
					string command = new StringBuffer().append("\"").append(absoluteFile).append("\" \"%1\"").toString();
					Emulator.regRightMenu(command);
				}
				else
				{
					Emulator.unregRightMenu();
				}
			}
			catch (UnsatisfiedLinkError)
			{
				// UnsatisfiedLinkError is a Java Error, so the filtered catch below would not take
				// it. This handler catches it to log a line rather than let it propagate out of
				// CollectSettings.
				Emulator.getEmulator().getLogStream().println("+++ emulator.dll not loaded +++");
			}
			catch (global::System.Exception ex) when (!(ex is Error))
			{
			}
		}

		/// <summary>
		/// Turns the RMS text box into an absolute per-device folder path ending in a backslash,
		/// creating the folder and the device subfolder when missing. A leading "." is replaced by
		/// Emulator.getAbsolutePath(), a leading "/" or "\" is appended to that path, and any other
		/// text is used as given. For example, "./rms" with absolute path P, device "Dev" and
		/// 240x320 yields P + "/rms\Dev_240x320\".
		/// </summary>
		private string ResolveRmsFolder()
		{
			string text;
			// Trimming first makes " ./rms" behave like "./rms".
			if ((text = this.rmsFolderText.getText().Trim()).StartsWith(".", StringComparison.Ordinal))
			{
				// Substring(1) drops only the dot and keeps the following slash, so "./rms"
				// becomes P + "/rms".
				text = new StringBuffer().append(Emulator.getAbsolutePath()).append(text.Substring(1)).toString();
			}
			else if (text.StartsWith("/", StringComparison.Ordinal) || text.StartsWith("\\", StringComparison.Ordinal))
			{
				// Paths that start with a slash stay under the emulator's folder instead of the
				// drive root: "/rms" becomes P + "/rms".
				text = new StringBuffer().append(Emulator.getAbsolutePath()).append(text).toString();
			}
			File file = new File(text);
			if (!file.exists() || !file.isDirectory())
			{
				// mkdirs also creates any missing parent folders.
				file.mkdirs();
			}
			// The separator added here is always a backslash, whatever slash style the text above
			// used.
			text = new StringBuffer().append(text).append("\\").append(this.GetDeviceFolderName()).toString();
			File deviceFolder = new File(text);
			if (!deviceFolder.exists() || !deviceFolder.isDirectory())
			{
				deviceFolder.mkdirs();
			}
			return new StringBuffer().append(text).append("\\").toString();
		}

		/// <summary>
		/// Creates the shell as a child of parent with a two-column grid, a localized title and the
		/// icon from the "/res/icon" resource. It then adds the tab folder and the button row in
		/// that order; both span the two columns, so that order is their top-to-bottom order.
		/// </summary>
		private void CreateShell(Shell parent)
		{
			this.shell = new Shell(parent, 67680);
			this.shell.setText(Localization.GetLocalizedString("OPTION_FRAME_TITLE", "Options & Properties"));
			this.shell.setImage(new Image(Display.getCurrent(), Object.instancehelper_getClass(this).getResourceAsStream("/res/icon")));
			GridLayout gridLayout;
			(gridLayout = new GridLayout()).numColumns = 2;
			this.shell.setLayout(gridLayout);
			this.CreateTabFolder();
			this.CreateButtons();
		}

		/// <summary>
		/// Same pattern as SetRightClickMenu, but it registers the executable as the handler for
		/// jar files under a fixed name, passing the executable path plus ",0" and the quoted
		/// command, or removes the registration by that name.
		/// </summary>
		private static void SetJarAssociation(bool enable)
		{
			try
			{
				if (enable)
				{
					string absoluteFile = Emulator.getAbsoluteFile();
					absoluteFile = new StringBuffer().append(absoluteFile.Substring(0, absoluteFile.Length - 3)).append("exe").toString().Replace('/', '\\');
					string command = new StringBuffer().append("\"").append(absoluteFile).append("\" \"%1\"").toString();
					Emulator.regAssociateJar("KEmulator", new StringBuffer().append(absoluteFile).append(",0").toString(), command);
				}
				else
				{
					Emulator.unregAssociateJar("KEmulator");
				}
			}
			catch (UnsatisfiedLinkError)
			{
				// Logs a missing native library instead of letting the Java Error escape, as in
				// SetRightClickMenu.
				Emulator.getEmulator().getLogStream().println("+++ emulator.dll not loaded +++");
			}
			catch (global::System.Exception ex) when (!(ex is Error))
			{
			}
		}

		/// <summary>
		/// Fills the device combo from DeviceProfiles.iss() and selects the entry matching
		/// deviceName. If nothing matches, the combo text stays empty. The modify listener is
		/// attached only after the list is filled, so adding items and the initial setText do not
		/// trigger it.
		/// </summary>
		private void CreateDeviceCombo()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalAlignment = 4;
			gridData.horizontalSpan = 2;
			gridData.grabExcessHorizontalSpace = true;
			gridData.grabExcessVerticalSpace = false;
			gridData.verticalSpan = 1;
			gridData.verticalAlignment = 2;
			this.deviceCombo = new Combo(this.customTab, 12);
			this.deviceCombo.setLayoutData(gridData);
			Enumeration devices = DeviceProfiles.iss();
			while (devices.hasMoreElements())
			{
				string text = (string)devices.nextElement();
				this.deviceCombo.add(text);
				// The match ignores case, so a stored "dev" selects "Dev" and the combo shows the
				// list's spelling.
				if (string.Equals(this.deviceName, text, StringComparison.OrdinalIgnoreCase))
				{
					this.deviceCombo.setText(text);
				}
			}
			this.deviceCombo.addModifyListener(new CustomPropertyModifyListener(this));
		}

		/// <summary>
		/// Lists every charset name the runtime reports and selects the one matching
		/// EmulatorState.fileEncoding, ignoring case. The match replaces EmulatorState.fileEncoding
		/// right away with the runtime's spelling, so "utf-8" becomes "UTF-8". An unknown name
		/// falls back to the first sorted name. This happens as soon as the tab is built, even if
		/// the dialog is then cancelled.
		/// </summary>
		private void CreateEncodingCombo()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalAlignment = 4;
			gridData.horizontalSpan = 2;
			gridData.grabExcessHorizontalSpace = true;
			gridData.verticalAlignment = 2;
			this.encodingCombo = new Combo(this.customTab, 8);
			this.encodingCombo.setLayoutData(gridData);
			SortedMap sortedMap = Charset.availableCharsets();
			ArrayList arrayList = new ArrayList();
			// Copies the map's keys into a list, which Collections.sort then orders by the
			// natural, case-sensitive String order.
			Iterator iterator = sortedMap.keySet().iterator();
			while (iterator.hasNext())
			{
				arrayList.add(iterator.next());
			}
			Collections.sort(arrayList);
			// The first sorted name is the default; the loop replaces it only on a
			// case-insensitive match.
			string selected = (string)arrayList.get(0);
			for (int i = 0; i < arrayList.size(); i++)
			{
				this.encodingCombo.add((string)arrayList.get(i));
				if (string.Equals(EmulatorState.fileEncoding, (string)arrayList.get(i), StringComparison.OrdinalIgnoreCase))
				{
					selected = (string)arrayList.get(i);
				}
			}
			EmulatorState.fileEncoding = selected;
			this.encodingCombo.setText(selected);
		}

		/// <summary>
		/// Builds the group on the custom tab that holds screen width, height and the seven custom
		/// key code fields, then fills them from the stored fields. The group spans three of the
		/// tab's columns and asks for 140 pixels of height.
		/// </summary>
		private void CreateCustomPropertiesGroup()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalAlignment = 4;
			gridData.grabExcessHorizontalSpace = true;
			gridData.verticalAlignment = 2;
			GridData gridData2;
			(gridData2 = new GridData()).horizontalAlignment = 4;
			gridData2.grabExcessHorizontalSpace = true;
			gridData2.verticalAlignment = 2;
			GridData gridData3;
			(gridData3 = new GridData()).horizontalAlignment = 4;
			gridData3.grabExcessHorizontalSpace = true;
			gridData3.verticalAlignment = 2;
			GridData gridData4;
			(gridData4 = new GridData()).horizontalAlignment = 4;
			gridData4.grabExcessHorizontalSpace = true;
			gridData4.verticalAlignment = 2;
			GridData gridData5;
			(gridData5 = new GridData()).horizontalAlignment = 4;
			gridData5.grabExcessHorizontalSpace = true;
			gridData5.verticalAlignment = 2;
			GridData gridData6;
			(gridData6 = new GridData()).horizontalAlignment = 4;
			gridData6.grabExcessHorizontalSpace = true;
			gridData6.verticalAlignment = 2;
			GridData gridData7;
			(gridData7 = new GridData()).horizontalAlignment = 4;
			gridData7.grabExcessHorizontalSpace = true;
			gridData7.verticalAlignment = 2;
			GridData gridData8;
			(gridData8 = new GridData()).horizontalAlignment = 1;
			gridData8.verticalAlignment = 2;
			GridData gridData9;
			(gridData9 = new GridData()).horizontalAlignment = 1;
			gridData9.grabExcessHorizontalSpace = false;
			gridData9.verticalAlignment = 2;
			GridData gridData10;
			(gridData10 = new GridData()).horizontalAlignment = 4;
			gridData10.grabExcessHorizontalSpace = true;
			gridData10.verticalAlignment = 2;
			GridData gridData11;
			(gridData11 = new GridData()).horizontalAlignment = 4;
			gridData11.grabExcessHorizontalSpace = true;
			gridData11.verticalAlignment = 2;
			GridLayout gridLayout;
			(gridLayout = new GridLayout()).numColumns = 4;
			gridLayout.makeColumnsEqualWidth = false;
			gridLayout.marginHeight = 10;
			gridLayout.horizontalSpacing = 5;
			GridData gridData12;
			(gridData12 = new GridData()).horizontalAlignment = 4;
			gridData12.horizontalSpan = 3;
			gridData12.grabExcessHorizontalSpace = true;
			gridData12.grabExcessVerticalSpace = false;
			gridData12.heightHint = 140;
			gridData12.verticalAlignment = 4;
			this.customPropertiesGroup = new Group(this.customTab, 0);
			this.customPropertiesGroup.setText(Localization.GetLocalizedString("OPTION_CUSTOM_PROPERTIES", "Custom Properties"));
			this.customPropertiesGroup.setLayout(gridLayout);
			this.customPropertiesGroup.setLayoutData(gridData12);
			this.screenWidthLabel = new CLabel(this.customPropertiesGroup, 0);
			this.screenWidthLabel.setText(Localization.GetLocalizedString("OPTION_CUSTOM_SCREEN_WIDTH", "Screen Width:"));
			this.screenWidthLabel.setLayoutData(gridData9);
			this.screenWidthText = new Text(this.customPropertiesGroup, 2048);
			this.screenWidthText.setLayoutData(gridData11);
			this.screenHeightLabel = new CLabel(this.customPropertiesGroup, 0);
			this.screenHeightLabel.setText(Localization.GetLocalizedString("OPTION_CUSTOM_SCREEN_HEIGHT", "Screen Height:"));
			this.screenHeightLabel.setLayoutData(gridData8);
			this.screenHeightText = new Text(this.customPropertiesGroup, 2048);
			this.screenHeightText.setLayoutData(gridData10);
			this.customLskLabel = new CLabel(this.customPropertiesGroup, 0);
			this.customLskLabel.setText(Localization.GetLocalizedString("OPTION_CUSTOM_KEY_LSK", "Left Soft Key:"));
			this.customLskText = new Text(this.customPropertiesGroup, 2048);
			this.customLskText.setLayoutData(gridData6);
			this.customRskLabel = new CLabel(this.customPropertiesGroup, 0);
			this.customRskLabel.setText(Localization.GetLocalizedString("OPTION_CUSTOM_KEY_RSK", "Right Soft Key:"));
			this.customRskText = new Text(this.customPropertiesGroup, 2048);
			this.customRskText.setLayoutData(gridData4);
			this.customFireLabel = new CLabel(this.customPropertiesGroup, 0);
			this.customFireLabel.setText(Localization.GetLocalizedString("OPTION_CUSTOM_KEY_MIDDLE", "Fire/Middle:"));
			this.customFireText = new Text(this.customPropertiesGroup, 2048);
			this.customFireText.setLayoutData(gridData3);
			this.customUpLabel = new CLabel(this.customPropertiesGroup, 0);
			this.customUpLabel = new CLabel(this.customPropertiesGroup, 0);
			this.customUpLabel = new CLabel(this.customPropertiesGroup, 0);
			this.customUpLabel.setText(Localization.GetLocalizedString("OPTION_CUSTOM_KEY_UP", "Up:"));
			this.customUpText = new Text(this.customPropertiesGroup, 2048);
			this.customUpText.setLayoutData(gridData5);
			this.customDownLabel = new CLabel(this.customPropertiesGroup, 0);
			this.customDownLabel.setText(Localization.GetLocalizedString("OPTION_CUSTOM_KEY_DOWN", "Down:"));
			this.customDownText = new Text(this.customPropertiesGroup, 2048);
			this.customDownText.setLayoutData(gridData2);
			this.customLeftLabel = new CLabel(this.customPropertiesGroup, 0);
			this.customLeftLabel.setText(Localization.GetLocalizedString("OPTION_CUSTOM_KEY_LEFT", "Left:"));
			this.customLeftText = new Text(this.customPropertiesGroup, 2048);
			this.customLeftText.setLayoutData(gridData);
			this.customRightLabel = new CLabel(this.customPropertiesGroup, 0);
			this.customRightLabel.setText(Localization.GetLocalizedString("OPTION_CUSTOM_KEY_RIGHT", "Right:"));
			this.customRightText = new Text(this.customPropertiesGroup, 2048);
			this.customRightText.setLayoutData(gridData7);
			// Filling happens last, after every text box in the group exists.
			this.FillCustomProperties();
		}

		/// <summary>
		/// Copies the nine stored strings into their text boxes and overwrites any unsaved edits
		/// there. InvokeFillCustomProperties makes it reachable from other code, for example after
		/// updateCustomProperties has reloaded the fields.
		/// </summary>
		private void FillCustomProperties()
		{
			this.screenWidthText.setText(this.screenWidth);
			this.screenHeightText.setText(this.screenHeight);
			this.customLskText.setText(this.keyLsoft);
			this.customRskText.setText(this.keyRsoft);
			this.customFireText.setText(this.keyFire);
			this.customUpText.setText(this.keyUp);
			this.customDownText.setText(this.keyDown);
			this.customLeftText.setText(this.keyLeft);
			this.customRightText.setText(this.keyRight);
		}

		/// <summary>
		/// Adds a composite spanning both shell columns that holds OK and Cancel. The composite has
		/// no layout, so the fixed bounds set below are what position the buttons, with OK near x
		/// 62 and Cancel near x 197.
		/// </summary>
		private void CreateButtons()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalAlignment = 4;
			gridData.horizontalSpan = 2;
			gridData.grabExcessHorizontalSpace = true;
			gridData.verticalAlignment = 2;
			this.buttonComposite = new Composite(this.shell, 0);
			this.buttonComposite.setLayoutData(gridData);
			this.okButton = new Button(this.buttonComposite, 8388616);
			this.okButton.setBounds(new Rectangle(62, 1, 68, 19));
			this.okButton.setSelection(false);
			this.okButton.setText(Localization.GetLocalizedString("DIALOG_OK", "OK"));
			this.okButton.addSelectionListener(new OkSelectionListener(this));
			this.cancelButton = new Button(this.buttonComposite, 8388616);
			this.cancelButton.setBounds(new Rectangle(197, 0, 66, 21));
			this.cancelButton.setText(Localization.GetLocalizedString("DIALOG_CANCEL", "Cancel"));
			this.cancelButton.addSelectionListener(new CancelSelectionListener(this));
		}

		/// <summary>
		/// Creates the tab folder across both shell columns, builds each tab's content composite,
		/// then adds the tab items. The visible tab order comes from CTabItem creation: Custom,
		/// KeyMap, SysFont, System, CoreAPI, Records, Network. It does not follow the order in
		/// which the composites are built.
		/// </summary>
		private void CreateTabFolder()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalAlignment = 4;
			gridData.horizontalSpan = 2;
			gridData.grabExcessHorizontalSpace = true;
			gridData.verticalAlignment = 2;
			this.tabFolder = new CTabFolder(this.shell, 8390656);
			this.tabFolder.setSelectionBackground(Display.getCurrent().getSystemColor(22));
			this.tabFolder.setSimple(true);
			this.tabFolder.setMRUVisible(false);
			this.tabFolder.setUnselectedCloseVisible(false);
			this.tabFolder.setUnselectedImageVisible(false);
			this.tabFolder.setLayoutData(gridData);
			// Each tab's content has to exist before the items below attach it with setControl.
			this.CreateCustomTab();
			this.CreateKeyMapTab();
			this.CreateSystemTab();
			this.CreateCoreApiTab();
			this.CreateSysFontTab();
			this.CreateRecordsTab();
			this.CreateNetworkTab();
			CTabItem cTabItem;
			(cTabItem = new CTabItem(this.tabFolder, 0)).setText(Localization.GetLocalizedString("OPTION_TAB_CUSTOM", "Custom"));
			cTabItem.setControl(this.customTab);
			CTabItem cTabItem2;
			(cTabItem2 = new CTabItem(this.tabFolder, 0)).setText(Localization.GetLocalizedString("OPTION_TAB_KEYMAP", "KeyMap"));
			cTabItem2.setControl(this.keyMapTab);
			CTabItem cTabItem3;
			(cTabItem3 = new CTabItem(this.tabFolder, 0)).setText(Localization.GetLocalizedString("OPTION_TAB_SYSFONT", "SysFont"));
			cTabItem3.setControl(this.sysFontTab);
			CTabItem cTabItem4;
			(cTabItem4 = new CTabItem(this.tabFolder, 0)).setText(Localization.GetLocalizedString("OPTION_TAB_SYSTEM", "System"));
			cTabItem4.setControl(this.systemTab);
			CTabItem cTabItem5;
			(cTabItem5 = new CTabItem(this.tabFolder, 0)).setText(Localization.GetLocalizedString("OPTION_TAB_COREAPI", "CoreAPI"));
			cTabItem5.setControl(this.coreApiTab);
			CTabItem cTabItem6;
			(cTabItem6 = new CTabItem(this.tabFolder, 0)).setText(Localization.GetLocalizedString("OPTION_TAB_RECORDS", "Records"));
			cTabItem6.setControl(this.recordsTab);
			CTabItem cTabItem7;
			(cTabItem7 = new CTabItem(this.tabFolder, 0)).setText(Localization.GetLocalizedString("OPTION_TAB_NETWORK", "Network"));
			cTabItem7.setControl(this.networkTab);
		}

		/// <summary>
		/// Puts the device and encoding selectors, the custom properties group and the frame rate
		/// slider in a three-column grid on the custom tab.
		/// </summary>
		private void CreateCustomTab()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalAlignment = 4;
			gridData.verticalAlignment = 4;
			this.customTab = new Composite(this.tabFolder, 0);
			GridData gridData2;
			(gridData2 = new GridData()).horizontalAlignment = 4;
			gridData2.horizontalSpan = 2;
			gridData2.grabExcessHorizontalSpace = true;
			gridData2.verticalAlignment = 2;
			GridData gridData3;
			(gridData3 = new GridData()).horizontalAlignment = 4;
			gridData3.verticalAlignment = 2;
			GridData gridData4;
			(gridData4 = new GridData()).horizontalAlignment = 4;
			gridData4.verticalAlignment = 2;
			GridLayout gridLayout;
			(gridLayout = new GridLayout()).numColumns = 3;
			gridLayout.marginWidth = 5;
			this.customTab.setLayout(gridLayout);
			this.deviceLabel = new CLabel(this.customTab, 0);
			this.deviceLabel.setText(Localization.GetLocalizedString("OPTION_CUSTOM_DEVICE", "Device Select:"));
			this.deviceLabel.setLayoutData(gridData3);
			this.CreateDeviceCombo();
			this.encodingLabel = new CLabel(this.customTab, 0);
			this.encodingLabel.setText(Localization.GetLocalizedString("OPTION_CUSTOM_ENCODING", "Default Encoding:"));
			this.encodingLabel.setLayoutData(gridData4);
			this.CreateEncodingCombo();
			this.CreateCustomPropertiesGroup();
			this.fpsLabel = new CLabel(this.customTab, 0);
			// A stored frame rate above 50 is labelled "∞", otherwise the number. The slider runs
			// from 1 to 51, so its top position gets the ∞ label.
			this.fpsLabel.setText(new StringBuffer().append(Localization.GetLocalizedString("OPTION_CUSTOM_MAX_FPS", "Max FPS:")).append(" ").append((EmulatorState.frameRate <= 50) ? String.valueOf(EmulatorState.frameRate) : "∞").toString());
			this.fpsLabel.setLayoutData(gridData);
			this.fpsScale = new Scale(this.customTab, 256);
			this.fpsScale.setIncrement(1);
			this.fpsScale.setMaximum(51);
			this.fpsScale.setPageIncrement(5);
			this.fpsScale.setSelection(EmulatorState.frameRate);
			this.fpsScale.setMinimum(1);
			this.fpsScale.setLayoutData(gridData2);
			this.fpsScale.addSelectionListener(new FpsSelectionListener(this));
		}

		/// <summary>
		/// Builds the controller selector and 19 read-only fields, one per key slot. Each field
		/// shows KeyCodeTable.iuz for its slot and has its own key listener. Fields sit in
		/// label-and-text pairs, two per row in a four-column grid. The key cache checkbox closes
		/// the tab, and StoreKeyBindings then copies the shown texts into keyBindings.
		/// </summary>
		private void CreateKeyMapTab()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalAlignment = 4;
			gridData.verticalAlignment = 2;
			GridData gridData2;
			(gridData2 = new GridData()).grabExcessHorizontalSpace = true;
			gridData2.verticalAlignment = 2;
			gridData2.horizontalAlignment = 4;
			GridData gridData3;
			(gridData3 = new GridData()).grabExcessHorizontalSpace = true;
			gridData3.verticalAlignment = 2;
			gridData3.horizontalAlignment = 4;
			GridData gridData4;
			(gridData4 = new GridData()).grabExcessHorizontalSpace = true;
			gridData4.verticalAlignment = 2;
			gridData4.horizontalAlignment = 4;
			GridData gridData5;
			(gridData5 = new GridData()).grabExcessHorizontalSpace = true;
			gridData5.verticalAlignment = 2;
			gridData5.horizontalAlignment = 4;
			GridData gridData6;
			(gridData6 = new GridData()).grabExcessHorizontalSpace = true;
			gridData6.verticalAlignment = 2;
			gridData6.horizontalAlignment = 4;
			GridData gridData7;
			(gridData7 = new GridData()).grabExcessHorizontalSpace = true;
			gridData7.verticalAlignment = 2;
			gridData7.horizontalAlignment = 4;
			GridData gridData8;
			(gridData8 = new GridData()).grabExcessHorizontalSpace = true;
			gridData8.verticalAlignment = 2;
			gridData8.horizontalAlignment = 4;
			GridData gridData9;
			(gridData9 = new GridData()).grabExcessHorizontalSpace = true;
			gridData9.verticalAlignment = 2;
			gridData9.horizontalAlignment = 4;
			GridData gridData10;
			(gridData10 = new GridData()).grabExcessHorizontalSpace = true;
			gridData10.verticalAlignment = 2;
			gridData10.horizontalAlignment = 4;
			GridData gridData11;
			(gridData11 = new GridData()).grabExcessHorizontalSpace = true;
			gridData11.verticalAlignment = 2;
			gridData11.horizontalAlignment = 4;
			GridData gridData12;
			(gridData12 = new GridData()).grabExcessHorizontalSpace = true;
			gridData12.verticalAlignment = 2;
			gridData12.horizontalAlignment = 4;
			GridData gridData13;
			(gridData13 = new GridData()).grabExcessHorizontalSpace = true;
			gridData13.verticalAlignment = 2;
			gridData13.horizontalAlignment = 4;
			GridData gridData14;
			(gridData14 = new GridData()).grabExcessHorizontalSpace = true;
			gridData14.verticalAlignment = 2;
			gridData14.horizontalAlignment = 4;
			GridData gridData15;
			(gridData15 = new GridData()).grabExcessHorizontalSpace = true;
			gridData15.verticalAlignment = 2;
			gridData15.horizontalAlignment = 4;
			GridData gridData16;
			(gridData16 = new GridData()).grabExcessHorizontalSpace = true;
			gridData16.verticalAlignment = 2;
			gridData16.horizontalAlignment = 4;
			GridData gridData17;
			(gridData17 = new GridData()).grabExcessHorizontalSpace = true;
			gridData17.verticalAlignment = 2;
			gridData17.horizontalAlignment = 4;
			GridData gridData18;
			(gridData18 = new GridData()).grabExcessHorizontalSpace = true;
			gridData18.verticalAlignment = 2;
			gridData18.horizontalAlignment = 4;
			GridData gridData19;
			(gridData19 = new GridData()).grabExcessHorizontalSpace = true;
			gridData19.verticalAlignment = 2;
			gridData19.horizontalAlignment = 4;
			GridData gridData20;
			(gridData20 = new GridData()).grabExcessHorizontalSpace = true;
			gridData20.verticalAlignment = 2;
			gridData20.horizontalAlignment = 4;
			GridData gridData21;
			(gridData21 = new GridData()).horizontalAlignment = 4;
			gridData21.verticalAlignment = 2;
			GridData gridData22;
			(gridData22 = new GridData()).horizontalAlignment = 4;
			gridData22.verticalAlignment = 2;
			GridData gridData23;
			(gridData23 = new GridData()).horizontalAlignment = 4;
			gridData23.verticalAlignment = 2;
			GridData gridData24;
			(gridData24 = new GridData()).horizontalAlignment = 4;
			gridData24.verticalAlignment = 2;
			GridData gridData25;
			(gridData25 = new GridData()).horizontalAlignment = 4;
			gridData25.verticalAlignment = 2;
			GridData gridData26;
			(gridData26 = new GridData()).horizontalAlignment = 4;
			gridData26.verticalAlignment = 2;
			GridData gridData27;
			(gridData27 = new GridData()).horizontalAlignment = 4;
			gridData27.verticalAlignment = 2;
			GridData gridData28;
			(gridData28 = new GridData()).horizontalSpan = 2;
			gridData28.verticalAlignment = 2;
			gridData28.horizontalAlignment = 2;
			GridData gridData29;
			(gridData29 = new GridData()).horizontalAlignment = 4;
			gridData29.verticalAlignment = 2;
			GridData gridData30;
			(gridData30 = new GridData()).horizontalAlignment = 4;
			gridData30.verticalAlignment = 2;
			GridData gridData31;
			(gridData31 = new GridData()).horizontalAlignment = 4;
			gridData31.verticalAlignment = 2;
			GridData gridData32;
			(gridData32 = new GridData()).horizontalAlignment = 4;
			gridData32.verticalAlignment = 2;
			GridData gridData33;
			(gridData33 = new GridData()).horizontalAlignment = 4;
			gridData33.verticalAlignment = 2;
			GridData gridData34;
			(gridData34 = new GridData()).horizontalAlignment = 4;
			gridData34.verticalAlignment = 2;
			GridData gridData35;
			(gridData35 = new GridData()).horizontalAlignment = 4;
			gridData35.verticalAlignment = 2;
			GridData gridData36;
			(gridData36 = new GridData()).horizontalAlignment = 4;
			gridData36.verticalAlignment = 2;
			GridData gridData37;
			(gridData37 = new GridData()).horizontalAlignment = 4;
			gridData37.verticalAlignment = 2;
			GridData gridData38;
			(gridData38 = new GridData()).horizontalAlignment = 4;
			gridData38.verticalAlignment = 2;
			GridData gridData39;
			(gridData39 = new GridData()).horizontalAlignment = 4;
			gridData39.verticalAlignment = 2;
			GridData gridData40;
			(gridData40 = new GridData()).horizontalAlignment = 4;
			gridData40.grabExcessHorizontalSpace = false;
			gridData40.verticalAlignment = 2;
			this.keyMapTab = new Composite(this.tabFolder, 0);
			GridLayout gridLayout;
			(gridLayout = new GridLayout()).numColumns = 4;
			this.keyMapTab.setLayout(gridLayout);
			this.controllerLabel = new CLabel(this.keyMapTab, 0);
			this.controllerLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_CONTROLLER", "Controller:"));
			this.controllerLabel.setLayoutData(gridData);
			// The controller combo is built before any key field exists, so UpdateKeyMap's null
			// check on num0KeyText matters for anything triggered while it is filled.
			this.CreateControllerCombo();
			this.keyMapLskLabel = new CLabel(this.keyMapTab, 0);
			this.keyMapLskLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_LSK", "LeftSoftKey:"));
			this.keyMapLskLabel.setLayoutData(gridData38);
			this.keyMapLskText = new Text(this.keyMapTab, 2048);
			// Read-only, so typing does not change the text directly. The key listener attached
			// below receives the key presses.
			this.keyMapLskText.setEditable(false);
			this.keyMapLskText.setLayoutData(gridData20);
			// Slot 17 is the same index saveProperties writes as MAP_KEY_LSOFT. The other fields
			// follow the keyBindings layout in the same way.
			this.keyMapLskText.setText(KeyCodeTable.iuz(17));
			this.keyMapLskText.addKeyListener(new LskKeyListener(this));
			this.keyMapRskLabel = new CLabel(this.keyMapTab, 0);
			this.keyMapRskLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_RSK", "RightSoftKey:"));
			this.keyMapRskLabel.setLayoutData(gridData37);
			this.keyMapRskText = new Text(this.keyMapTab, 2048);
			this.keyMapRskText.setEditable(false);
			this.keyMapRskText.setLayoutData(gridData2);
			this.keyMapRskText.setText(KeyCodeTable.iuz(18));
			this.keyMapRskText.addKeyListener(new RskKeyListener(this));
			this.num1KeyLabel = new CLabel(this.keyMapTab, 0);
			this.num1KeyLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_NUM_1", "Num_1:"));
			this.num1KeyLabel.setLayoutData(gridData40);
			this.num1KeyText = new Text(this.keyMapTab, 2048);
			this.num1KeyText.setEditable(false);
			this.num1KeyText.setLayoutData(gridData16);
			this.num1KeyText.setText(KeyCodeTable.iuz(1));
			this.num1KeyText.addKeyListener(new Num1KeyListener(this));
			this.num2KeyLabel = new CLabel(this.keyMapTab, 0);
			this.num2KeyLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_NUM_2", "Num_2:"));
			this.num2KeyLabel.setLayoutData(gridData32);
			this.num2KeyText = new Text(this.keyMapTab, 2048);
			this.num2KeyText.setEditable(false);
			this.num2KeyText.setLayoutData(gridData5);
			this.num2KeyText.setText(KeyCodeTable.iuz(2));
			this.num2KeyText.addKeyListener(new Num2KeyListener(this));
			this.num3KeyLabel = new CLabel(this.keyMapTab, 0);
			this.num3KeyLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_NUM_3", "Num_3:"));
			this.num3KeyLabel.setLayoutData(gridData31);
			this.num3KeyText = new Text(this.keyMapTab, 2048);
			this.num3KeyText.setEditable(false);
			this.num3KeyText.setLayoutData(gridData15);
			this.num3KeyText.setText(KeyCodeTable.iuz(3));
			this.num3KeyText.addKeyListener(new KeyCode3Adapter(this));
			this.num4KeyLabel = new CLabel(this.keyMapTab, 0);
			this.num4KeyLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_NUM_4", "Num_4:"));
			this.num4KeyLabel.setLayoutData(gridData27);
			this.num4KeyText = new Text(this.keyMapTab, 2048);
			this.num4KeyText.setEditable(false);
			this.num4KeyText.setLayoutData(gridData6);
			this.num4KeyText.setText(KeyCodeTable.iuz(4));
			this.num4KeyText.addKeyListener(new KeyCaptureSlot4(this));
			this.num5KeyLabel = new CLabel(this.keyMapTab, 0);
			this.num5KeyLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_NUM_5", "Num_5:"));
			this.num5KeyLabel.setLayoutData(gridData25);
			this.num5KeyText = new Text(this.keyMapTab, 2048);
			this.num5KeyText.setEditable(false);
			this.num5KeyText.setLayoutData(gridData14);
			this.num5KeyText.setText(KeyCodeTable.iuz(5));
			this.num5KeyText.addKeyListener(new Num5KeyListener(this));
			this.num6KeyLabel = new CLabel(this.keyMapTab, 0);
			this.num6KeyLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_NUM_6", "Num_6:"));
			this.num6KeyLabel.setLayoutData(gridData26);
			this.num6KeyText = new Text(this.keyMapTab, 2048);
			this.num6KeyText.setEditable(false);
			this.num6KeyText.setLayoutData(gridData7);
			this.num6KeyText.setText(KeyCodeTable.iuz(6));
			this.num6KeyText.addKeyListener(new KeyCaptureSlot6(this));
			this.num7KeyLabel = new CLabel(this.keyMapTab, 0);
			this.num7KeyLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_NUM_7", "Num_7:"));
			this.num7KeyLabel.setLayoutData(gridData24);
			this.num7KeyText = new Text(this.keyMapTab, 2048);
			this.num7KeyText.setEditable(false);
			this.num7KeyText.setLayoutData(gridData13);
			this.num7KeyText.setText(KeyCodeTable.iuz(7));
			this.num7KeyText.addKeyListener(new Num7KeyListener(this));
			this.num8KeyLabel = new CLabel(this.keyMapTab, 0);
			this.num8KeyLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_NUM_8", "Num_8:"));
			this.num8KeyLabel.setLayoutData(gridData23);
			this.num8KeyText = new Text(this.keyMapTab, 2048);
			this.num8KeyText.setEditable(false);
			this.num8KeyText.setLayoutData(gridData8);
			this.num8KeyText.setText(KeyCodeTable.iuz(8));
			this.num8KeyText.addKeyListener(new KeyCaptureSlot8(this));
			this.num9KeyLabel = new CLabel(this.keyMapTab, 0);
			this.num9KeyLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_NUM_9", "Num_9:"));
			this.num9KeyLabel.setLayoutData(gridData21);
			this.num9KeyText = new Text(this.keyMapTab, 2048);
			this.num9KeyText.setEditable(false);
			this.num9KeyText.setLayoutData(gridData12);
			this.num9KeyText.setText(KeyCodeTable.iuz(9));
			this.num9KeyText.addKeyListener(new Num9KeyListener(this));
			this.num0KeyLabel = new CLabel(this.keyMapTab, 0);
			this.num0KeyLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_NUM_0", "Num_0:"));
			this.num0KeyLabel.setLayoutData(gridData22);
			this.num0KeyText = new Text(this.keyMapTab, 2048);
			this.num0KeyText.setEditable(false);
			this.num0KeyText.setLayoutData(gridData9);
			this.num0KeyText.setText(KeyCodeTable.iuz(0));
			this.num0KeyText.addKeyListener(new Num0KeyListener(this));
			this.keyStarLabel = new CLabel(this.keyMapTab, 0);
			this.keyStarLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_KEY_*", "Key *:"));
			this.keyStarLabel.setLayoutData(gridData30);
			this.keyStarText = new Text(this.keyMapTab, 2048);
			this.keyStarText.setEditable(false);
			this.keyStarText.setLayoutData(gridData11);
			this.keyStarText.setText(KeyCodeTable.iuz(10));
			this.keyStarText.addKeyListener(new KeyStarListener(this));
			this.keyHashLabel = new CLabel(this.keyMapTab, 0);
			this.keyHashLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_KEY_#", "Key #:"));
			this.keyHashLabel.setLayoutData(gridData29);
			this.keyHashText = new Text(this.keyMapTab, 2048);
			this.keyHashText.setEditable(false);
			this.keyHashText.setLayoutData(gridData10);
			this.keyHashText.setText(KeyCodeTable.iuz(11));
			this.keyHashText.addKeyListener(new KeyHashListener(this));
			this.padLeftKeyLabel = new CLabel(this.keyMapTab, 0);
			this.padLeftKeyLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_PAD_LEFT", "Pad_Left:"));
			this.padLeftKeyLabel.setLayoutData(gridData35);
			this.padLeftKeyText = new Text(this.keyMapTab, 2048);
			this.padLeftKeyText.setEditable(false);
			this.padLeftKeyText.setLayoutData(gridData19);
			this.padLeftKeyText.setText(KeyCodeTable.iuz(14));
			this.padLeftKeyText.addKeyListener(new KeyCode14Adapter(this));
			this.padRightKeyLabel = new CLabel(this.keyMapTab, 0);
			this.padRightKeyLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_PAD_RIGHT", "Pad_Right:"));
			this.padRightKeyLabel.setLayoutData(gridData36);
			this.padRightKeyText = new Text(this.keyMapTab, 2048);
			this.padRightKeyText.setEditable(false);
			this.padRightKeyText.setLayoutData(gridData3);
			this.padRightKeyText.setText(KeyCodeTable.iuz(15));
			this.padRightKeyText.addKeyListener(new PadRightKeyListener(this));
			this.padUpKeyLabel = new CLabel(this.keyMapTab, 0);
			this.padUpKeyLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_PAD_UP", "Pad_Up:"));
			this.padUpKeyLabel.setLayoutData(gridData34);
			this.padUpKeyText = new Text(this.keyMapTab, 2048);
			this.padUpKeyText.setEditable(false);
			this.padUpKeyText.setLayoutData(gridData18);
			this.padUpKeyText.setText(KeyCodeTable.iuz(12));
			this.padUpKeyText.addKeyListener(new KeyCode12Adapter(this));
			this.padDownKeyLabel = new CLabel(this.keyMapTab, 0);
			this.padDownKeyLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_PAD_DOWN", "Pad_Down:"));
			this.padDownKeyLabel.setLayoutData(gridData33);
			this.padDownKeyText = new Text(this.keyMapTab, 2048);
			this.padDownKeyText.setEditable(false);
			this.padDownKeyText.setLayoutData(gridData4);
			this.padDownKeyText.setText(KeyCodeTable.iuz(13));
			this.padDownKeyText.addKeyListener(new PadDownKeyListener(this));
			this.padMiddleKeyLabel = new CLabel(this.keyMapTab, 0);
			this.padMiddleKeyLabel.setText(Localization.GetLocalizedString("OPTION_KEYMAP_PAD_MIDDLE", "Pad_Middle:"));
			this.padMiddleKeyLabel.setLayoutData(gridData39);
			this.padMiddleKeyText = new Text(this.keyMapTab, 2048);
			this.padMiddleKeyText.setEditable(false);
			this.padMiddleKeyText.setLayoutData(gridData17);
			this.padMiddleKeyText.setText(KeyCodeTable.iuz(16));
			this.padMiddleKeyText.addKeyListener(new PadMiddleKeyListener(this));
			this.keyCacheCheck = new Button(this.keyMapTab, 32);
			this.keyCacheCheck.setText(Localization.GetLocalizedString("OPTION_KEYMAP_KEY_CACHE", "Enable Key Cache"));
			this.keyCacheCheck.setLayoutData(gridData28);
			this.keyCacheCheck.setSelection(EmulatorState.enableKeyCache);
			// Must run after every key field exists, since it reads all 19 texts.
			this.StoreKeyBindings();
		}

		/// <summary>
		/// Adds the controller combo spanning two columns, with a Refresh button beside it, then
		/// fills the list. The modify listener is attached before the list is filled.
		/// </summary>
		private void CreateControllerCombo()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalSpan = 2;
			gridData.verticalAlignment = 2;
			gridData.grabExcessHorizontalSpace = false;
			gridData.horizontalAlignment = 4;
			this.controllerCombo = new Combo(this.keyMapTab, 8);
			this.controllerCombo.setLayoutData(gridData);
			this.controllerCombo.addModifyListener(new ControllerModifyListener(this));
			GridData gridData2;
			(gridData2 = new GridData()).horizontalAlignment = 2;
			gridData2.verticalAlignment = 2;
			this.refreshButton = new Button(this.keyMapTab, 8388616);
			this.refreshButton.setText(Localization.GetLocalizedString("OPTION_KEYMAP_REFRESH", "Refresh"));
			this.refreshButton.setLayoutData(gridData2);
			this.refreshButton.addSelectionListener(new ControllerRefreshListener(this));
			this.RefreshControllerList();
		}

		/// <summary>
		/// Rebuilds the list with "Keyboard" first, then one entry per controller that GamepadInput
		/// reports, in index order. With two controllers the items are Keyboard, controller 0 and
		/// controller 1, and UpdateKeyMap subtracts 1 to get back the controller index. The
		/// selection always returns to Keyboard.
		/// </summary>
		private void RefreshControllerList()
		{
			this.controllerCombo.removeAll();
			this.controllerCombo.add("Keyboard");
			int count = GamepadInput.GetControllerCount();
			for (int i = 0; i < count; i++)
			{
				this.controllerCombo.add(GamepadInput.GetController(i).getName());
			}
			this.controllerCombo.setText("Keyboard");
		}

		/// <summary>
		/// Copies the trimmed key field texts into the static keyBindings slots. The pad fields are
		/// read in left, right, up, down order but stored in slots 14, 15, 12 and 13.
		/// </summary>
		private void StoreKeyBindings()
		{
			OptionsDialog.keyBindings[0] = this.num0KeyText.getText().Trim();
			OptionsDialog.keyBindings[1] = this.num1KeyText.getText().Trim();
			OptionsDialog.keyBindings[2] = this.num2KeyText.getText().Trim();
			OptionsDialog.keyBindings[3] = this.num3KeyText.getText().Trim();
			OptionsDialog.keyBindings[4] = this.num4KeyText.getText().Trim();
			OptionsDialog.keyBindings[5] = this.num5KeyText.getText().Trim();
			OptionsDialog.keyBindings[6] = this.num6KeyText.getText().Trim();
			OptionsDialog.keyBindings[7] = this.num7KeyText.getText().Trim();
			OptionsDialog.keyBindings[8] = this.num8KeyText.getText().Trim();
			OptionsDialog.keyBindings[9] = this.num9KeyText.getText().Trim();
			OptionsDialog.keyBindings[10] = this.keyStarText.getText().Trim();
			OptionsDialog.keyBindings[11] = this.keyHashText.getText().Trim();
			OptionsDialog.keyBindings[14] = this.padLeftKeyText.getText().Trim();
			OptionsDialog.keyBindings[15] = this.padRightKeyText.getText().Trim();
			OptionsDialog.keyBindings[12] = this.padUpKeyText.getText().Trim();
			OptionsDialog.keyBindings[13] = this.padDownKeyText.getText().Trim();
			OptionsDialog.keyBindings[16] = this.padMiddleKeyText.getText().Trim();
			OptionsDialog.keyBindings[17] = this.keyMapLskText.getText().Trim();
			OptionsDialog.keyBindings[18] = this.keyMapRskText.getText().Trim();
		}

		/// <summary>
		/// Reads property.txt under Emulator.getAbsolutePath() into the instance fields and shared
		/// state, using built-in defaults for missing keys. Any exception that is not a Java Error,
		/// whether a missing file or an unparsable number, jumps to the catch. The catch resets
		/// only the fields it lists. Values assigned before the failure, and fields the catch does
		/// not list, such as engines, canvas scale, key slots and Emulator.deviceName, keep what
		/// they already had.
		/// </summary>
		public void loadProperties()
		{
			try
			{
				FileInputStream fileInputStream = new FileInputStream(new StringBuffer().append(Emulator.getAbsolutePath()).append("/property.txt").toString());
				Properties properties;
				(properties = new Properties()).load(fileInputStream);
				// A missing Device key falls back to a fixed default device name, which is copied
				// into Emulator.deviceName as well.
				string device = properties.getProperty("Device", "SonyEricssonK800");
				this.deviceName = device;
				Emulator.deviceName = device;
				this.defaultFontName = properties.getProperty("DefaultFont", "System");
				this.rmsFolder = properties.getProperty("RMSFolder", "/rms");
				// Integer.parseInt throws on text such as "12pt", which abandons the rest of the
				// load and runs the catch block.
				this.fontSmallSize = Integer.parseInt(properties.getProperty("FontSmallSize", String.valueOf(12)));
				this.fontMediumSize = Integer.parseInt(properties.getProperty("FontMediumSize", String.valueOf(14)));
				this.fontLargeSize = Integer.parseInt(properties.getProperty("FontLargeSize", String.valueOf(16)));
				this.screenWidth = properties.getProperty("SCREEN_WIDTH", "240");
				this.screenHeight = properties.getProperty("SCREEN_HEIGHT", "320");
				this.keyLsoft = properties.getProperty("KEY_LSOFT", "-6");
				this.keyRsoft = properties.getProperty("KEY_RSOFT", "-7");
				this.keyFire = properties.getProperty("KEY_FIRE", "-5");
				this.keyUp = properties.getProperty("KEY_UP", "-1");
				this.keyDown = properties.getProperty("KEY_DOWN", "-2");
				this.keyLeft = properties.getProperty("KEY_LEFT", "-3");
				this.keyRight = properties.getProperty("KEY_RIGHT", "-4");
				// The match ignores case: "wgl" gives 0, and anything else, including the default
				// "LWJ", gives 1. The next line maps "SWT" to 0 and everything else to 1 in the
				// same way.
				EmulatorState.graphics3DEngine = string.Equals(properties.getProperty("3D_Graphics_Enginge", "LWJ"), "WGL", StringComparison.OrdinalIgnoreCase) ? 0 : 1;
				EmulatorState.graphics2DEngine = string.Equals(properties.getProperty("2D_Graphics_Enginge", "AWT"), "SWT", StringComparison.OrdinalIgnoreCase) ? 0 : 1;
				EmulatorState.alwaysOnTop = Boolean.valueOf(properties.getProperty("AlwaysOnTop", "false")).booleanValue();
				EmulatorState.canvasScale = Integer.parseInt(properties.getProperty("CanvasScale", String.valueOf(100)));
				// The scale must be at least 100 and a multiple of 50. 150 is kept, while 125
				// (remainder 25) and 50 (below 100) are both reset to 100.
				if (EmulatorState.canvasScale < 100 || EmulatorState.canvasScale % 50 != 0)
				{
					EmulatorState.canvasScale = 100;
				}
				// The frame rate is taken as stored with no range check; the slider later labels
				// any value above 50 as ∞.
				EmulatorState.frameRate = Integer.parseInt(properties.getProperty("FrameRate", String.valueOf(30)));
				string keyName;
				// A missing MAP_KEY entry gives a null property, which is passed to KeyCodeTable.b
				// as it is.
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_NUM_0"));
				KeyCodeTable.a(0, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_NUM_1"));
				KeyCodeTable.a(1, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_NUM_2"));
				KeyCodeTable.a(2, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_NUM_3"));
				KeyCodeTable.a(3, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_NUM_4"));
				KeyCodeTable.a(4, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_NUM_5"));
				KeyCodeTable.a(5, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_NUM_6"));
				KeyCodeTable.a(6, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_NUM_7"));
				KeyCodeTable.a(7, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_NUM_8"));
				KeyCodeTable.a(8, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_NUM_9"));
				KeyCodeTable.a(9, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_STAR"));
				KeyCodeTable.a(10, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_POUND"));
				KeyCodeTable.a(11, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_UP"));
				KeyCodeTable.a(12, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_DOWN"));
				KeyCodeTable.a(13, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_LEFT"));
				KeyCodeTable.a(14, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_RIGHT"));
				KeyCodeTable.a(15, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_MIDDLE"));
				KeyCodeTable.a(16, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_LSOFT"));
				KeyCodeTable.a(17, keyName);
				keyName = KeyCodeTable.b(properties.getProperty("MAP_KEY_RSOFT"));
				KeyCodeTable.a(18, keyName);
				// Boolean.valueOf is true only for "true" in any case, so "yes", "1" or a typo
				// reads as false.
				EmulatorState.enableKeyCache = Boolean.valueOf(properties.getProperty("EnableKeyCache", "false")).booleanValue();
				EmulatorState.enableVibration = Boolean.valueOf(properties.getProperty("EnableVibration", "false")).booleanValue();
				EmulatorState.enableKeyRepeat = Boolean.valueOf(properties.getProperty("EnableKeyRepeat", "false")).booleanValue();
				EmulatorState.ignoreFullScreenMode = Boolean.valueOf(properties.getProperty("IgnoreFullScreenMode", "false")).booleanValue();
				EmulatorState.associateWithJar = Boolean.valueOf(properties.getProperty("AssociateWithJar", "false")).booleanValue();
				EmulatorState.rightClickMenu = Boolean.valueOf(properties.getProperty("RightClickMenu", "false")).booleanValue();
				EmulatorState.xRayOverlapScreen = Boolean.valueOf(properties.getProperty("XRayOverLapScreen", "false")).booleanValue();
				EmulatorState.xRayShowClipBorder = Boolean.valueOf(properties.getProperty("XRayShowClipBorder", "false")).booleanValue();
				EmulatorState.infoColorHex = Boolean.valueOf(properties.getProperty("InfoColorHex", "false")).booleanValue();
				EmulatorState.recordReleasedImg = Boolean.valueOf(properties.getProperty("RecordReleasedImg", "false")).booleanValue();
				EmulatorState.autoGenJad = Boolean.valueOf(properties.getProperty("AutoGenJad", "false")).booleanValue();
				EmulatorState.enableNewTrack = Boolean.valueOf(properties.getProperty("EnableNewTrack", "false")).booleanValue();
				EmulatorState.enableMethodTrack = Boolean.valueOf(properties.getProperty("EnableMethodTrack", "false")).booleanValue();
				// enableTrack is not stored in the file. It is derived here as true when either
				// tracking flag is on.
				EmulatorState.enableTrack = EmulatorState.enableNewTrack || EmulatorState.enableMethodTrack;
				// -1 is the default for both coordinates when no window location was saved.
				EmulatorScreen.locationX = Integer.parseInt(properties.getProperty("LocationX", "-1"));
				EmulatorScreen.locationY = Integer.parseInt(properties.getProperty("LocationY", "-1"));
				EmulatorState.fileEncoding = properties.getProperty("FileEncoding", "ISO-8859-1");
				EmulatorState.recordKeys = Boolean.valueOf(properties.getProperty("RecordKeys", "false")).booleanValue();
				// Five MRU slots are read; missing ones become empty strings.
				for (int index = 0; index < 5; index++)
				{
					EmulatorState.mruList[index] = properties.getProperty(new StringBuffer().append("MRUList").append(index).toString(), "");
				}
				EmulatorState.proxyType = Integer.parseInt(properties.getProperty("ProxyType", "0"));
				// Out-of-range types such as 3 or -1 fall back to 0, which keeps the value valid
				// for the proxy combo and ApplyProxySettings.
				if (EmulatorState.proxyType < 0 || EmulatorState.proxyType > 2)
				{
					EmulatorState.proxyType = 0;
				}
				EmulatorState.proxyHost = properties.getProperty("ProxyHost", "");
				EmulatorState.proxyPort = properties.getProperty("ProxyPort", "");
				EmulatorState.proxyUsername = properties.getProperty("ProxyUsername", "");
				EmulatorState.proxyPassword = properties.getProperty("ProxyPassword", "");
				EmulatorState.proxyDomain = properties.getProperty("ProxyDomain", "");
				fileInputStream.close();
			}
			catch (global::System.Exception ex) when (!(ex is Error))
			{
				// These defaults repeat the getProperty fallbacks above, so for these fields a
				// missing file gives the same values as an empty one.
				this.deviceName = "SonyEricssonK800";
				this.defaultFontName = "System";
				this.rmsFolder = "/rms";
				this.screenWidth = "240";
				this.screenHeight = "320";
				this.keyLsoft = "-6";
				this.keyRsoft = "-7";
				this.keyFire = "-5";
				this.keyUp = "-1";
				this.keyDown = "-2";
				this.keyLeft = "-3";
				this.keyRight = "-4";
				EmulatorScreen.locationX = -1;
				EmulatorScreen.locationY = -1;
				EmulatorState.fileEncoding = "ISO-8859-1";
				EmulatorState.autoGenJad = false;
				EmulatorState.enableNewTrack = false;
				EmulatorState.enableMethodTrack = false;
				this.fontSmallSize = 12;
				this.fontMediumSize = 14;
				this.fontLargeSize = 16;
				for (int index = 0; index < 5; index++)
				{
					EmulatorState.mruList[index] = "";
				}
				EmulatorState.proxyType = 0;
				EmulatorState.proxyHost = "";
				EmulatorState.proxyPort = "";
				EmulatorState.proxyUsername = "";
				EmulatorState.proxyPassword = "";
				EmulatorState.proxyDomain = "";
			}
		}

		/// <summary>
		/// Refreshes the 19 key fields to match the controller combo. Index 0 shows the stored
		/// keyboard bindings from keyBindings; any other index n shows GamepadInput.GetKeyName(n -
		/// 1, slot). It returns early when nothing is selected, or when the key fields do not exist
		/// yet or were disposed.
		/// </summary>
		private void UpdateKeyMap()
		{
			int selectionIndex;
			if ((selectionIndex = this.controllerCombo.getSelectionIndex()) < 0 || this.num0KeyText == null || this.num0KeyText.isDisposed())
			{
				return;
			}
			if (selectionIndex == 0)
			{
				this.num0KeyText.setText(OptionsDialog.keyBindings[0]);
				this.num1KeyText.setText(OptionsDialog.keyBindings[1]);
				this.num2KeyText.setText(OptionsDialog.keyBindings[2]);
				this.num3KeyText.setText(OptionsDialog.keyBindings[3]);
				this.num4KeyText.setText(OptionsDialog.keyBindings[4]);
				this.num5KeyText.setText(OptionsDialog.keyBindings[5]);
				this.num6KeyText.setText(OptionsDialog.keyBindings[6]);
				this.num7KeyText.setText(OptionsDialog.keyBindings[7]);
				this.num8KeyText.setText(OptionsDialog.keyBindings[8]);
				this.num9KeyText.setText(OptionsDialog.keyBindings[9]);
				this.keyStarText.setText(OptionsDialog.keyBindings[10]);
				this.keyHashText.setText(OptionsDialog.keyBindings[11]);
				this.padLeftKeyText.setText(OptionsDialog.keyBindings[14]);
				this.padRightKeyText.setText(OptionsDialog.keyBindings[15]);
				this.padUpKeyText.setText(OptionsDialog.keyBindings[12]);
				this.padDownKeyText.setText(OptionsDialog.keyBindings[13]);
				this.padMiddleKeyText.setText(OptionsDialog.keyBindings[16]);
				this.keyMapLskText.setText(OptionsDialog.keyBindings[17]);
				this.keyMapRskText.setText(OptionsDialog.keyBindings[18]);
				return;
			}
			// Combo item 1 is controller 0, because item 0 is the keyboard.
			int controller = selectionIndex - 1;
			this.num0KeyText.setText(GamepadInput.GetKeyName(controller, 0));
			this.num1KeyText.setText(GamepadInput.GetKeyName(controller, 1));
			this.num2KeyText.setText(GamepadInput.GetKeyName(controller, 2));
			this.num3KeyText.setText(GamepadInput.GetKeyName(controller, 3));
			this.num4KeyText.setText(GamepadInput.GetKeyName(controller, 4));
			this.num5KeyText.setText(GamepadInput.GetKeyName(controller, 5));
			this.num6KeyText.setText(GamepadInput.GetKeyName(controller, 6));
			this.num7KeyText.setText(GamepadInput.GetKeyName(controller, 7));
			this.num8KeyText.setText(GamepadInput.GetKeyName(controller, 8));
			this.num9KeyText.setText(GamepadInput.GetKeyName(controller, 9));
			this.keyStarText.setText(GamepadInput.GetKeyName(controller, 10));
			this.keyHashText.setText(GamepadInput.GetKeyName(controller, 11));
			this.padLeftKeyText.setText(GamepadInput.GetKeyName(controller, 14));
			this.padRightKeyText.setText(GamepadInput.GetKeyName(controller, 15));
			this.padUpKeyText.setText(GamepadInput.GetKeyName(controller, 12));
			this.padDownKeyText.setText(GamepadInput.GetKeyName(controller, 13));
			this.padMiddleKeyText.setText(GamepadInput.GetKeyName(controller, 16));
			this.keyMapLskText.setText(GamepadInput.GetKeyName(controller, 17));
			this.keyMapRskText.setText(GamepadInput.GetKeyName(controller, 18));
		}

		/// <summary>
		/// Single-column tab that holds only the system checkbox group.
		/// </summary>
		private void CreateSystemTab()
		{
			this.systemTab = new Composite(this.tabFolder, 0);
			this.systemTab.setLayout(new GridLayout());
			this.CreateSystemGroup();
		}

		/// <summary>
		/// Single-column tab that holds only the core API checkbox group.
		/// </summary>
		private void CreateCoreApiTab()
		{
			this.coreApiTab = new Composite(this.tabFolder, 0);
			this.coreApiTab.setLayout(new GridLayout());
			this.CreateCoreApiGroup();
		}

		/// <summary>
		/// Adds three checkboxes, for vibration, key repeat and ignoring full-screen requests, that
		/// share one GridData and start from EmulatorState. CollectSettings reads them back, and
		/// only the vibration box has a side effect there.
		/// </summary>
		private void CreateCoreApiGroup()
		{
			GridData gridData;
			(gridData = new GridData()).grabExcessHorizontalSpace = true;
			gridData.verticalAlignment = 2;
			gridData.horizontalAlignment = 4;
			GridData gridData2;
			(gridData2 = new GridData()).horizontalAlignment = 4;
			gridData2.grabExcessHorizontalSpace = true;
			gridData2.grabExcessVerticalSpace = true;
			gridData2.verticalAlignment = 4;
			this.coreApiGroup = new Group(this.coreApiTab, 0);
			this.coreApiGroup.setLayout(new GridLayout());
			this.coreApiGroup.setLayoutData(gridData2);
			this.vibrationCheck = new Button(this.coreApiGroup, 32);
			this.vibrationCheck.setText(Localization.GetLocalizedString("OPTION_COREAPI_VIBRATION", "Enable Vibration APIs."));
			this.vibrationCheck.setLayoutData(gridData);
			this.vibrationCheck.setSelection(EmulatorState.enableVibration);
			this.keyRepeatCheck = new Button(this.coreApiGroup, 32);
			this.keyRepeatCheck.setText(Localization.GetLocalizedString("OPTION_COREAPI_KEY_REPEAT", "Enable Canvas.keyRepeated(int)."));
			this.keyRepeatCheck.setLayoutData(gridData);
			this.keyRepeatCheck.setSelection(EmulatorState.enableKeyRepeat);
			this.ignoreFullScreenCheck = new Button(this.coreApiGroup, 32);
			this.ignoreFullScreenCheck.setText(Localization.GetLocalizedString("OPTION_COREAPI_FULLSCREEN", "Ignore Canvas.setFullScreenMode(boolean)."));
			this.ignoreFullScreenCheck.setLayoutData(gridData);
			this.ignoreFullScreenCheck.setSelection(EmulatorState.ignoreFullScreenMode);
		}

		/// <summary>
		/// Adds eight checkboxes that start from EmulatorState. In CollectSettings, association and
		/// right-click menu trigger native registration calls only when changed; the other six are
		/// copied as plain flags.
		/// </summary>
		private void CreateSystemGroup()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalAlignment = 4;
			gridData.grabExcessHorizontalSpace = true;
			gridData.grabExcessVerticalSpace = true;
			gridData.verticalAlignment = 4;
			this.systemGroup = new Group(this.systemTab, 0);
			this.systemGroup.setLayout(new GridLayout());
			this.systemGroup.setLayoutData(gridData);
			this.associateJarCheck = new Button(this.systemGroup, 32);
			this.associateJarCheck.setText(Localization.GetLocalizedString("OPTION_SYSTEM_ASSOCIATE", "Associate with *.jar files."));
			this.associateJarCheck.setSelection(EmulatorState.associateWithJar);
			this.rightClickMenuCheck = new Button(this.systemGroup, 32);
			this.rightClickMenuCheck.setText(Localization.GetLocalizedString("OPTION_SYSTEM_SHORTCUT", "Add shortcut to right-click menu."));
			this.rightClickMenuCheck.setSelection(EmulatorState.rightClickMenu);
			this.xrayOverlapCheck = new Button(this.systemGroup, 32);
			this.xrayOverlapCheck.setText(Localization.GetLocalizedString("OPTION_SYSTEM_XRAY_BG", "X-Ray View: OverLap images."));
			this.xrayOverlapCheck.setSelection(EmulatorState.xRayOverlapScreen);
			this.xrayClipCheck = new Button(this.systemGroup, 32);
			this.xrayClipCheck.setText(Localization.GetLocalizedString("OPTION_SYSTEM_XRAY_CLIP", "X-Ray View: Show image clipping region."));
			this.xrayClipCheck.setSelection(EmulatorState.xRayShowClipBorder);
			this.infoColorHexCheck = new Button(this.systemGroup, 32);
			this.infoColorHexCheck.setText(Localization.GetLocalizedString("OPTION_SYSTEM_INFO_COLOR", "Info View: Show color in (R,G,B)."));
			this.infoColorHexCheck.setSelection(EmulatorState.infoColorHex);
			this.releasedImgCheck = new Button(this.systemGroup, 32);
			this.releasedImgCheck.setText(Localization.GetLocalizedString("OPTION_SYSTEM_RELEASED_IMG", "Memory View: Record released images."));
			this.releasedImgCheck.setSelection(EmulatorState.recordReleasedImg);
			this.autoGenJadCheck = new Button(this.systemGroup, 32);
			this.autoGenJadCheck.setText(Localization.GetLocalizedString("OPTION_SYSTEM_AUTOGEN_JAD", "Auto Generate Jad file with \"KEmu-Platform\"."));
			this.autoGenJadCheck.setSelection(EmulatorState.autoGenJad);
			this.trackNewCheck = new Button(this.systemGroup, 32);
			this.trackNewCheck.setText(Localization.GetLocalizedString("OPTION_SYSTEM_TRACK_NEW", "Track \"new/new[]...\" operations."));
			this.trackNewCheck.setSelection(EmulatorState.enableNewTrack);
			this.trackMethodCheck = new Button(this.systemGroup, 32);
			this.trackMethodCheck.setText(Localization.GetLocalizedString("OPTION_SYSTEM_TRACK_METHOD", "Track method calls."));
			this.trackMethodCheck.setSelection(EmulatorState.enableMethodTrack);
		}

		/// <summary>
		/// Three-column grid: the font combo first, then one row per size with label, spinner and
		/// preview canvas, then the test text spanning two columns. Spinners start at the stored
		/// sizes with a minimum of 1, and each has its own modify listener. UpdatePreviews draws
		/// the test text with these values.
		/// </summary>
		private void CreateSysFontTab()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalSpan = 2;
			gridData.horizontalAlignment = 4;
			gridData.verticalAlignment = 2;
			gridData.grabExcessVerticalSpace = true;
			gridData.grabExcessHorizontalSpace = true;
			GridData gridData2;
			(gridData2 = new GridData()).horizontalAlignment = 4;
			gridData2.verticalAlignment = 2;
			GridData gridData3;
			(gridData3 = new GridData()).horizontalAlignment = 1;
			gridData3.verticalAlignment = 2;
			GridLayout gridLayout;
			(gridLayout = new GridLayout()).numColumns = 3;
			this.sysFontTab = new Composite(this.tabFolder, 0);
			this.sysFontTab.setLayout(gridLayout);
			this.defaultFontLabel = new CLabel(this.sysFontTab, 0);
			this.defaultFontLabel.setText(Localization.GetLocalizedString("OPTION_FONT_DEFAULT_FONT", "Default Font:"));
			this.defaultFontLabel.setLayoutData(gridData2);
			this.CreateFontCombo();
			this.largeSizeLabel = new CLabel(this.sysFontTab, 0);
			this.largeSizeLabel.setText(Localization.GetLocalizedString("OPTION_FONT_LARGE_SIZE", "Large Size:"));
			this.largeSizeLabel.setLayoutData(gridData3);
			this.largeSizeSpinner = new Spinner(this.sysFontTab, 2048);
			// Because the minimum is 1, a size of 0 can never be selected.
			this.largeSizeSpinner.setMinimum(1);
			this.largeSizeSpinner.setSelection(this.fontLargeSize);
			this.largeSizeSpinner.addModifyListener(new LargeSizeModifyListener(this));
			this.CreateLargePreviewCanvas();
			this.mediumSizeLabel = new CLabel(this.sysFontTab, 0);
			this.mediumSizeLabel.setText(Localization.GetLocalizedString("OPTION_FONT_MIDDLE_SIZE", "Medium Size:"));
			this.mediumSizeSpinner = new Spinner(this.sysFontTab, 2048);
			this.mediumSizeSpinner.setMinimum(1);
			this.mediumSizeSpinner.setSelection(this.fontMediumSize);
			this.mediumSizeSpinner.addModifyListener(new RefreshModifyListener(this));
			this.CreateMediumPreviewCanvas();
			this.smallSizeLabel = new CLabel(this.sysFontTab, 0);
			this.smallSizeLabel.setText(Localization.GetLocalizedString("OPTION_FONT_SMALL_SIZE", "Small Size:"));
			this.smallSizeSpinner = new Spinner(this.sysFontTab, 2048);
			this.smallSizeSpinner.setMinimum(1);
			this.smallSizeSpinner.setSelection(this.fontSmallSize);
			this.smallSizeSpinner.addModifyListener(new ModifyTextListener(this));
			this.CreateSmallPreviewCanvas();
			this.testTextLabel = new CLabel(this.sysFontTab, 0);
			this.testTextLabel.setText(Localization.GetLocalizedString("OPTION_FONT_TEST_TEXT", "Test Text:"));
			this.testText = new Text(this.sysFontTab, 2048);
			this.testText.setText(Localization.GetLocalizedString("OPTION_FONT_TEST_TEXT_TXT", "This is an Example."));
			this.testText.setLayoutData(gridData);
			this.testText.addModifyListener(new TestTextModifyListener(this));
		}

		/// <summary>
		/// Collects the distinct face names of scalable fonts, then non-scalable ones, from the
		/// static display, skipping names that start with "@". It sorts them and selects the one
		/// matching defaultFontName, ignoring case. As soon as the tab is built, defaultFontName is
		/// rewritten to the list's spelling, or to the first sorted name if nothing matches.
		/// </summary>
		private void CreateFontCombo()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalSpan = 2;
			gridData.verticalAlignment = 2;
			gridData.grabExcessHorizontalSpace = true;
			gridData.horizontalAlignment = 4;
			this.fontCombo = new Combo(this.sysFontTab, 8);
			this.fontCombo.setLayoutData(gridData);
			this.fontCombo.addModifyListener(new TextModifiedListener(this));
			// Needs OptionsDialog.display, which ShowDialog sets before building the widgets.
			FontData[] fontList = OptionsDialog.display.getFontList(null, true);
			ArrayList arrayList = new ArrayList();
			for (int i = 0; i < fontList.Length; i++)
			{
				// The contains check keeps each name once across both passes, so a face that is
				// both scalable and non-scalable appears once.
				if (!arrayList.contains(fontList[i].getName()) && !fontList[i].getName().StartsWith("@", StringComparison.Ordinal))
				{
					arrayList.add(fontList[i].getName());
				}
			}
			fontList = OptionsDialog.display.getFontList(null, false);
			for (int i = 0; i < fontList.Length; i++)
			{
				if (!arrayList.contains(fontList[i].getName()) && !fontList[i].getName().StartsWith("@", StringComparison.Ordinal))
				{
					arrayList.add(fontList[i].getName());
				}
			}
			Collections.sort(arrayList);
			// The first sorted name is the fallback when defaultFontName matches nothing.
			string selected = (string)arrayList.get(0);
			for (int i = 0; i < arrayList.size(); i++)
			{
				this.fontCombo.add((string)arrayList.get(i));
				if (string.Equals(this.defaultFontName, (string)arrayList.get(i), StringComparison.OrdinalIgnoreCase))
				{
					selected = (string)arrayList.get(i);
				}
			}
			this.defaultFontName = selected;
			this.fontCombo.setText(this.defaultFontName);
		}

		/// <summary>
		/// The canvas fills its column horizontally, and its size at update time sets the size of
		/// the image UpdatePreviews draws.
		/// </summary>
		private void CreateLargePreviewCanvas()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalAlignment = 4;
			gridData.grabExcessHorizontalSpace = true;
			gridData.verticalAlignment = 2;
			this.largePreviewCanvas = new Canvas(this.sysFontTab, 264192);
			this.largePreviewCanvas.setLayoutData(gridData);
			this.largePreviewCanvas.addPaintListener(new LargePreviewPaintListener(this));
		}

		private void CreateMediumPreviewCanvas()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalAlignment = 4;
			gridData.grabExcessHorizontalSpace = true;
			gridData.verticalAlignment = 2;
			this.mediumPreviewCanvas = new Canvas(this.sysFontTab, 264192);
			this.mediumPreviewCanvas.setLayoutData(gridData);
			this.mediumPreviewCanvas.addPaintListener(new MediumPreviewPaintListener(this));
		}

		private void CreateSmallPreviewCanvas()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalAlignment = 4;
			gridData.grabExcessHorizontalSpace = true;
			gridData.verticalAlignment = 2;
			this.smallPreviewCanvas = new Canvas(this.sysFontTab, 264192);
			this.smallPreviewCanvas.setLayoutData(gridData);
			this.smallPreviewCanvas.addPaintListener(new PaintHandler(this));
		}

		/// <summary>
		/// Three-column grid: the RMS folder label, an editable text box and a browse button, then
		/// a label, a single-column table of record files 160 pixels high, and the Select All and
		/// Clear buttons. The table is filled once here, and the browse listener is attached last.
		/// </summary>
		private void CreateRecordsTab()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalAlignment = 2;
			gridData.verticalAlignment = 2;
			GridData gridData2;
			(gridData2 = new GridData()).horizontalSpan = 3;
			gridData2.verticalAlignment = 2;
			gridData2.horizontalAlignment = 4;
			GridData gridData3;
			(gridData3 = new GridData()).horizontalSpan = 3;
			gridData3.verticalAlignment = 4;
			gridData3.grabExcessHorizontalSpace = true;
			gridData3.grabExcessVerticalSpace = false;
			gridData3.heightHint = 160;
			gridData3.horizontalAlignment = 4;
			GridData gridData4;
			(gridData4 = new GridData()).horizontalAlignment = 4;
			gridData4.grabExcessHorizontalSpace = true;
			gridData4.verticalAlignment = 2;
			GridData gridData5;
			(gridData5 = new GridData()).horizontalAlignment = 4;
			gridData5.verticalAlignment = 2;
			GridLayout gridLayout;
			(gridLayout = new GridLayout()).numColumns = 3;
			this.recordsTab = new Composite(this.tabFolder, 0);
			this.recordsTab.setLayout(gridLayout);
			this.rmsFolderLabel = new CLabel(this.recordsTab, 0);
			this.rmsFolderLabel.setText(Localization.GetLocalizedString("OPTION_RECORDS_RMS_FOLDER", "RMS Folder:"));
			this.rmsFolderLabel.setLayoutData(gridData5);
			this.rmsFolderText = new Text(this.recordsTab, 2048);
			this.rmsFolderText.setEditable(true);
			this.rmsFolderText.setEnabled(true);
			this.rmsFolderText.setLayoutData(gridData4);
			this.rmsFolderText.setText(this.rmsFolder);
			this.browseRmsButton = new Button(this.recordsTab, 8388616);
			this.browseRmsButton.setText("...");
			this.recordsLabel = new CLabel(this.recordsTab, 0);
			this.recordsLabel.setText(Localization.GetLocalizedString("OPTION_RECORDS_RMS_TEXT", "All Records in current folder:"));
			this.recordsLabel.setLayoutData(gridData2);
			this.recordsTable = new Table(this.recordsTab, 2080);
			this.recordsTable.setHeaderVisible(false);
			this.recordsTable.setLayoutData(gridData3);
			this.recordsTable.setLinesVisible(true);
			this.selectAllButton = new Button(this.recordsTab, 8388608);
			this.selectAllButton.setText(Localization.GetLocalizedString("OPTION_RECORDS_SELECT_ALL", "Select All"));
			this.selectAllButton.addSelectionListener(new SelectAllItemsListener(this));
			this.clearRecordsButton = new Button(this.recordsTab, 8388608);
			this.clearRecordsButton.setText(Localization.GetLocalizedString("OPTION_RECORDS_CLEAR_RECORD", "Clear Selected Records"));
			this.clearRecordsButton.setLayoutData(gridData);
			this.clearRecordsButton.addSelectionListener(new ClearRecordsListener(this));
			// A single 200-pixel column holds each record name.
			new TableColumn(this.recordsTable, 0).setWidth(200);
			// Resolving the folder here creates it on disk if it is missing, before the window is
			// shown.
			this.RefreshRecordList();
			this.browseRmsButton.addSelectionListener(new BrowseRmsListener(this));
		}

		/// <summary>
		/// Lists the files in the resolved RMS folder that RecordFileFilter accepts and mirrors
		/// them into the table. It adds or removes rows until the counts match and reuses the rest.
		/// Each row shows the file name without its first character and is unchecked. For example,
		/// 5 rows and 3 files removes row 3 twice, leaving 3 rows; 2 rows and 4 files adds 2 rows.
		/// </summary>
		private void RefreshRecordList()
		{
			// Uses the current text box, not the saved rmsFolder, and creates the folders if they
			// are missing.
			File folder = new File(this.ResolveRmsFolder());
			if (!folder.exists() || !folder.isDirectory())
			{
				return;
			}
			File[] files;
			int num;
			if ((files = folder.listFiles(new RecordFileFilter(this))).Length > this.recordsTable.getItemCount())
			{
				num = files.Length - this.recordsTable.getItemCount();
				while (num > 0)
				{
					new TableItem(this.recordsTable, 0);
					num--;
				}
			}
			else
			{
				while (this.recordsTable.getItemCount() > files.Length)
				{
					// Removing index files.Length each time trims rows from the end until the
					// counts match.
					this.recordsTable.remove(files.Length);
				}
			}
			for (num = 0; num < files.Length; num++)
			{
				TableItem item;
				(item = this.recordsTable.getItem(num)).setText(0, files[num].getName().Substring(1));
				item.setChecked(false);
			}
		}

		/// <summary>
		/// Single-column tab that holds only the proxy group.
		/// </summary>
		private void CreateNetworkTab()
		{
			this.networkTab = new Composite(this.tabFolder, 0);
			this.networkTab.setLayout(new GridLayout());
			this.CreateProxyGroup();
		}

		/// <summary>
		/// Four-column proxy group: the type row, then host and port, username and password,
		/// domain, and a Connect button. Fields start from EmulatorState. The modify listener is
		/// attached after every field is filled, and the stored type is selected last.
		/// </summary>
		private void CreateProxyGroup()
		{
			GridData gridData;
			(gridData = new GridData()).horizontalSpan = 2;
			gridData.verticalAlignment = 2;
			gridData.horizontalAlignment = 2;
			GridData gridData2;
			(gridData2 = new GridData()).horizontalAlignment = 4;
			gridData2.grabExcessHorizontalSpace = true;
			gridData2.verticalAlignment = 2;
			GridData gridData3;
			(gridData3 = new GridData()).horizontalAlignment = 3;
			gridData3.verticalAlignment = 2;
			GridData gridData4;
			(gridData4 = new GridData()).horizontalAlignment = 4;
			gridData4.grabExcessHorizontalSpace = true;
			gridData4.verticalAlignment = 2;
			GridData gridData5;
			(gridData5 = new GridData()).horizontalAlignment = 3;
			gridData5.verticalAlignment = 2;
			GridData gridData6;
			(gridData6 = new GridData()).horizontalAlignment = 3;
			gridData6.verticalAlignment = 2;
			GridData gridData7;
			(gridData7 = new GridData()).horizontalAlignment = 4;
			gridData7.widthHint = 40;
			gridData7.grabExcessHorizontalSpace = true;
			gridData7.verticalAlignment = 2;
			GridData gridData8;
			(gridData8 = new GridData()).horizontalAlignment = 4;
			gridData8.widthHint = 50;
			gridData8.grabExcessHorizontalSpace = true;
			gridData8.verticalAlignment = 2;
			GridLayout gridLayout;
			(gridLayout = new GridLayout()).numColumns = 4;
			GridData gridData9;
			(gridData9 = new GridData()).horizontalAlignment = 4;
			gridData9.grabExcessHorizontalSpace = true;
			gridData9.grabExcessVerticalSpace = true;
			gridData9.verticalAlignment = 1;
			this.proxyGroup = new Group(this.networkTab, 0);
			this.proxyGroup.setText(Localization.GetLocalizedString("OPTION_NETWORK_PROXY", "Proxy"));
			this.proxyGroup.setLayout(gridLayout);
			this.proxyGroup.setLayoutData(gridData9);
			this.proxyTypeLabel = new CLabel(this.proxyGroup, 0);
			this.proxyTypeLabel.setText(Localization.GetLocalizedString("OPTION_NETWORK_PROXY_TYPE", "ProxyType:"));
			this.CreateProxyTypeCombo();
			// A blank label fills the fourth cell after the type label and the two-column combo,
			// so the host label starts a new row.
			this.proxySpacerLabel = new CLabel(this.proxyGroup, 0);
			this.proxySpacerLabel.setText("");
			this.proxyHostLabel = new CLabel(this.proxyGroup, 0);
			this.proxyHostLabel.setText(Localization.GetLocalizedString("OPTION_NETWORK_HOST", "Host:"));
			this.proxyHostLabel.setLayoutData(gridData6);
			this.proxyHostText = new Text(this.proxyGroup, 2048);
			this.proxyHostText.setLayoutData(gridData8);
			this.proxyHostText.setText(EmulatorState.proxyHost);
			this.proxyPortLabel = new CLabel(this.proxyGroup, 0);
			this.proxyPortLabel.setText(Localization.GetLocalizedString("OPTION_NETWORK_PORT", "Port:"));
			this.proxyPortText = new Text(this.proxyGroup, 2048);
			this.proxyPortText.setText(EmulatorState.proxyPort);
			this.proxyPortText.setLayoutData(gridData7);
			this.proxyUserLabel = new CLabel(this.proxyGroup, 0);
			this.proxyUserLabel.setText(Localization.GetLocalizedString("OPTION_NETWORK_USERNAME", "Username:"));
			this.proxyUserLabel.setLayoutData(gridData5);
			this.proxyUserText = new Text(this.proxyGroup, 2048);
			this.proxyUserText.setLayoutData(gridData4);
			this.proxyUserText.setText(EmulatorState.proxyUsername);
			this.proxyPassLabel = new CLabel(this.proxyGroup, 0);
			this.proxyPassLabel.setText(Localization.GetLocalizedString("OPTION_NETWORK_PASSWORD", "Password:"));
			this.proxyPassText = new Text(this.proxyGroup, 4196352);
			this.proxyPassText.setText(EmulatorState.proxyPassword);
			this.proxyPassText.setLayoutData(gridData7);
			this.proxyDomainLabel = new CLabel(this.proxyGroup, 0);
			this.proxyDomainLabel.setText(Localization.GetLocalizedString("OPTION_NETWORK_DOMAIN", "Domain:"));
			this.proxyDomainLabel.setLayoutData(gridData3);
			this.proxyDomainText = new Text(this.proxyGroup, 2048);
			this.proxyDomainText.setLayoutData(gridData2);
			this.proxyDomainText.setText(EmulatorState.proxyDomain);
			this.connectButton = new Button(this.proxyGroup, 8388608);
			this.connectButton.setText(Localization.GetLocalizedString("OPTION_NETWORK_CONNECT", "Connect"));
			this.connectButton.setLayoutData(gridData);
			this.connectButton.addSelectionListener(new ConnectListener(this));
			this.proxyTypeCombo.addModifyListener(new ProxyTypeModifyListener(this));
			this.proxyTypeCombo.select(EmulatorState.proxyType);
		}

		/// <summary>
		/// Copies Emulator.deviceName into the stored name, which GetDeviceFolderName uses for the
		/// RMS subfolder and setCustomProperties compares against.
		/// </summary>
		public void resetDeviceName()
		{
			this.deviceName = Emulator.deviceName;
		}

		/// <summary>
		/// Return the stored sizes as loaded or last collected, not the live spinner values.
		/// </summary>
		public int getFontSmallSize()
		{
			return this.fontSmallSize;
		}

		public int getFontMediumSize()
		{
			return this.fontMediumSize;
		}

		public int getFontLargeSize()
		{
			return this.fontLargeSize;
		}

		/// <summary>
		/// These setters only change the stored fields. The widgets pick up the values the next
		/// time the tabs are built, and saveProperties writes them.
		/// </summary>
		public void setDefaultFontName(string str)
		{
			this.defaultFontName = str;
		}

		public void setFontSmallSize(int i)
		{
			this.fontSmallSize = i;
		}

		/// <summary>
		/// Stores i as the medium font size.
		/// </summary>
		public void getFontMediumSize(int i)
		{
			this.fontMediumSize = i;
		}

		/// <summary>
		/// Stores i as the large font size.
		/// </summary>
		public void getFontLargeSize(int i)
		{
			this.fontLargeSize = i;
		}

		/// <summary>
		/// Same resolution and folder creation as ResolveRmsFolder, but it starts from the stored
		/// rmsFolder field, so it works without the window. Text with no leading dot or slash, such
		/// as "rms", stays a relative path resolved against the process working directory, giving
		/// "rms\Dev_240x320\" for device Dev at 240x320.
		/// </summary>
		public string getRmsFolderPath()
		{
			string text;
			if ((text = this.rmsFolder).StartsWith(".", StringComparison.Ordinal))
			{
				text = new StringBuffer().append(Emulator.getAbsolutePath()).append(text.Substring(1)).toString();
			}
			else if (text.StartsWith("/", StringComparison.Ordinal) || text.StartsWith("\\", StringComparison.Ordinal))
			{
				text = new StringBuffer().append(Emulator.getAbsolutePath()).append(text).toString();
			}
			File file = new File(text);
			if (!file.exists() || !file.isDirectory())
			{
				file.mkdirs();
			}
			text = new StringBuffer().append(text).append("\\").append(this.GetDeviceFolderName()).toString();
			File deviceFolder = new File(text);
			if (!deviceFolder.exists() || !deviceFolder.isDirectory())
			{
				deviceFolder.mkdirs();
			}
			return new StringBuffer().append(text).append("\\").toString();
		}

		/// <summary>
		/// Pushes the stored screen size and the seven key codes into DeviceProfiles, then calls
		/// DeviceProfiles.a(). It does this only when the stored device name equals
		/// Emulator.deviceName, ignoring case; for any other device it returns without a call.
		/// </summary>
		public void setCustomProperties()
		{
			if (!string.Equals(this.deviceName, Emulator.deviceName, StringComparison.OrdinalIgnoreCase))
			{
				return;
			}
			DeviceProfiles.a("SCREEN_WIDTH", this.screenWidth);
			DeviceProfiles.a("SCREEN_HEIGHT", this.screenHeight);
			DeviceProfiles.a("KEY_S1", this.keyLsoft);
			DeviceProfiles.a("KEY_S2", this.keyRsoft);
			DeviceProfiles.a("KEY_FIRE", this.keyFire);
			DeviceProfiles.a("KEY_UP", this.keyUp);
			DeviceProfiles.a("KEY_DOWN", this.keyDown);
			DeviceProfiles.a("KEY_LEFT", this.keyLeft);
			DeviceProfiles.a("KEY_RIGHT", this.keyRight);
			DeviceProfiles.a();
		}

		/// <summary>
		/// Reverse of setCustomProperties: reloads the nine stored strings from DeviceProfiles.isq
		/// under the same keys. Widget text is not touched, so FillCustomProperties is needed to
		/// show the new values.
		/// </summary>
		public void updateCustomProperties()
		{
			this.screenWidth = DeviceProfiles.isq("SCREEN_WIDTH");
			this.screenHeight = DeviceProfiles.isq("SCREEN_HEIGHT");
			this.keyLsoft = DeviceProfiles.isq("KEY_S1");
			this.keyRsoft = DeviceProfiles.isq("KEY_S2");
			this.keyFire = DeviceProfiles.isq("KEY_FIRE");
			this.keyUp = DeviceProfiles.isq("KEY_UP");
			this.keyDown = DeviceProfiles.isq("KEY_DOWN");
			this.keyLeft = DeviceProfiles.isq("KEY_LEFT");
			this.keyRight = DeviceProfiles.isq("KEY_RIGHT");
		}

		/// <summary>
		/// Returns false when the key map tab has not been built or the window was closed and the
		/// combo disposed. Otherwise it passes a ControllerRefreshTask for this dialog to
		/// RunnableDispatcher.b and returns true.
		/// </summary>
		public bool updateController()
		{
			if (this.controllerCombo == null || this.controllerCombo.isDisposed())
			{
				return false;
			}
			RunnableDispatcher.b(new ControllerRefreshTask(this));
			return true;
		}

		internal static Combo GetDeviceCombo(OptionsDialog dialog)
		{
			return dialog.deviceCombo;
		}

		internal static void InvokeFillCustomProperties(OptionsDialog dialog)
		{
			dialog.FillCustomProperties();
		}

		internal static IImage GetSmallPreviewImage(OptionsDialog dialog)
		{
			return dialog.smallPreviewImage;
		}

		/// <summary>
		/// Allocates the 19 binding slots once per process. They hold null until StoreKeyBindings
		/// first runs at the end of CreateKeyMapTab.
		/// </summary>
		static OptionsDialog()
		{
			OptionsDialog.keyBindings = new string[19];
		}
	}
}
