/*
 * Maps keys between host codes, nineteen key slots and MIDP key codes. Slots 0–11 are the keypad
 * with fixed codes; slots 12–18 are the arrows, fire and soft keys, whose codes a() copies from
 * the current device profile. c turns a host key code into a slot through swtKeyNames and
 * keyNames, while GetKeyCode and getKeyCode turn slots into the profile's codes. The three
 * 19-entry arrays are parallel and indexed by slot.
 */
namespace emulator
{
	public sealed class KeyCodeTable : java.lang.Object
	{
		public static string[] KeyMap = new string[19];

		public static string[] defaultKeyCodes = new string[] { "48", "49", "50", "51", "52", "53", "54", "55", "56", "57", "42", "35", "-1", "-2", "-3", "-4", "-5", "-6", "-7" };

		/// <summary>
		/// Cache for c, from host code string to slot, with -1 included; a() clears it.
		/// </summary>
		public static java.util.Hashtable eda = new java.util.Hashtable();

		/// <summary>
		/// Slot names, matched case-insensitively against the host key's name in c; a(int, string)
		/// may rename them.
		/// </summary>
		private static string[] keyNames = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "*", "/", "UP", "DOWN", "LEFT", "RIGHT", "ENTER", "F1", "F2" };

		private static java.util.Hashtable swtKeyNames = new java.util.Hashtable();

		private static java.util.Hashtable keyNameSet = new java.util.Hashtable();

		public static string a(string swtKeyCode)
		{
			return (string)KeyCodeTable.swtKeyNames.get(swtKeyCode);
		}

		public static string b(string keyName)
		{
			if (keyName == null)
			{
				return null;
			}
			// Returns the canonical name when it is known, so " enter " gives "ENTER" and an
			// unknown name gives null.
			return (string)KeyCodeTable.keyNameSet.get(keyName.Trim().ToUpperInvariant());
		}

		public static void a(int index, string keyName)
		{
			if (keyName != null)
			{
				KeyCodeTable.keyNames[index] = keyName;
			}
		}

		public static string iuz(int index)
		{
			return KeyCodeTable.keyNames[index];
		}

		public static void a()
		{
			for (int i = 0; i < 12; i++)
			{
				KeyCodeTable.KeyMap[i] = KeyCodeTable.defaultKeyCodes[i];
			}
			KeyCodeTable.KeyMap[12] = DeviceProfiles.isq("KEY_UP");
			KeyCodeTable.KeyMap[13] = DeviceProfiles.isq("KEY_DOWN");
			KeyCodeTable.KeyMap[14] = DeviceProfiles.isq("KEY_LEFT");
			KeyCodeTable.KeyMap[15] = DeviceProfiles.isq("KEY_RIGHT");
			KeyCodeTable.KeyMap[16] = DeviceProfiles.isq("KEY_FIRE");
			KeyCodeTable.KeyMap[17] = DeviceProfiles.isq("KEY_S1");
			KeyCodeTable.KeyMap[18] = DeviceProfiles.isq("KEY_S2");
			KeyCodeTable.eda.clear();
		}

		public static string GetKeyCode(int defaultKeyCode)
		{
			string code = java.lang.String.valueOf(defaultKeyCode);
			for (int i = 0; i < 19; i++)
			{
				// For example, with the fifth profile current, -1 is slot 12 and gives "-59"; a
				// code in no slot, such as 100, comes back as "100".
				if (java.lang.String.instancehelper_equals(KeyCodeTable.defaultKeyCodes[i], code))
				{
					return KeyCodeTable.KeyMap[i];
				}
			}
			return code;
		}

		public static int getKeyCode(int gameAction)
		{
			// The cases are the MIDP game actions: UP 1, LEFT 2, RIGHT 5, DOWN 6, FIRE 8, and
			// GAME_A to GAME_D as 9–12, the last four taken from keypad keys 1, 3, 7 and 9; any
			// other action gives 0.
			switch (gameAction)
			{
			case 1:
				return java.lang.Integer.parseInt(KeyCodeTable.KeyMap[12]);
			case 6:
				return java.lang.Integer.parseInt(KeyCodeTable.KeyMap[13]);
			case 2:
				return java.lang.Integer.parseInt(KeyCodeTable.KeyMap[14]);
			case 5:
				return java.lang.Integer.parseInt(KeyCodeTable.KeyMap[15]);
			case 8:
				return java.lang.Integer.parseInt(KeyCodeTable.KeyMap[16]);
			case 9:
				return java.lang.Integer.parseInt(KeyCodeTable.KeyMap[1]);
			case 10:
				return java.lang.Integer.parseInt(KeyCodeTable.KeyMap[3]);
			case 11:
				return java.lang.Integer.parseInt(KeyCodeTable.KeyMap[7]);
			case 12:
				return java.lang.Integer.parseInt(KeyCodeTable.KeyMap[9]);
			default:
				return 0;
			}
		}

