/*
 * An IOException that carries a connection failure code from 1 to 6, kept in status and returned
 * by getStatus. The message is built from the code's constant name before the base constructor
 * runs.
 */
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using java.lang;
using java.io;

namespace javax.bluetooth
{
	[System.Serializable]
	public class BluetoothConnectionException : IOException
	{
		private const long serialVersionUID = 1L;

		internal int status;

		public const int UNKNOWN_PSM = 1;

		public const int SECURITY_BLOCK = 2;

		public const int NO_RESOURCES = 3;

		public const int FAILED_NOINFO = 4;

		public const int TIMEOUT = 5;

		public const int UNACCEPTABLE_PARAMS = 6;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BluetoothConnectionException(int error, string message)
			: base(BuildMessage(error, message))
		{
			status = error;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string BuildMessage(int error, string message)
		{
			string text;
			// A code outside 1 to 6 throws IllegalArgumentException during the base-constructor
			// call, so no exception of this type is created. Error 5 with the message "no reply"
			// gives "TIMEOUT:no reply"; with a null message it gives just "TIMEOUT".
			switch (error)
			{
			case 1:
				text = "UNKNOWN_PSM";
				break;
			case 2:
				text = "SECURITY_BLOCK";
				break;
			case 3:
				text = "NO_RESOURCES";
				break;
			case 4:
				text = "FAILED_NOINFO";
				break;
			case 5:
				text = "TIMEOUT";
				break;
			case 6:
				text = "UNACCEPTABLE_PARAMS";
				break;
			default:
				throw new IllegalArgumentException("Invalid error code");
			}
			return (message == null) ? text : new StringBuffer().append(text).append(":").append(message)
				.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BluetoothConnectionException(int error)
			: this(error, null)
		{
		}

		public virtual int getStatus()
		{
			return status;
		}

		protected BluetoothConnectionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
