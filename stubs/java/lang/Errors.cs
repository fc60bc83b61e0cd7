// Replaces java.lang.Error and its subclasses (Java class library as IKVM exposes it), as .NET exceptions.
using System;
using System.Runtime.Serialization;

namespace java.lang
{
	[Serializable]
	public class Error : Throwable
	{
		public Error()
		{
		}

		public Error(string message)
			: base(message)
		{
		}

		public Error(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected Error(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class LinkageError : Error
	{
		public LinkageError()
		{
		}

		public LinkageError(string message)
			: base(message)
		{
		}

		public LinkageError(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected LinkageError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class UnsatisfiedLinkError : LinkageError
	{
		public UnsatisfiedLinkError()
		{
		}

		public UnsatisfiedLinkError(string message)
			: base(message)
		{
		}

		public UnsatisfiedLinkError(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected UnsatisfiedLinkError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class VirtualMachineError : Error
	{
		public VirtualMachineError()
		{
		}

		public VirtualMachineError(string message)
			: base(message)
		{
		}

		public VirtualMachineError(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected VirtualMachineError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class OutOfMemoryError : VirtualMachineError
	{
		public OutOfMemoryError()
		{
		}

		public OutOfMemoryError(string message)
			: base(message)
		{
		}

		public OutOfMemoryError(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected OutOfMemoryError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
