/*
 * Defines the data element type codes as constants but keeps no state. Every constructor ignores
 * its arguments, addElement and insertElementAt do nothing, and every getter returns a fixed
 * value.
 */
using System.Runtime.CompilerServices;

namespace javax.bluetooth
{
	public class DataElement : java.lang.Object
	{
		public const int NULL = 0;

		public const int U_INT_1 = 8;

		public const int U_INT_2 = 9;

		public const int U_INT_4 = 10;

		public const int U_INT_8 = 11;

		public const int U_INT_16 = 12;

		public const int INT_1 = 16;

		public const int INT_2 = 17;

		public const int INT_4 = 18;

		public const int INT_8 = 19;

		public const int INT_16 = 20;

		public const int URL = 64;

		public const int UUID = 24;

		public const int BOOL = 40;

		public const int STRING = 32;

		public const int DATSEQ = 48;

		public const int DATALT = 56;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataElement(int valueType)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataElement(bool value)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataElement(int valueType, long value)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataElement(int valueType, object value)
		{
		}

		public virtual void addElement(DataElement element)
		{
		}

		public virtual void insertElementAt(DataElement element, int index)
		{
		}

		public virtual int getSize()
		{
			return 0;
		}

		public virtual bool removeElement(DataElement element)
		{
			return false;
		}

		/// <summary>
		/// This is always 0, which equals NULL, whatever type was given. For example, new
		/// DataElement(U_INT_1, 5) reports type 0, getLong -1 and getSize 0.
		/// </summary>
		public virtual int getDataType()
		{
			return 0;
		}

		public virtual long getLong()
		{
			return -1L;
		}

		public virtual bool getBoolean()
		{
			return false;
		}

		/// <summary>
		/// This is always null, so callers must handle a null value even for STRING, URL or UUID
		/// elements.
		/// </summary>
		public virtual object getValue()
		{
			return null;
		}
	}
}
