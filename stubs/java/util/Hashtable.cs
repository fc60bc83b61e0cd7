// Replaces java.util.Hashtable (Java class library as IKVM exposes it) with Java's own bucket table, so keys()/elements() enumerate in Java's order.
using System.Runtime.Serialization;

namespace java.util
{
	public class Hashtable : java.lang.Object
	{
		private sealed class Entry
		{
			internal readonly int hash;
			internal readonly object key;
			internal object value;
			internal Entry next;

			internal Entry(int hash, object key, object value, Entry next)
			{
				this.hash = hash;
				this.key = key;
				this.value = value;
				this.next = next;
			}
		}

		private Entry[] table;
		private int count;
		private int threshold;
		private const float LoadFactor = 0.75f;

		public Hashtable()
		{
			table = new Entry[11];
			threshold = (int)(11 * LoadFactor);
		}

		protected Hashtable(SerializationInfo info, StreamingContext context)
			: this()
		{
		}

		private static int HashOf(object key)
		{
			return java.lang.Object.instancehelper_hashCode(key);
		}

		public virtual int size()
		{
			lock (this)
			{
				return count;
			}
		}

		public virtual bool isEmpty()
		{
			lock (this)
			{
				return count == 0;
			}
		}

		public virtual object get(object key)
		{
			lock (this)
			{
				Entry e = Find(key);
				return e != null ? e.value : null;
			}
		}

		private Entry Find(object key)
		{
			if (key == null)
			{
				throw new java.lang.NullPointerException();
			}
			int hash = HashOf(key);
			for (Entry e = table[(hash & 0x7FFFFFFF) % table.Length]; e != null; e = e.next)
			{
				if (e.hash == hash && e.key.Equals(key))
				{
					return e;
				}
			}
			return null;
		}

		private void Rehash()
		{
			int oldCapacity = table.Length;
			Entry[] oldMap = table;
			int newCapacity = (oldCapacity << 1) + 1;
			Entry[] newMap = new Entry[newCapacity];
			threshold = (int)(newCapacity * LoadFactor);
			table = newMap;
			for (int i = oldCapacity; i-- > 0;)
			{
				for (Entry old = oldMap[i]; old != null;)
				{
					Entry e = old;
					old = old.next;
					int index = (e.hash & 0x7FFFFFFF) % newCapacity;
					e.next = newMap[index];
					newMap[index] = e;
				}
			}
		}

		public virtual object put(object key, object value)
		{
			if (value == null)
			{
				throw new java.lang.NullPointerException();
			}
			lock (this)
			{
				Entry existing = Find(key);
				if (existing != null)
				{
					object old = existing.value;
					existing.value = value;
					return old;
				}
				int hash = HashOf(key);
				if (count >= threshold)
				{
					Rehash();
				}
				int index = (hash & 0x7FFFFFFF) % table.Length;
				table[index] = new Entry(hash, key, value, table[index]);
				count++;
				return null;
			}
		}

		public virtual object remove(object key)
		{
			if (key == null)
			{
				throw new java.lang.NullPointerException();
			}
			lock (this)
			{
				int hash = HashOf(key);
				int index = (hash & 0x7FFFFFFF) % table.Length;
				for (Entry e = table[index], prev = null; e != null; prev = e, e = e.next)
				{
					if (e.hash == hash && e.key.Equals(key))
					{
						if (prev != null)
						{
							prev.next = e.next;
						}
						else
						{
							table[index] = e.next;
						}
						count--;
						return e.value;
					}
				}
				return null;
			}
		}

		public virtual void clear()
		{
			lock (this)
			{
				for (int i = table.Length; --i >= 0;)
				{
					table[i] = null;
				}
				count = 0;
			}
		}

		public virtual Enumeration keys()
		{
			lock (this)
			{
				// keys() and elements() copy the entries at call time, so later puts and removes
				// don't show in the enumeration, while Java's Hashtable enumerator walks the live
				// table.
				return new HashtableEnumeration(Snapshot(true));
			}
		}

		public virtual Enumeration elements()
		{
			lock (this)
			{
				return new HashtableEnumeration(Snapshot(false));
			}
		}

		// Java's enumerator walks buckets from the highest index down, each chain from its head.
		private object[] Snapshot(bool keys)
		{
			object[] result = new object[count];
			int n = 0;
			for (int i = table.Length; i-- > 0;)
			{
				for (Entry e = table[i]; e != null; e = e.next)
				{
					result[n++] = keys ? e.key : e.value;
				}
			}
			return result;
		}

		public override string toString()
		{
			lock (this)
			{
				global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder("{");
				bool first = true;
				for (int i = table.Length; i-- > 0;)
				{
					for (Entry e = table[i]; e != null; e = e.next)
					{
						if (!first)
						{
							sb.Append(", ");
						}
						first = false;
						// A key or value that is this table itself gets no special case here,
						// while Java's toString prints (this Map) for it.
						sb.Append(java.lang.String.valueOf(e.key)).Append('=').Append(java.lang.String.valueOf(e.value));
					}
				}
				return sb.Append('}').ToString();
			}
		}

		private sealed class HashtableEnumeration : java.lang.Object, Enumeration
		{
			private readonly object[] items;
			private int index;

			internal HashtableEnumeration(object[] items)
			{
				this.items = items;
			}

			public bool hasMoreElements()
			{
				return index < items.Length;
			}

			public object nextElement()
			{
				if (index >= items.Length)
				{
					throw new NoSuchElementException("Hashtable Enumerator");
				}
				return items[index++];
			}
		}
	}
}
