/*
 * Ignores the record passed to its constructor; all three class getters return 0 for every
 * instance.
 */
using System.Runtime.CompilerServices;

namespace javax.bluetooth
{
	public class DeviceClass : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DeviceClass(int record)
		{
		}

		public virtual int getServiceClasses()
		{
			return 0;
		}

		public virtual int getMajorDeviceClass()
		{
			return 0;
		}

		public virtual int getMinorDeviceClass()
		{
			return 0;
		}
	}
}
