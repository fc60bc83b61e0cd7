// Replaces java.nio.Buffer (Java class library as IKVM exposes it): capacity/limit/position of the heap-backed buffers.
namespace java.nio
{
	public abstract class Buffer : java.lang.Object
	{
		private readonly int cap;
		private int lim;
		private int pos;

		internal Buffer(int capacity)
		{
			cap = capacity;
			lim = capacity;
		}

		public int capacity()
		{
			return cap;
		}

		public Buffer position(int newPosition)
		{
			if (newPosition > lim || newPosition < 0)
			{
				throw new java.lang.IllegalArgumentException("newPosition > limit: (" + newPosition + " > " + lim + ")");
			}
			pos = newPosition;
			return this;
		}

		internal int NextPutIndex(int count)
		{
			if (lim - pos < count)
			{
				throw new BufferOverflowException();
			}
			int p = pos;
			pos += count;
			return p;
		}
	}

	[global::System.Serializable]
	public class BufferOverflowException : java.lang.RuntimeException
	{
		public BufferOverflowException()
		{
		}
	}
}
