/*
 * Copies managed arrays into reusable direct NIO buffers made by LWJGL's BufferUtils, converting
 * element types and optionally scaling alpha on the way. Each method keeps a static cache for its
 * result kind and writes the data at the tail of that buffer, so the region from the returned
 * position to capacity holds exactly the new elements. The returned buffer is the cache itself,
 * and its contents last only until the next call that uses the same cache. Both ToByteBuffer
 * overloads share byteBuffer, both ToScaledByteBuffer overloads share scaledByteBuffer, and the
 * Shorts/Bytes conversions share convertedIntBuffer or convertedFloatBuffer.
 */
using org.lwjgl;
using IKVM.Runtime;

namespace emulator.graphics3D.view { 

public sealed class BufferConverter : java.lang.Object {
    /// <summary>
    /// Caches are only replaced by a larger buffer, never shrunk, so each keeps the largest
    /// capacity requested so far.
    /// </summary>
    private static java.nio.ByteBuffer byteBuffer;
    private static java.nio.ByteBuffer scaledByteBuffer;
    private static java.nio.IntBuffer intBuffer;
    private static java.nio.IntBuffer convertedIntBuffer;
    private static java.nio.FloatBuffer floatBuffer;
    private static java.nio.FloatBuffer convertedFloatBuffer;

    public BufferConverter()
        : base() {

        }

    public static java.nio.ByteBuffer ToByteBuffer (byte[] data) {
        // A new buffer is made only when there is none yet or the input is longer than the cached
        // capacity; a shorter input reuses the larger buffer.
        if (byteBuffer == (java.nio.ByteBuffer)null || byteBuffer.capacity() < data.Length) {
            byteBuffer = BufferUtils.createByteBuffer(data.Length);
        }
        // Writing starts at capacity minus length so that the last put ends exactly at capacity;
        // with capacity 100 and 30 bytes, writing runs from 70 to 100.
        byteBuffer.position(byteBuffer.capacity() - data.Length);
        byteBuffer.put(data);
        // Resetting the position to the start of the written region leaves the remaining elements
        // equal to the input, which is what the returned buffer exposes to its reader.
        byteBuffer.position(byteBuffer.capacity() - data.Length);
        return byteBuffer;
    }

    public static java.nio.ByteBuffer ToByteBuffer (short[] data) {
        if (byteBuffer == (java.nio.ByteBuffer)null || byteBuffer.capacity() < data.Length) {
            byteBuffer = BufferUtils.createByteBuffer(data.Length);
        }
        byteBuffer.position(byteBuffer.capacity() - data.Length);
        int index = 0;
        while (index < data.Length) {
            // Masking with 65535 treats the short as unsigned, and dividing by 257 maps 0..65535
            // onto 0..255: 65535 gives 255 and 32896 gives 128.
            byteBuffer.put((byte)(((int)data[index] & 65535) / 257));
            ++index;
        }
        byteBuffer.position(byteBuffer.capacity() - data.Length);
        return byteBuffer;
    }

    public static java.nio.ByteBuffer ToScaledByteBuffer (byte[] data , float alphaScale , int pixelCount) {
        // With alphaScale 1 the input is copied at its own length; otherwise the output is always
        // four bytes per pixel, whatever the input layout.
        int size = alphaScale == 1.0f ? data.Length : 4 * pixelCount;
        if (scaledByteBuffer == (java.nio.ByteBuffer)null || scaledByteBuffer.capacity() < size) {
            scaledByteBuffer = BufferUtils.createByteBuffer(size);
        }
        scaledByteBuffer.position(scaledByteBuffer.capacity() - size);
        if (alphaScale == 1.0f) {
            scaledByteBuffer.put(data);
        } else {
            int index;
            // An input of exactly 4 * pixelCount bytes is read as four-byte groups whose fourth
            // byte is alpha; any other length takes the three-byte branch below.
            if (data.Length == size) {
                index = 0;
                while (index < size) {
                    scaledByteBuffer.put(data[index]);
                    ++index;
                    scaledByteBuffer.put(data[index]);
                    ++index;
                    scaledByteBuffer.put(data[index]);
                    ++index;
                    // The byte is read as 0..255, scaled and rounded by adding 0.5 before the
                    // Java-style float-to-int conversion: 200 with scale 0.5 gives 100.5 and then
                    // 100.
                    scaledByteBuffer.put((byte)ByteCodeHelper.f2i((float)data[index] * alphaScale + 0.5f));
                    ++index;
                }
            } else {
                // Each pass reads three bytes and appends a fourth, so the input is expected to
                // hold three bytes per pixel, 3 * pixelCount in all.
                index = 0;
                while (index < data.Length) {
                    scaledByteBuffer.put(data[index]);
                    ++index;
                    scaledByteBuffer.put(data[index]);
                    ++index;
                    scaledByteBuffer.put(data[index]);
                    ++index;
                    // Alpha is a constant taken from full opacity: scale 0.5 gives 255 * 0.5 + 0.5
                    // = 128.0 and then 128.
                    scaledByteBuffer.put((byte)ByteCodeHelper.f2i(255.0f * alphaScale + 0.5f));
                }
            }
        }
        scaledByteBuffer.position(scaledByteBuffer.capacity() - size);
        return scaledByteBuffer;
    }

