// Replaces java.lang.Exception and java.lang.RuntimeException with its subclasses (Java class library as IKVM exposes it), as .NET exceptions.
using System;
using System.Runtime.Serialization;

namespace java.lang
{
	[Serializable]
	public class Exception : Throwable
	{
		public Exception()
		{
		}

		public Exception(string message)
			: base(message)
		{
		}

		public Exception(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected Exception(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class RuntimeException : Exception
	{
		public RuntimeException()
		{
		}

		public RuntimeException(string message)
			: base(message)
		{
		}
	}

	[Serializable]
	public class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException()
		{
		}

		public IllegalArgumentException(string message)
			: base(message)
		{
		}
	}

	[Serializable]
	public class NumberFormatException : IllegalArgumentException
	{
		public NumberFormatException(string message)
			: base(message)
		{
		}
	}

	[Serializable]
	public class IllegalStateException : RuntimeException
	{
		public IllegalStateException()
		{
		}

		public IllegalStateException(string message)
			: base(message)
		{
		}
	}

	[Serializable]
	public class NullPointerException : RuntimeException
	{
		public NullPointerException()
		{
		}

		public NullPointerException(string message)
			: base(message)
		{
		}
	}

	[Serializable]
	public class ArithmeticException : RuntimeException
	{
		public ArithmeticException()
		{
		}

		public ArithmeticException(string message)
			: base(message)
		{
		}
	}

	[Serializable]
	public class IndexOutOfBoundsException : RuntimeException
	{
		public IndexOutOfBoundsException()
		{
		}

		public IndexOutOfBoundsException(string message)
			: base(message)
		{
		}
	}

	[Serializable]
	public class ArrayIndexOutOfBoundsException : IndexOutOfBoundsException
	{
		public ArrayIndexOutOfBoundsException()
		{
		}

		public ArrayIndexOutOfBoundsException(string message)
			: base(message)
		{
		}
	}

	[Serializable]
	public class StringIndexOutOfBoundsException : IndexOutOfBoundsException
	{
		public StringIndexOutOfBoundsException(string message)
			: base(message)
		{
		}
	}

	[Serializable]
	public class ClassCastException : RuntimeException
	{
		public ClassCastException()
		{
		}

		public ClassCastException(string message)
			: base(message)
		{
		}
	}

	[Serializable]
	public class ArrayStoreException : RuntimeException
	{
		public ArrayStoreException()
		{
		}
	}

	[Serializable]
	public class NegativeArraySizeException : RuntimeException
	{
		public NegativeArraySizeException()
		{
		}
	}

	[Serializable]
	public class UnsupportedOperationException : RuntimeException
	{
		public UnsupportedOperationException(string message)
			: base(message)
		{
		}
	}

	[Serializable]
	public class IllegalMonitorStateException : RuntimeException
	{
		public IllegalMonitorStateException()
		{
		}
	}

	[Serializable]
	public class InterruptedException : Exception
	{
		public InterruptedException()
		{
		}
	}
}