		internal static int c(int swtKeyCode)
		{
			string code = java.lang.String.valueOf(swtKeyCode);
			java.lang.Integer cached = (java.lang.Integer)KeyCodeTable.eda.get(code);
			// A cached -1 is returned too, so a miss is also remembered.
			if (cached != null)
			{
				return cached.intValue();
			}
			string keyName = KeyCodeTable.a(code);
			int index = -1;
			// For example, host code 50 is named "2" and lands in slot 2, code 1 is "UP" and slot
			// 12, and code 32, "SPACE", matches no slot and gives -1.
			for (int i = 0; keyName != null && i < 19; i++)
			{
				if (java.lang.String.instancehelper_equalsIgnoreCase(keyName, KeyCodeTable.keyNames[i]))
				{
					index = i;
					break;
				}
			}
			// Stored only while the key cache is on; entries already cached are still used when it
			// is off.
			if (EmulatorState.enableKeyCache)
			{
				KeyCodeTable.eda.put(code, new java.lang.Integer(index));
			}
			return index;
		}

		public static java.io.InputStream GetResourceAsStream(object obj, string name)
		{
			if (java.lang.String.instancehelper_startsWith(name, "/"))
			{
				// A leading slash is dropped so the name resolves relative to the MIDlet's
				// directory.
				name = java.lang.String.instancehelper_substring(name, 1);
			}
			try
			{
				return new java.io.FileInputStream(new java.io.File(System.IO.Path.GetDirectoryName(Emulator.midletJar), name));
			}
			catch (java.io.IOException)
			{
				return null;
			}
		}

		static KeyCodeTable()
		{
			for (int i = 0; i < 10; i++)
			{
				// Host codes 48–57 are named "0"–"9", 97–122 "A"–"Z" and 10–21 "F1"–"F12".
				KeyCodeTable.swtKeyNames.put(java.lang.String.valueOf(48 + i), java.lang.String.valueOf(i));
			}
			for (int i = 0; i < 26; i++)
			{
				KeyCodeTable.swtKeyNames.put(java.lang.String.valueOf(97 + i), java.lang.String.valueOf((char)(65 + i)));
			}
			for (int i = 0; i < 12; i++)
			{
				KeyCodeTable.swtKeyNames.put(java.lang.String.valueOf(10 + i), new java.lang.StringBuffer().append("F").append(i + 1).toString());
			}
			KeyCodeTable.swtKeyNames.put("1", "UP");
			KeyCodeTable.swtKeyNames.put("2", "DOWN");
			KeyCodeTable.swtKeyNames.put("3", "LEFT");
			KeyCodeTable.swtKeyNames.put("4", "RIGHT");
			KeyCodeTable.swtKeyNames.put("13", "ENTER");
			KeyCodeTable.swtKeyNames.put("80", "ENTER");
			KeyCodeTable.swtKeyNames.put("32", "SPACE");
			KeyCodeTable.swtKeyNames.put("8", "BACKSPACE");
			KeyCodeTable.swtKeyNames.put("27", "ESC");
			KeyCodeTable.swtKeyNames.put("42", "*");
			KeyCodeTable.swtKeyNames.put("43", "+");
			KeyCodeTable.swtKeyNames.put("45", "-");
			KeyCodeTable.swtKeyNames.put("46", ".");
			KeyCodeTable.swtKeyNames.put("47", "/");
			java.util.Enumeration names = KeyCodeTable.swtKeyNames.elements();
			while (names.hasMoreElements())
			{
				string keyName = (string)names.nextElement();
				KeyCodeTable.keyNameSet.put(keyName, keyName);
			}
			// Reading profile keys here runs the DeviceProfiles static constructor first, so dui
			// is already set.
			KeyCodeTable.a();
		}
	}
}
