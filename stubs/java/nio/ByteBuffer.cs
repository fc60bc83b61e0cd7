// Replaces java.nio.ByteBuffer (Java class library as IKVM exposes it), heap-backed.
namespace java.nio
{
	public class ByteBuffer : Buffer
	{
		private readonly byte[] hb;

		internal ByteBuffer(int capacity)
			: base(capacity)
		{
			hb = new byte[capacity];
		}

		public static ByteBuffer allocate(int capacity)
		{
			if (capacity < 0)
			{
				throw new java.lang.IllegalArgumentException("capacity < 0: (" + capacity + " < 0)");
			}
			return new ByteBuffer(capacity);
		}

		// Heap-backed here too: nothing in this program hands the memory to native code.
		public static ByteBuffer allocateDirect(int capacity)
		{
			return allocate(capacity);
		}

		public new ByteBuffer position(int newPosition)
		{
			base.position(newPosition);
			return this;
		}

		public ByteBuffer put(byte x)
		{
			hb[NextPutIndex(1)] = x;
			return this;
		}

		public ByteBuffer put(byte[] src)
		{
			return put(src, 0, src.Length);
		}

		public ByteBuffer put(byte[] src, int offset, int length)
		{
			global::System.Array.Copy(src, offset, hb, NextPutIndex(length), length);
			return this;
		}
	}
}
