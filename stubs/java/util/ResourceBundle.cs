// Replaces java.util.ResourceBundle and java.util.PropertyResourceBundle (Java class library as IKVM exposes them): a .properties file read as ISO-8859-1.
namespace java.util
{
	public abstract class ResourceBundle : java.lang.Object
	{
		protected abstract object handleGetObject(string key);

		public string getString(string key)
		{
			object value = handleGetObject(key);
			// No parent bundle is tried before throwing, unlike Java's ResourceBundle.
			if (value == null)
			{
				throw new MissingResourceException("Can't find resource for bundle " + java.lang.Object.instancehelper_getClass(this).getName() + ", key " + key);
			}
			return (string)value;
		}
	}

	public class PropertyResourceBundle : ResourceBundle
	{
		private readonly Hashtable lookup = new Hashtable();

		public PropertyResourceBundle(java.io.InputStream stream)
		{
			Properties.Load(lookup, new java.io.InputStreamReader(stream, "ISO-8859-1"));
		}

		protected override object handleGetObject(string key)
		{
			return lookup.get(key);
		}
	}

	[global::System.Serializable]
	public class MissingResourceException : java.lang.RuntimeException
	{
		public MissingResourceException(string message)
			: base(message)
		{
		}
	}
}
