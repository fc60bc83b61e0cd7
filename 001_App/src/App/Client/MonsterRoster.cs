/*
 * Holds one lazily created, shared list of CharacterData plus 100 seen flags. Capacity only sizes
 * the Vector when the list is created. Count starts at 6, and Add raises it separately from
 * Items.size(), so the two can differ. GetItem returns null for indexes at or past the end.
 */
using IKVM.Attributes;

namespace App.Client
{
	[SourceFile(null)]
	public sealed class MonsterRoster : java.lang.Object
	{
		public byte Capacity = 16;

		public byte Count = 6;

		public bool IsDirty = false;

		public java.util.Vector Items;

		public bool[] SeenFlags;

		private static MonsterRoster instance;

		private MonsterRoster()
		{
			Items = new java.util.Vector((sbyte)Capacity);
			SeenFlags = new bool[100];
			ClearFlags();
		}

		public void ClearFlags()
		{
			int num = 0;
			while (true)
			{
				int num2 = num;
				sbyte b = 100;
				if (num2 >= b)
				{
					break;
				}
				SeenFlags[num] = false;
				num++;
			}
		}

		public static MonsterRoster GetInstance()
		{
			if (instance == null)
			{
				instance = new MonsterRoster();
			}
			return instance;
		}

		public CharacterData GetItem(int i)
		{
			java.util.Vector hBase = Items;
			if (hBase.size() > i)
			{
				return (CharacterData)Items.elementAt(i);
			}
			return null;
		}

		public void Add(CharacterData g)
		{
			Count = (byte)((sbyte)Count + 1);
			Items.addElement(g);
		}
	}
}
