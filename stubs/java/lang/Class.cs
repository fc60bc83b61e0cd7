// Replaces java.lang.Class (Java class library as IKVM exposes it): name and getResourceAsStream over files shipped beside the program.
using System;
using System.Collections.Generic;

namespace java.lang
{
	public sealed class Class : Object
	{
		private static readonly Dictionary<Type, Class> classes = new Dictionary<Type, Class>();

		private readonly Type type;

		private Class(Type type)
		{
			this.type = type;
		}

		internal static Class ForType(Type type)
		{
			lock (classes)
			{
				Class c;
				if (!classes.TryGetValue(type, out c))
				{
					c = new Class(type);
					classes[type] = c;
				}
				return c;
			}
		}

		internal static string NameOf(Type type)
		{
			return type.FullName.Replace('+', '$');
		}

		public string getName()
		{
			return NameOf(type);
		}

		// Resources are plain files in the folders of the class path (java.class.path: the program's folder, and the
		// folder of the MIDlet the emulator runs); a leading '/' is dropped.
		public java.io.InputStream getResourceAsStream(string name)
		{
			if (name.StartsWith("/"))
			{
				name = name.Substring(1);
			}
			foreach (string folder in System.getProperty("java.class.path").Split(global::System.IO.Path.PathSeparator))
			{
				string path = global::System.IO.Path.Combine(folder, name);
				if (global::System.IO.File.Exists(path))
				{
					return new java.io.FileInputStream(path);
				}
			}
			return null;
		}

		public override string toString()
		{
			return (type.IsInterface ? "interface " : "class ") + getName();
		}
	}
}
