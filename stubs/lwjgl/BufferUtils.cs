// Replaces org.lwjgl.BufferUtils (LWJGL, the OpenGL binding): new buffers over the Java stub's heap-backed nio buffers.
namespace org.lwjgl
{
	public sealed class BufferUtils : global::java.lang.Object
	{
		public static global::java.nio.ByteBuffer createByteBuffer(int size)
		{
			return global::java.nio.ByteBuffer.allocateDirect(size);
		}

		public static global::java.nio.IntBuffer createIntBuffer(int size)
		{
			// LWJGL's int and float buffers are direct and in native byte order; these are heap
			// buffers.
			return global::java.nio.IntBuffer.allocate(size);
		}

		public static global::java.nio.FloatBuffer createFloatBuffer(int size)
		{
			return global::java.nio.FloatBuffer.allocate(size);
		}
	}
}