    public static java.nio.ByteBuffer ToScaledByteBuffer (short[] data , float alphaScale , int pixelCount) {
        int size = alphaScale == 1.0f ? data.Length : 4 * pixelCount;
        if (scaledByteBuffer == (java.nio.ByteBuffer)null || scaledByteBuffer.capacity() < size) {
            scaledByteBuffer = BufferUtils.createByteBuffer(size);
        }
        scaledByteBuffer.position(scaledByteBuffer.capacity() - size);
        int index;
        if (alphaScale == 1.0f) {
            index = 0;
            while (index < data.Length) {
                scaledByteBuffer.put((byte)(((int)data[index] & 65535) / 257));
                ++index;
            }
        } else if (data.Length == size) {
            index = 0;
            while (index < size) {
                scaledByteBuffer.put((byte)(((int)data[index] & 65535) / 257));
                ++index;
                scaledByteBuffer.put((byte)(((int)data[index] & 65535) / 257));
                ++index;
                scaledByteBuffer.put((byte)(((int)data[index] & 65535) / 257));
                ++index;
                // The fourth short is first reduced to 0..255 in the same way as the colour
                // channels and only then scaled, so 65535 with scale 0.5 gives 255 * 0.5 + 0.5,
                // which becomes 128.
                scaledByteBuffer.put((byte)ByteCodeHelper.f2i((float)(((int)data[index] & 65535) / 257 & 255) * alphaScale + 0.5f));
                ++index;
            }
        } else {
            index = 0;
            while (index < data.Length) {
                scaledByteBuffer.put((byte)(((int)data[index] & 65535) / 257));
                ++index;
                scaledByteBuffer.put((byte)(((int)data[index] & 65535) / 257));
                ++index;
                scaledByteBuffer.put((byte)(((int)data[index] & 65535) / 257));
                ++index;
                scaledByteBuffer.put((byte)ByteCodeHelper.f2i(255.0f * alphaScale + 0.5f));
            }
        }
        scaledByteBuffer.position(scaledByteBuffer.capacity() - size);
        return scaledByteBuffer;
    }

    public static java.nio.IntBuffer ToIntBuffer (int[] data) {
        if (intBuffer == (java.nio.IntBuffer)null || intBuffer.capacity() < data.Length) {
            intBuffer = BufferUtils.createIntBuffer(data.Length);
        }
        intBuffer.position(intBuffer.capacity() - data.Length);
        intBuffer.put(data);
        intBuffer.position(intBuffer.capacity() - data.Length);
        return intBuffer;
    }

    public static java.nio.IntBuffer ShortsToIntBuffer (short[] data) {
        if (convertedIntBuffer == (java.nio.IntBuffer)null || convertedIntBuffer.capacity() < data.Length) {
            convertedIntBuffer = BufferUtils.createIntBuffer(data.Length);
        }
        convertedIntBuffer.position(convertedIntBuffer.capacity() - data.Length);
        int index = 0;
        while (index < data.Length) {
            // The short is sign-extended, so 0xFFFF becomes -1 rather than 65535.
            convertedIntBuffer.put((int)data[index]);
            ++index;
        }
        convertedIntBuffer.position(convertedIntBuffer.capacity() - data.Length);
        return convertedIntBuffer;
    }

    public static java.nio.IntBuffer BytesToIntBuffer (byte[] data) {
        if (convertedIntBuffer == (java.nio.IntBuffer)null || convertedIntBuffer.capacity() < data.Length) {
            convertedIntBuffer = BufferUtils.createIntBuffer(data.Length);
        }
        convertedIntBuffer.position(convertedIntBuffer.capacity() - data.Length);
        int index = 0;
        while (index < data.Length) {
            // Casting through sbyte sign-extends, so a byte of 255 is stored as -1 and 128 as
            // -128.
            convertedIntBuffer.put((int)(sbyte)data[index]);
            ++index;
        }
        convertedIntBuffer.position(convertedIntBuffer.capacity() - data.Length);
        return convertedIntBuffer;
    }

    public static java.nio.FloatBuffer ToFloatBuffer (float[] data) {
        if (floatBuffer == (java.nio.FloatBuffer)null || floatBuffer.capacity() < data.Length) {
            floatBuffer = BufferUtils.createFloatBuffer(data.Length);
        }
        floatBuffer.position(floatBuffer.capacity() - data.Length);
        floatBuffer.put(data);
        floatBuffer.position(floatBuffer.capacity() - data.Length);
        return floatBuffer;
    }

    public static java.nio.FloatBuffer ShortsToFloatBuffer (short[] data) {
        if (convertedFloatBuffer == (java.nio.FloatBuffer)null || convertedFloatBuffer.capacity() < data.Length) {
            convertedFloatBuffer = BufferUtils.createFloatBuffer(data.Length);
        }
        convertedFloatBuffer.position(convertedFloatBuffer.capacity() - data.Length);
        int index = 0;
        while (index < data.Length) {
            // Values keep their sign here too, as in ShortsToIntBuffer.
            convertedFloatBuffer.put((float)data[index]);
            ++index;
        }
        convertedFloatBuffer.position(convertedFloatBuffer.capacity() - data.Length);
        return convertedFloatBuffer;
    }

    public static java.nio.FloatBuffer BytesToFloatBuffer (byte[] data) {
        if (convertedFloatBuffer == (java.nio.FloatBuffer)null || convertedFloatBuffer.capacity() < data.Length) {
            convertedFloatBuffer = BufferUtils.createFloatBuffer(data.Length);
        }
        convertedFloatBuffer.position(convertedFloatBuffer.capacity() - data.Length);
        int index = 0;
        while (index < data.Length) {
            // The sbyte cast gives floats in -128..127, with 255 becoming -1.0.
            convertedFloatBuffer.put((float)(sbyte)data[index]);
            ++index;
        }
        convertedFloatBuffer.position(convertedFloatBuffer.capacity() - data.Length);
        return convertedFloatBuffer;
    }
}


}
