// Replaces java.util.Vector (Java class library as IKVM exposes it) on a .NET list, with Java equality and Java exceptions (ArrayIndexOutOfBoundsException, NoSuchElementException).
using System.Collections.Generic;

namespace java.util
{
	public class Vector : java.lang.Object, List
	{
		internal readonly List<object> items;

		public Vector()
			: this(10)
		{
		}

		public Vector(int initialCapacity)
		{
			if (initialCapacity < 0)
			{
				throw new java.lang.IllegalArgumentException("Illegal Capacity: " + initialCapacity);
			}
			items = new List<object>(initialCapacity);
		}

		public virtual int size()
		{
			lock (this)
			{
				return items.Count;
			}
		}

		public virtual bool isEmpty()
		{
			lock (this)
			{
				return items.Count == 0;
			}
		}

		public virtual bool contains(object o)
		{
			return indexOf(o, 0) >= 0;
		}

		public virtual int indexOf(object o)
		{
			return indexOf(o, 0);
		}

		public virtual int indexOf(object o, int index)
		{
			lock (this)
			{
				// A negative index throws .NET's ArgumentOutOfRangeException on a non-empty list,
				// where Java throws ArrayIndexOutOfBoundsException.
				for (int i = index; i < items.Count; i++)
				{
					if (o == null ? items[i] == null : o.Equals(items[i]))
					{
						return i;
					}
				}
				return -1;
			}
		}

		public virtual void copyInto(object[] anArray)
		{
			lock (this)
			{
				// An array that is too short throws .NET's ArgumentException here, where Java's
				// System.arraycopy throws an IndexOutOfBoundsException.
				items.CopyTo(anArray, 0);
			}
		}

		public virtual object elementAt(int index)
		{
			lock (this)
			{
				if (index >= items.Count)
				{
					throw new java.lang.ArrayIndexOutOfBoundsException(index + " >= " + items.Count);
				}
				if (index < 0)
				{
					throw new java.lang.ArrayIndexOutOfBoundsException(index.ToString());
				}
				return items[index];
			}
		}

		public virtual object get(int index)
		{
			return elementAt(index);
		}

		public virtual object lastElement()
		{
			lock (this)
			{
				if (items.Count == 0)
				{
					throw new NoSuchElementException();
				}
				return items[items.Count - 1];
			}
		}

		public virtual void setElementAt(object obj, int index)
		{
			lock (this)
			{
				if (index >= items.Count || index < 0)
				{
					throw new java.lang.ArrayIndexOutOfBoundsException(index + " >= " + items.Count);
				}
				items[index] = obj;
			}
		}

		public virtual object set(int index, object element)
		{
			lock (this)
			{
				object old = elementAt(index);
				items[index] = element;
				return old;
			}
		}

		public virtual void removeElementAt(int index)
		{
			lock (this)
			{
				if (index >= items.Count || index < 0)
				{
					throw new java.lang.ArrayIndexOutOfBoundsException(index + " >= " + items.Count);
				}
				items.RemoveAt(index);
			}
		}

		public virtual void insertElementAt(object obj, int index)
		{
			lock (this)
			{
				if (index > items.Count || index < 0)
				{
					throw new java.lang.ArrayIndexOutOfBoundsException(index + " > " + items.Count);
				}
				items.Insert(index, obj);
			}
		}

		public virtual void addElement(object obj)
		{
			lock (this)
			{
				items.Add(obj);
			}
		}

		public virtual void add(int index, object element)
		{
			insertElementAt(element, index);
		}

		public virtual bool removeElement(object obj)
		{
			lock (this)
			{
				int i = indexOf(obj, 0);
				if (i >= 0)
				{
					items.RemoveAt(i);
					return true;
				}
				return false;
			}
		}

		public virtual bool remove(object o)
		{
			return removeElement(o);
		}

		public virtual void removeAllElements()
		{
			lock (this)
			{
				items.Clear();
			}
		}

		public virtual Enumeration elements()
		{
			return new VectorEnumeration(this);
		}

		public virtual Iterator iterator()
		{
			// The iterator doesn't check for changes made during iteration, unlike Java's Vector
			// iterator, which throws ConcurrentModificationException.
			return new VectorEnumeration(this);
		}

		public override string toString()
		{
			lock (this)
			{
				global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder("[");
				for (int i = 0; i < items.Count; i++)
				{
					if (i > 0)
					{
						sb.Append(", ");
					}
					sb.Append(items[i] == this ? "(this Collection)" : java.lang.String.valueOf(items[i]));
				}
				return sb.Append(']').ToString();
			}
		}

		private sealed class VectorEnumeration : java.lang.Object, Enumeration, Iterator
		{
			private readonly Vector vector;
			private int count;

			internal VectorEnumeration(Vector vector)
			{
				this.vector = vector;
			}

			public bool hasMoreElements()
			{
				return count < vector.size();
			}

			public object nextElement()
			{
				lock (vector)
				{
					if (count < vector.items.Count)
					{
						return vector.items[count++];
					}
				}
				throw new NoSuchElementException("Vector Enumeration");
			}

			public bool hasNext()
			{
				return hasMoreElements();
			}

			public object next()
			{
				return nextElement();
			}
		}
	}
}
