// Replaces java.nio.IntBuffer (Java class library as IKVM exposes it), heap-backed.
namespace java.nio
{
	public class IntBuffer : Buffer
	{
		private readonly int[] hb;

		internal IntBuffer(int capacity)
			: base(capacity)
		{
			hb = new int[capacity];
		}

		public static IntBuffer allocate(int capacity)
		{
			if (capacity < 0)
			{
				throw new java.lang.IllegalArgumentException("capacity < 0: (" + capacity + " < 0)");
			}
			return new IntBuffer(capacity);
		}

		public new IntBuffer position(int newPosition)
		{
			base.position(newPosition);
			return this;
		}

		public IntBuffer put(int x)
		{
			hb[NextPutIndex(1)] = x;
			return this;
		}

		public IntBuffer put(int[] src)
		{
			return put(src, 0, src.Length);
		}

		public IntBuffer put(int[] src, int offset, int length)
		{
			// An offset and length running past the end of src can end in Array.Copy's
			// ArgumentException, where Java's put throws IndexOutOfBoundsException.
			global::System.Array.Copy(src, offset, hb, NextPutIndex(length), length);
			return this;
		}
	}
}
