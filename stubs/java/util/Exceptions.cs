// Replaces java.util.NoSuchElementException and java.util.EmptyStackException (Java class library as IKVM exposes it), as .NET exceptions.
using System;
using System.Runtime.Serialization;

namespace java.util
{
	[Serializable]
	public class NoSuchElementException : java.lang.RuntimeException
	{
		public NoSuchElementException()
		{
		}

		public NoSuchElementException(string message)
			: base(message)
		{
		}

		public NoSuchElementException(string message, System.Exception cause)
			: base(message, cause)
		{
		}

		protected NoSuchElementException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class EmptyStackException : java.lang.RuntimeException
	{
		public EmptyStackException()
		{
		}

		public EmptyStackException(string message)
			: base(message)
		{
		}

		public EmptyStackException(string message, System.Exception cause)
			: base(message, cause)
		{
		}

		protected EmptyStackException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
