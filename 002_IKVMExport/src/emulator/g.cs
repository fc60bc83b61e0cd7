/*
 * A device profile: a name plus string properties, with the screen size and seven key codes stored
 * by the constructor as decimal text, so a width of 176 becomes "176". a reads and writes a
 * property, and a missing key reads as null. b parses a property, so a missing or non-numeric
 * value throws NumberFormatException, which DeviceProfiles.a catches for the screen size.
 */
namespace emulator
{
	public sealed class g : java.lang.Object
	{
		internal string name;

		internal java.util.Hashtable properties;

		internal g(string name, int width, int height, int lsoft, int rsoft, int fire, int up, int down, int left, int right)
		{
			this.name = name;
			this.properties = new java.util.Hashtable();
			this.properties.put("SCREEN_WIDTH", java.lang.String.valueOf(width));
			this.properties.put("SCREEN_HEIGHT", java.lang.String.valueOf(height));
			this.properties.put("KEY_S1", java.lang.String.valueOf(lsoft));
			this.properties.put("KEY_S2", java.lang.String.valueOf(rsoft));
			this.properties.put("KEY_FIRE", java.lang.String.valueOf(fire));
			this.properties.put("KEY_UP", java.lang.String.valueOf(up));
			this.properties.put("KEY_DOWN", java.lang.String.valueOf(down));
			this.properties.put("KEY_LEFT", java.lang.String.valueOf(left));
			this.properties.put("KEY_RIGHT", java.lang.String.valueOf(right));
		}

		internal string a(string key)
		{
			return (string)this.properties.get(key);
		}

		internal void a(string key, string value)
		{
			this.properties.put(key, value);
		}

		internal int b(string key)
		{
			return java.lang.Integer.parseInt(this.a(key));
		}
	}
}
