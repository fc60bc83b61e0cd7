// Replaces IKVM.Runtime.ByteCodeHelper (IKVM runtime helpers the compiled bytecode calls), on .NET.
using System;
using System.Threading;

namespace IKVM.Runtime
{
	public static class ByteCodeHelper
	{
		[Flags]
		public enum MapFlags
		{
			None = 0,
			NoRemapping = 1,
			Unused = 2
		}

		// Returns x (remapped to its Java type unless NoRemapping) if it is a T, else null.
		public static T MapException<T>(Exception x, MapFlags mode) where T : Exception
		{
			// Only the NoRemapping flag is read. Unused is ignored, though IKVM sets it on a
			// caught exception that the handler does not use.
			if ((mode & MapFlags.NoRemapping) == 0)
			{
				x = Remap(x);
			}
			return x as T;
		}

		internal static Exception Remap(Exception x)
		{
			if (x is java.lang.Throwable)
			{
				return x;
			}
			string message = x.Message;
			Exception mapped;
			if (x is NullReferenceException)
			{
				mapped = new java.lang.NullPointerException();
			}
			else if (x is IndexOutOfRangeException)
			{
				mapped = new java.lang.ArrayIndexOutOfBoundsException();
			}
			else if (x is ArgumentOutOfRangeException)
			{
				mapped = new java.lang.IndexOutOfBoundsException();
			}
			else if (x is InvalidCastException)
			{
				mapped = new java.lang.ClassCastException();
			}
			else if (x is DivideByZeroException)
			{
				mapped = new java.lang.ArithmeticException("/ by zero");
			}
			else if (x is ArrayTypeMismatchException)
			{
				mapped = new java.lang.ArrayStoreException();
			}
			else if (x is ThreadInterruptedException)
			{
				mapped = new java.lang.InterruptedException();
			}
			else if (x is OutOfMemoryException)
			{
				mapped = new java.lang.OutOfMemoryError();
			}
			else if (x is FormatException || x is OverflowException)
			{
				mapped = new java.lang.NumberFormatException(message);
			}
			else if (x is System.IO.IOException || x is System.Net.Sockets.SocketException || x is ObjectDisposedException || x is UnauthorizedAccessException)
			{
				mapped = new java.io.IOException(message);
			}
			else if (x is ArgumentException)
			{
				mapped = new java.lang.IllegalArgumentException(message);
			}
			else if (x is NotSupportedException)
			{
				mapped = new java.lang.UnsupportedOperationException(message);
			}
			else if (x is InvalidOperationException)
			{
				mapped = new java.lang.IllegalStateException(message);
			}
			else
			{
				return x;
			}
			((java.lang.Throwable)mapped).initCauseInternal(x);
			return mapped;
		}

		public static int f2i(float f)
		{
			if (f <= int.MinValue)
			{
				return int.MinValue;
			}
			if (f >= int.MaxValue)
			{
				return int.MaxValue;
			}
			if (float.IsNaN(f))
			{
				return 0;
			}
			return (int)f;
		}

		public static object multianewarray(RuntimeTypeHandle typeHandle, int[] lengths)
		{
			for (int i = 0; i < lengths.Length; i++)
			{
				if (lengths[i] < 0)
				{
					throw new java.lang.NegativeArraySizeException();
				}
			}
			return MultiANewArrayHelper(Type.GetTypeFromHandle(typeHandle).GetElementType(), lengths, 0);
		}

		private static Array MultiANewArrayHelper(Type elemType, int[] lengths, int index)
		{
			Array array = Array.CreateInstance(elemType, lengths[index]);
			if (index + 1 < lengths.Length)
			{
				for (int i = 0; i < lengths[index]; i++)
				{
					array.SetValue(MultiANewArrayHelper(elemType.GetElementType(), lengths, index + 1), i);
				}
			}
			return array;
		}

		public static void arraycopy_primitive_4(Array src, int srcStart, Array dest, int destStart, int len)
		{
			CheckArrayCopy(src, srcStart, dest, destStart, len);
			Buffer.BlockCopy(src, srcStart << 2, dest, destStart << 2, len << 2);
		}

		public static void arraycopy_fast(Array src, int srcStart, Array dest, int destStart, int len)
		{
			CheckArrayCopy(src, srcStart, dest, destStart, len);
			Array.Copy(src, srcStart, dest, destStart, len);
		}

		private static void CheckArrayCopy(Array src, int srcStart, Array dest, int destStart, int len)
		{
			if (src == null || dest == null)
			{
				throw new java.lang.NullPointerException();
			}
			if (srcStart < 0 || destStart < 0 || len < 0 || srcStart > src.Length - len || destStart > dest.Length - len)
			{
				throw new java.lang.ArrayIndexOutOfBoundsException();
			}
		}
	}
}
