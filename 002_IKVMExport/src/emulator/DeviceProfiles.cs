/*
 * Keeps the built-in device profiles and the one in use, dui, whose properties supply the screen
 * size and the key codes that KeyCodeTable maps to. The static constructor adds five profiles,
 * makes the first one current and reads its screen size. Emulator.run later swaps dui through isp,
 * and screenWidth and screenHeight only follow a new profile once a() runs again.
 */
namespace emulator
{
	public sealed class DeviceProfiles : java.lang.Object
	{
		public static g dui;

		private static java.util.Vector devices = new java.util.Vector();

		internal static int screenWidth;

		internal static int screenHeight;

		public static java.util.Enumeration iss()
		{
			java.util.Vector names = new java.util.Vector();
			for (int i = 0; i < DeviceProfiles.devices.size(); i++)
			{
				names.addElement(((g)DeviceProfiles.devices.elementAt(i)).name);
			}
			return names.elements();
		}

		public static g isp(string name)
		{
			for (int i = 0; i < DeviceProfiles.devices.size(); i++)
			{
				g device = (g)DeviceProfiles.devices.elementAt(i);
				if (java.lang.String.instancehelper_equalsIgnoreCase(device.name, name))
				{
					return device;
				}
			}
			// When nothing matches, including a null name, this falls back to the first profile;
			// the static constructor guarantees the list is never empty.
			return (g)DeviceProfiles.devices.elementAt(0);
		}

		public static string isq(string key)
		{
			return DeviceProfiles.dui.a(key);
		}

		public static void a(string key, string value)
		{
			DeviceProfiles.dui.a(key, value);
		}

		public static void a()
		{
			try
			{
				// A missing key hands parseInt a null, which also throws NumberFormatException, so
				// the catch covers absent and non-numeric values alike.
				DeviceProfiles.screenWidth = DeviceProfiles.dui.b("SCREEN_WIDTH");
				DeviceProfiles.screenHeight = DeviceProfiles.dui.b("SCREEN_HEIGHT");
			}
			catch (java.lang.NumberFormatException)
			{
				// as OptionsDialog does when property.txt can't be read: the default 240x320
				DeviceProfiles.screenWidth = 240;
				DeviceProfiles.screenHeight = 320;
			}
		}

		static DeviceProfiles()
		{
			DeviceProfiles.devices.addElement(new g("SonyEricssonK800", 240, 320, -6, -7, -5, -1, -2, -3, -4));
			DeviceProfiles.devices.addElement(new g("Nokia", 240, 320, -6, -7, -5, -1, -2, -3, -4));
			DeviceProfiles.devices.addElement(new g("NokiaS40", 128, 160, -6, -7, -5, -1, -2, -3, -4));
			DeviceProfiles.devices.addElement(new g("Motorola", 176, 220, -21, -22, -20, -1, -6, -2, -5));
			DeviceProfiles.devices.addElement(new g("Siemens", 132, 176, -1, -4, -26, -59, -60, -61, -62));
			DeviceProfiles.dui = (g)DeviceProfiles.devices.elementAt(0);
			DeviceProfiles.a();
		}
	}
}
