// Replaces org.eclipse.swt.SWT (style, event and key constants, real SWT values), SWTException and org.eclipse.swt.internal.SWTEventListener, for the WinForms/System.Drawing SWT replacement.
namespace org.eclipse.swt
{
	public class SWT : java.lang.Object
	{
		// event types
		public const int None = 0, KeyDown = 1, KeyUp = 2, MouseDown = 3, MouseUp = 4, MouseMove = 5, MouseEnter = 6, MouseExit = 7,
			MouseDoubleClick = 8, Paint = 9, Move = 10, Resize = 11, Dispose = 12, Selection = 13, DefaultSelection = 14,
			FocusIn = 15, FocusOut = 16, Expand = 17, Collapse = 18, Iconify = 19, Deiconify = 20, Close = 21, Show = 22, Hide = 23,
			Modify = 24, Verify = 25, Activate = 26, Deactivate = 27, MouseWheel = 37;
		// styles
		public const int NONE = 0, DEFAULT = -1, BAR = 1 << 1, DROP_DOWN = 1 << 2, POP_UP = 1 << 3, SEPARATOR = 1 << 1, TOGGLE = 1 << 1,
			ARROW = 1 << 2, PUSH = 1 << 3, RADIO = 1 << 4, CHECK = 1 << 5, CASCADE = 1 << 6, MULTI = 1 << 1, SINGLE = 1 << 2,
			READ_ONLY = 1 << 3, WRAP = 1 << 6, SIMPLE = 1 << 6, PASSWORD = 1 << 22, SHADOW_IN = 1 << 2, SHADOW_OUT = 1 << 3,
			NO_TRIM = 1 << 3, RESIZE = 1 << 4, TITLE = 1 << 5, CLOSE = 1 << 6, MENU = CLOSE, MIN = 1 << 7, MAX = 1 << 10,
			H_SCROLL = 1 << 8, V_SCROLL = 1 << 9, BORDER = 1 << 11, ON_TOP = 1 << 14, TOOL = 1 << 2,
			SHELL_TRIM = CLOSE | TITLE | MIN | MAX | RESIZE, DIALOG_TRIM = TITLE | CLOSE | BORDER,
			MODELESS = 0, PRIMARY_MODAL = 1 << 15, APPLICATION_MODAL = 1 << 16, SYSTEM_MODAL = 1 << 17,
			FULL_SELECTION = 1 << 16, FLAT = 1 << 23, NO_BACKGROUND = 1 << 18, NO_FOCUS = 1 << 19, DOUBLE_BUFFERED = 1 << 29,
			UP = 1 << 7, TOP = UP, DOWN = 1 << 10, BOTTOM = DOWN, LEAD = 1 << 14, LEFT = LEAD, TRAIL = 1 << 17, RIGHT = TRAIL,
			CENTER = 1 << 24, HORIZONTAL = 1 << 8, VERTICAL = 1 << 9, BEGINNING = 1, FILL = 4,
			OPEN = 1 << 12, SAVE = 1 << 13;
		// message box icons and buttons
		public const int ICON_ERROR = 1, ICON_INFORMATION = 2, ICON_QUESTION = 4, ICON_WARNING = 8, ICON_WORKING = 16,
			OK = 32, YES = 64, NO = 128, CANCEL = 256, ABORT = 512, RETRY = 1024, IGNORE = 2048;
		// fonts
		public const int NORMAL = 0, BOLD = 1, ITALIC = 2;
		// modifier masks and keys
		public const int ALT = 1 << 16, SHIFT = 1 << 17, CTRL = 1 << 18, COMMAND = 1 << 22, MOD1 = CTRL, MOD2 = SHIFT, MOD3 = ALT,
			BUTTON1 = 1 << 19, BUTTON2 = 1 << 20, BUTTON3 = 1 << 21, MODIFIER_MASK = ALT | SHIFT | CTRL | COMMAND;
		public const int KEYCODE_BIT = 1 << 24;
		public const int ARROW_UP = KEYCODE_BIT + 1, ARROW_DOWN = KEYCODE_BIT + 2, ARROW_LEFT = KEYCODE_BIT + 3, ARROW_RIGHT = KEYCODE_BIT + 4,
			PAGE_UP = KEYCODE_BIT + 5, PAGE_DOWN = KEYCODE_BIT + 6, HOME = KEYCODE_BIT + 7, END = KEYCODE_BIT + 8, INSERT = KEYCODE_BIT + 9,
			F1 = KEYCODE_BIT + 10, F2 = KEYCODE_BIT + 11, F3 = KEYCODE_BIT + 12, F4 = KEYCODE_BIT + 13, F5 = KEYCODE_BIT + 14, F6 = KEYCODE_BIT + 15,
			F7 = KEYCODE_BIT + 16, F8 = KEYCODE_BIT + 17, F9 = KEYCODE_BIT + 18, F10 = KEYCODE_BIT + 19, F11 = KEYCODE_BIT + 20, F12 = KEYCODE_BIT + 21,
			KEYPAD_MULTIPLY = KEYCODE_BIT + 42, KEYPAD_ADD = KEYCODE_BIT + 43, KEYPAD_SUBTRACT = KEYCODE_BIT + 45, KEYPAD_DECIMAL = KEYCODE_BIT + 46,
			KEYPAD_DIVIDE = KEYCODE_BIT + 47, KEYPAD_0 = KEYCODE_BIT + 48, KEYPAD_1 = KEYCODE_BIT + 49, KEYPAD_2 = KEYCODE_BIT + 50,
			KEYPAD_3 = KEYCODE_BIT + 51, KEYPAD_4 = KEYCODE_BIT + 52, KEYPAD_5 = KEYCODE_BIT + 53, KEYPAD_6 = KEYCODE_BIT + 54,
			KEYPAD_7 = KEYCODE_BIT + 55, KEYPAD_8 = KEYCODE_BIT + 56, KEYPAD_9 = KEYCODE_BIT + 57, KEYPAD_EQUAL = KEYCODE_BIT + 61,
			KEYPAD_CR = KEYCODE_BIT + 80, CAPS_LOCK = KEYCODE_BIT + 82, NUM_LOCK = KEYCODE_BIT + 83, SCROLL_LOCK = KEYCODE_BIT + 84,
			PAUSE = KEYCODE_BIT + 85, PRINT_SCREEN = KEYCODE_BIT + 87;
		public const char BS = '\b', CR = '\r', DEL = (char)0x7F, ESC = (char)0x1B, LF = '\n', TAB = '\t', SPACE = ' ';
		// system colours
		public const int COLOR_WHITE = 1, COLOR_BLACK = 2, COLOR_RED = 3, COLOR_DARK_RED = 4, COLOR_GREEN = 5, COLOR_DARK_GREEN = 6,
			COLOR_YELLOW = 7, COLOR_DARK_YELLOW = 8, COLOR_BLUE = 9, COLOR_DARK_BLUE = 10, COLOR_MAGENTA = 11, COLOR_DARK_MAGENTA = 12,
			COLOR_CYAN = 13, COLOR_DARK_CYAN = 14, COLOR_GRAY = 15, COLOR_DARK_GRAY = 16, COLOR_WIDGET_FOREGROUND = 21,
			COLOR_WIDGET_BACKGROUND = 22, COLOR_LIST_FOREGROUND = 24, COLOR_LIST_BACKGROUND = 25, COLOR_INFO_FOREGROUND = 28,
			COLOR_INFO_BACKGROUND = 29;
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
