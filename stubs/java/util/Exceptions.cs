// Replaces java.util.NoSuchElementException and java.util.EmptyStackException (Java class library as IKVM exposes it), as .NET exceptions.
using System;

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
	}

	[Serializable]
	public class EmptyStackException : java.lang.RuntimeException
	{
		public EmptyStackException()
		{
		}
	}
}
