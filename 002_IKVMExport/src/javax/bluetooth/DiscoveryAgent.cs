/*
 * Exposes the discovery constants and the inquiry and service-search methods. None of the methods
 * has any effect or calls a listener, and each returns a fixed null, false or 0.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace javax.bluetooth
{
	public class DiscoveryAgent : java.lang.Object
	{
		public const int NOT_DISCOVERABLE = 0;

		public const int GIAC = 10390323;

		public const int LIAC = 10390272;

		public const int CACHED = 0;

		public const int PREKNOWN = 1;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DiscoveryAgent()
		{
		}

		/// <summary>
		/// This returns null for every option, including CACHED and PREKNOWN, so callers must check
		/// for null rather than expect an empty array.
		/// </summary>
		public virtual RemoteDevice[] retrieveDevices(int option)
		{
			return null;
		}

		/// <summary>
		/// The Throws attribute declares BluetoothStateException for Java callers, but this body
		/// returns false without throwing.
		/// </summary>
		[ThrowsAttribute(new string[] { "javax.bluetooth.BluetoothStateException" })]
		public virtual bool startInquiry(int accessCode, DiscoveryListener listener)
		{
			return false;
		}

		public virtual bool cancelInquiry(DiscoveryListener listener)
		{
			return false;
		}

		[ThrowsAttribute(new string[] { "javax.bluetooth.BluetoothStateException" })]
		public virtual int searchServices(int[] attributeSet, UUID[] uuidSet, RemoteDevice device, DiscoveryListener listener)
		{
			return 0;
		}

		public virtual bool cancelServiceSearch(int transactionId)
		{
			return false;
		}

		[ThrowsAttribute(new string[] { "javax.bluetooth.BluetoothStateException" })]
		public virtual string selectService(UUID uuid, int security, bool master)
		{
			return null;
		}
	}
}
