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

		public RuntimeException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected RuntimeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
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

		public IllegalArgumentException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected IllegalArgumentException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class NumberFormatException : IllegalArgumentException
	{
		public NumberFormatException()
		{
		}

		public NumberFormatException(string message)
			: base(message)
		{
		}

		public NumberFormatException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected NumberFormatException(SerializationInfo info, StreamingContext context)
			: base(info, context)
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

		public IllegalStateException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected IllegalStateException(SerializationInfo info, StreamingContext context)
			: base(info, context)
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

		public NullPointerException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected NullPointerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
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

		public ArithmeticException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected ArithmeticException(SerializationInfo info, StreamingContext context)
			: base(info, context)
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

		public IndexOutOfBoundsException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected IndexOutOfBoundsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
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

		public ArrayIndexOutOfBoundsException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected ArrayIndexOutOfBoundsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class StringIndexOutOfBoundsException : IndexOutOfBoundsException
	{
		public StringIndexOutOfBoundsException()
		{
		}

		public StringIndexOutOfBoundsException(string message)
			: base(message)
		{
		}

		public StringIndexOutOfBoundsException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected StringIndexOutOfBoundsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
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

		public ClassCastException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected ClassCastException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class ArrayStoreException : RuntimeException
	{
		public ArrayStoreException()
		{
		}

		public ArrayStoreException(string message)
			: base(message)
		{
		}

		public ArrayStoreException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected ArrayStoreException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class NegativeArraySizeException : RuntimeException
	{
		public NegativeArraySizeException()
		{
		}

		public NegativeArraySizeException(string message)
			: base(message)
		{
		}

		public NegativeArraySizeException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected NegativeArraySizeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class UnsupportedOperationException : RuntimeException
	{
		public UnsupportedOperationException()
		{
		}

		public UnsupportedOperationException(string message)
			: base(message)
		{
		}

		public UnsupportedOperationException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected UnsupportedOperationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class IllegalMonitorStateException : RuntimeException
	{
		public IllegalMonitorStateException()
		{
		}

		public IllegalMonitorStateException(string message)
			: base(message)
		{
		}

		public IllegalMonitorStateException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected IllegalMonitorStateException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class InterruptedException : Exception
	{
		public InterruptedException()
		{
		}

		public InterruptedException(string message)
			: base(message)
		{
		}

		public InterruptedException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected InterruptedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
