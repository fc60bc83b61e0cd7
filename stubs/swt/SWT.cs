// Replaces org.eclipse.swt.SWT (style, event and key constants, real SWT values), SWTException and org.eclipse.swt.internal.SWTEventListener, for the WinForms/System.Drawing SWT replacement.
namespace org.eclipse.swt
{
	public class SWT : java.lang.Object
	{
		// event types
		public const int KeyDown = 1, KeyUp = 2, MouseDown = 3, MouseUp = 4, MouseMove = 5, MouseDoubleClick = 8,
			Paint = 9, Move = 10, Resize = 11, Dispose = 12, Selection = 13, DefaultSelection = 14,
			FocusIn = 15, FocusOut = 16, Iconify = 19, Deiconify = 20, Close = 21, Modify = 24,
			Activate = 26, Deactivate = 27, MouseWheel = 37;
		// styles
		public const int NONE = 0, DEFAULT = -1, BAR = 1 << 1, DROP_DOWN = 1 << 2, SEPARATOR = 1 << 1, TOGGLE = 1 << 1,
			ARROW = 1 << 2, PUSH = 1 << 3, RADIO = 1 << 4, CHECK = 1 << 5, CASCADE = 1 << 6, MULTI = 1 << 1,
			READ_ONLY = 1 << 3, WRAP = 1 << 6, SIMPLE = 1 << 6, PASSWORD = 1 << 22, NO_TRIM = 1 << 3,
			RESIZE = 1 << 4, TITLE = 1 << 5, CLOSE = 1 << 6, MIN = 1 << 7, MAX = 1 << 10,
			H_SCROLL = 1 << 8, V_SCROLL = 1 << 9, BORDER = 1 << 11, ON_TOP = 1 << 14, TOOL = 1 << 2,
			SHELL_TRIM = CLOSE | TITLE | MIN | MAX | RESIZE, APPLICATION_MODAL = 1 << 16,
			FULL_SELECTION = 1 << 16, FLAT = 1 << 23, NO_BACKGROUND = 1 << 18, DOUBLE_BUFFERED = 1 << 29,
			DOWN = 1 << 10, LEAD = 1 << 14, LEFT = LEAD, TRAIL = 1 << 17, RIGHT = TRAIL,
			CENTER = 1 << 24, VERTICAL = 1 << 9, FILL = 4, SAVE = 1 << 13;
		// message box icons and buttons
		public const int ICON_ERROR = 1, ICON_INFORMATION = 2, ICON_QUESTION = 4, ICON_WARNING = 8,
			OK = 32, YES = 64, NO = 128, CANCEL = 256, ABORT = 512, RETRY = 1024, IGNORE = 2048;
		// fonts
		public const int BOLD = 1, ITALIC = 2;
		// modifier masks and keys
		public const int ALT = 1 << 16, SHIFT = 1 << 17, CTRL = 1 << 18;
		public const int KEYCODE_BIT = 1 << 24;
		public const int ARROW_UP = KEYCODE_BIT + 1, ARROW_DOWN = KEYCODE_BIT + 2, ARROW_LEFT = KEYCODE_BIT + 3, ARROW_RIGHT = KEYCODE_BIT + 4,
			PAGE_UP = KEYCODE_BIT + 5, PAGE_DOWN = KEYCODE_BIT + 6, HOME = KEYCODE_BIT + 7, END = KEYCODE_BIT + 8, INSERT = KEYCODE_BIT + 9,
			F1 = KEYCODE_BIT + 10,
			KEYPAD_MULTIPLY = KEYCODE_BIT + 42, KEYPAD_ADD = KEYCODE_BIT + 43, KEYPAD_SUBTRACT = KEYCODE_BIT + 45, KEYPAD_DECIMAL = KEYCODE_BIT + 46,
			KEYPAD_DIVIDE = KEYCODE_BIT + 47, KEYPAD_0 = KEYCODE_BIT + 48,
			CAPS_LOCK = KEYCODE_BIT + 82, NUM_LOCK = KEYCODE_BIT + 83, SCROLL_LOCK = KEYCODE_BIT + 84,
			PAUSE = KEYCODE_BIT + 85, PRINT_SCREEN = KEYCODE_BIT + 87;
		public const char BS = '\b', CR = '\r', DEL = (char)0x7F, ESC = (char)0x1B, TAB = '\t';
		// system colours
		public const int COLOR_WHITE = 1, COLOR_DARK_GRAY = 16;
	}
}

namespace org.eclipse.swt
{
	public class SWTException : java.lang.RuntimeException
	{
		public SWTException(string message)
			: base(message)
		{
		}
	}
}

namespace org.eclipse.swt.@internal
{
	public interface SWTEventListener : java.util.EventListener
	{
	}
}
