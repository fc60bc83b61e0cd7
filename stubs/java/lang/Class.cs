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

		// Resources ship as plain files under the program's folder; a leading '/' is dropped.
		public java.io.InputStream getResourceAsStream(string name)
		{
			if (name.StartsWith("/"))
			{
				name = name.Substring(1);
			}
			string path = global::System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
			if (!global::System.IO.File.Exists(path))
			{
				return null;
			}
			return new java.io.FileInputStream(path);
		}

		public override string toString()
		{
			return (type.IsInterface ? "interface " : "class ") + getName();
		}
	}
}
