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
		/// <summary>
		/// java.io.EOFException also has a constructor that takes a message, but this stub has only
		/// the empty one.
		/// </summary>
		public EOFException()
		{
		}
	}

	[Serializable]
	public class UTFDataFormatException : IOException
	{
		public UTFDataFormatException(string message)
			: base(message)
		{
		}
	}

	[Serializable]
	public class FileNotFoundException : IOException
	{
		public FileNotFoundException(string message)
			: base(message)
		{
		}
	}

	[Serializable]
	public class UnsupportedEncodingException : IOException
	{
		public UnsupportedEncodingException(string message)
			: base(message)
		{
		}
	}
}
