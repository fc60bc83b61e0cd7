// Replaces java.util.Collections (Java class library as IKVM exposes it): enumeration, list, and a stable sort with Java's natural order (ordinal for strings).
using System.Collections.Generic;

namespace java.util
{
	public static class Collections
	{
		public static Enumeration enumeration(Collection c)
		{
			return new IteratorEnumeration(c.iterator());
		}

		public static ArrayList list(Enumeration e)
		{
			ArrayList list = new ArrayList();
			while (e.hasMoreElements())
			{
				list.add(e.nextElement());
			}
			return list;
		}

		public static void sort(List list)
		{
			int n = list.size();
			List<KeyValuePair<int, object>> items = new List<KeyValuePair<int, object>>(n);
			for (int i = 0; i < n; i++)
			{
				items.Add(new KeyValuePair<int, object>(i, list.get(i)));
			}
			items.Sort((a, b) =>
			{
				int c = Compare(a.Value, b.Value);
				return c != 0 ? c : a.Key.CompareTo(b.Key);
			});
			for (int i = 0; i < n; i++)
			{
				list.set(i, items[i].Value);
			}
		}

		private static int Compare(object a, object b)
		{
			if (a is string && b is string)
			{
				return string.CompareOrdinal((string)a, (string)b);
			}
			if (a is java.lang.Integer && b is java.lang.Integer)
			{
				return ((java.lang.Integer)a).intValue().CompareTo(((java.lang.Integer)b).intValue());
			}
			if (a is global::System.IComparable)
			{
				return ((global::System.IComparable)a).CompareTo(b);
			}
			// Thrown from inside List.Sort, this reaches the caller of sort wrapped in an
			// InvalidOperationException, where Java's sort throws the ClassCastException itself.
			throw new java.lang.ClassCastException(java.lang.Object.instancehelper_getClass(a).getName() + " cannot be cast to java.lang.Comparable");
		}

		private sealed class IteratorEnumeration : java.lang.Object, Enumeration
		{
			private readonly Iterator iterator;

			internal IteratorEnumeration(Iterator iterator)
			{
				this.iterator = iterator;
			}

			public bool hasMoreElements()
			{
				return iterator.hasNext();
			}

			public object nextElement()
			{
				return iterator.next();
			}
		}
	}
}
