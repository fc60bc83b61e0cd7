// Replaces java.nio.FloatBuffer (Java class library as IKVM exposes it), heap-backed.
namespace java.nio
{
	public class FloatBuffer : Buffer
	{
		private readonly float[] hb;

		internal FloatBuffer(int capacity)
			: base(capacity)
		{
			hb = new float[capacity];
		}

		public static FloatBuffer allocate(int capacity)
		{
			if (capacity < 0)
			{
				throw new java.lang.IllegalArgumentException("capacity < 0: (" + capacity + " < 0)");
			}
			return new FloatBuffer(capacity);
		}

		public new FloatBuffer position(int newPosition)
		{
			base.position(newPosition);
			return this;
		}

		public FloatBuffer put(float x)
		{
			hb[NextPutIndex(1)] = x;
			return this;
		}

		public FloatBuffer put(float[] src)
		{
			return put(src, 0, src.Length);
		}

		public FloatBuffer put(float[] src, int offset, int length)
		{
			// An offset and length running past the end of src can end in Array.Copy's
			// ArgumentException, where Java's put throws IndexOutOfBoundsException.
			global::System.Array.Copy(src, offset, hb, NextPutIndex(length), length);
			return this;
		}
	}
}
