// Replaces java.lang.Error and its subclasses (Java class library as IKVM exposes it), as .NET exceptions.
using System;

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
	}

	[Serializable]
	public class LinkageError : Error
	{
	}

	[Serializable]
	public class UnsatisfiedLinkError : LinkageError
	{
	}

	[Serializable]
	public class VirtualMachineError : Error
	{
		public VirtualMachineError()
		{
		}
	}

	[Serializable]
	public class OutOfMemoryError : VirtualMachineError
	{
		public OutOfMemoryError()
		{
		}
	}
}
