// Replaces java.io.IOException and its subclasses (Java class library as IKVM exposes it), as .NET exceptions.
using System;
using System.Runtime.Serialization;

namespace java.io
{
	[Serializable]
	public class IOException : java.lang.Exception
	{
		public IOException()
		{
		}

		public IOException(string message)
			: base(message)
		{
		}

		public IOException(string message, System.Exception cause)
			: base(message, cause)
		{
		}

		protected IOException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class EOFException : IOException
	{
		public EOFException()
		{
		}

		public EOFException(string message)
			: base(message)
		{
		}

		public EOFException(string message, System.Exception cause)
			: base(message, cause)
		{
		}

		protected EOFException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class UTFDataFormatException : IOException
	{
		public UTFDataFormatException()
		{
		}

		public UTFDataFormatException(string message)
			: base(message)
		{
		}

		public UTFDataFormatException(string message, System.Exception cause)
			: base(message, cause)
		{
		}

		protected UTFDataFormatException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class FileNotFoundException : IOException
	{
		public FileNotFoundException()
		{
		}

		public FileNotFoundException(string message)
			: base(message)
		{
		}

		public FileNotFoundException(string message, System.Exception cause)
			: base(message, cause)
		{
		}

		protected FileNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class UnsupportedEncodingException : IOException
	{
		public UnsupportedEncodingException()
		{
		}

		public UnsupportedEncodingException(string message)
			: base(message)
		{
		}

		public UnsupportedEncodingException(string message, System.Exception cause)
			: base(message, cause)
		{
		}

		protected UnsupportedEncodingException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
