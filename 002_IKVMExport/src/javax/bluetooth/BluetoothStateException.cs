/*
 * An IOException subtype that adds no fields. It has only the empty, message and serialization
 * constructors, each passing straight through to IOException.
 */
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using java.io;

namespace javax.bluetooth
{
	[System.Serializable]
	public class BluetoothStateException : IOException
	{
		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BluetoothStateException()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BluetoothStateException(string message)
			: base(message)
		{
		}

		protected BluetoothStateException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
