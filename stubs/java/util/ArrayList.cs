// Replaces java.util.ArrayList (Java class library as IKVM exposes it) on a .NET list, with Java equality.
using System.Collections.Generic;

namespace java.util
{
	public class ArrayList : java.lang.Object, List
	{
		internal readonly List<object> items = new List<object>();

		public ArrayList()
		{
		}

		public virtual int size()
		{
			return items.Count;
		}

		public virtual bool add(object o)
		{
			items.Add(o);
			return true;
		}

		public virtual object get(int index)
		{
			CheckIndex(index);
			return items[index];
		}

		public virtual object set(int index, object element)
		{
			CheckIndex(index);
			object old = items[index];
			items[index] = element;
			return old;
		}

		public virtual bool contains(object o)
		{
			for (int i = 0; i < items.Count; i++)
			{
				if (o == null ? items[i] == null : o.Equals(items[i]))
				{
					return true;
				}
			}
			return false;
		}

		public virtual void clear()
		{
			items.Clear();
		}

		public virtual Iterator iterator()
		{
			return new ListIterator(this);
		}

		private void CheckIndex(int index)
		{
			if (index >= items.Count || index < 0)
			{
				throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + items.Count);
			}
		}

		/// <summary>
		/// Unlike Java's fail-fast iterator, a change to the list during iteration raises no
		/// ConcurrentModificationException; next just reads whatever items are there.
		/// </summary>
		private sealed class ListIterator : java.lang.Object, Iterator
		{
			private readonly ArrayList list;
			private int cursor;

			internal ListIterator(ArrayList list)
			{
				this.list = list;
			}

			public bool hasNext()
			{
				return cursor < list.items.Count;
			}

			public object next()
			{
				if (cursor >= list.items.Count)
				{
					throw new NoSuchElementException();
				}
				return list.items[cursor++];
			}
		}
	}
}
