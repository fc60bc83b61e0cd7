/*
 * Keeps a 4x4 float matrix in a 16-element row-major array and changes it in place. Vectors are
 * treated as columns multiplied on the right, so the translation sits in elements 3, 7, 11 and 15.
 * Scale, Translate and SetRotation each compose their transform on the right of the current
 * matrix, so the transform applied last in code acts first on a vector. A static identity table,
 * filled by the static constructor, seeds every new matrix and each LoadIdentity call.
 */
using emulator;

namespace emulator.graphics3D;

public sealed class Matrix4 : java.lang.Object
{
    /// <summary>
    /// Row r, column c lives at index r * 4 + c, and TransformVector and Transform dot whole rows
    /// with the input vector.
    /// </summary>
    public float[] Elements;

    private static float[] IdentityElements;

    private float[] TempVector;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public static void InitializeStatics()
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Matrix4()
    {
        this.TempVector = new float[4];
        this.Elements = new float[16];
        this.LoadIdentity();
    }

    public void LoadIdentity()
    {
        IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_4(Matrix4.IdentityElements, 0, this.Elements, 0, 16);
    }

    private void Swap(int first, int second)
    {
        float f;
        f = this.Elements[first];
        this.Elements[first] = this.Elements[second];
        this.Elements[second] = f;
    }

    /// <summary>
    /// Sums into a new zeroed array and copies it over Elements only at the end, so passing this
    /// matrix as other squares it cleanly. Each entry is right's row times left's column, so
    /// preMultiply false gives this × other and true gives other × this.
    /// </summary>
    public void Multiply(Matrix4 other, bool preMultiply)
    {
        int num = preMultiply ? 1 : 0;
        float[] result = new float[16];
        float[] left = (num == 0 ? other : this).Elements;
        float[] right = (num == 0 ? this : other).Elements;
        for (int col = 0; col < 4; col++)
        {
            for (int row = 0; row < 4; row++)
            {
                int rowBase = row << 2;
                int index = rowBase + col;
                result[index] = result[index] + left[0 + col] * right[rowBase + 0];
                result[index] = result[index] + left[4 + col] * right[rowBase + 1];
                result[index] = result[index] + left[8 + col] * right[rowBase + 2];
                result[index] = result[index] + left[12 + col] * right[rowBase + 3];
            }
        }
        IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_4(result, 0, this.Elements, 0, 16);
    }

    /// <summary>
    /// Writes this matrix times the column vector at offset back in place; TempVector holds the
    /// outputs so no input is overwritten while later rows still need it.
    /// </summary>
    private void TransformVector(float[] vectors, int offset)
    {
        int rowBase = 0;
        for (int row = 0; row < 4; row++)
        {
            float sum = 0f + this.Elements[rowBase + 0] * vectors[offset + 0] + this.Elements[rowBase + 1] * vectors[offset + 1] + this.Elements[rowBase + 2] * vectors[offset + 2] + this.Elements[rowBase + 3] * vectors[offset + 3];
            this.TempVector[row] = sum;
            rowBase += 4;
        }
        IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_4(this.TempVector, 0, vectors, offset, 4);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetRotation(float x, float y, float z, float w)
    {
        Quaternion quaternion;
        quaternion = new Quaternion(x, y, z, w);
        quaternion.a();
        Matrix4 rotation;
        rotation = new Matrix4();
        float[] f = rotation.Elements;
        float xx = quaternion.dvy * quaternion.dvy;
        float xy = quaternion.dvy * quaternion.dvz;
        float xz = quaternion.dvy * quaternion.dwa;
        float xw = quaternion.dvy * quaternion.dwb;
        float yy = quaternion.dvz * quaternion.dvz;
        float yz = quaternion.dvz * quaternion.dwa;
        float yw = quaternion.dvz * quaternion.dwb;
        float zz = quaternion.dwa * quaternion.dwa;
        float zw = quaternion.dwa * quaternion.dwb;
        // Example: if the fields hold (0, 0, 0.7071, 0.7071), then zz and zw are 0.5. This gives
        // f[0] = 0, f[1] = -1, f[4] = 1, f[5] = 0 and f[10] = 1, a quarter turn about z that maps
        // (1, 0, 0) to (0, 1, 0).
        f[0] = (float)(1f - 2f * (yy + zz));
        f[1] = (float)(2f * (xy - zw));
        f[2] = (float)(2f * (xz + yw));
        f[4] = (float)(2f * (xy + zw));
        f[5] = (float)(1f - 2f * (xx + zz));
        f[6] = (float)(2f * (yz - xw));
        f[8] = (float)(2f * (xz - yw));
        f[9] = (float)(2f * (yz + xw));
        f[10] = (float)(1f - 2f * (xx + yy));
        this.Multiply(rotation, false);
    }

    /// <summary>
    /// Moves exactly 16 floats from index 0 in each direction, so the array needs at least 16
    /// elements and any beyond them are ignored.
    /// </summary>
    public void CopyTo(float[] farr)
    {
        IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_4(this.Elements, 0, farr, 0, 16);
    }

    public void CopyFrom(float[] farr)
    {
        IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_4(farr, 0, this.Elements, 0, 16);
    }

    public void Assign(Matrix4 other)
    {
        IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_4(other.Elements, 0, this.Elements, 0, 16);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Invert()
    {
        if (!G3DUtils.intelSSE_Invert4x4(this.Elements, 1e-10f))
        {
            throw new java.lang.ArithmeticException();
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void InvertUnchecked()
    {
        G3DUtils.intelSSE_Invert4x4(this.Elements, 0f);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Transpose()
    {
        this.Swap(1, 4);
        this.Swap(2, 8);
        this.Swap(3, 12);
        this.Swap(7, 13);
        this.Swap(11, 14);
        this.Swap(6, 9);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetRotationFromQuaternion(float f1, float f2, float f3, float f4)
    {
        Quaternion quaternion;
        quaternion = new Quaternion();
        quaternion.a(f1, f2, f3, f4);
        this.SetRotation(quaternion.dvy, quaternion.dvz, quaternion.dwa, quaternion.dwb);
    }

    /// <summary>
    /// Scales columns 0, 1 and 2 by x, y and z, which equals post-multiplying by a diagonal scale;
    /// for example, identity becomes diag(2, 3, 4, 1) for Scale(2, 3, 4).
    /// </summary>
    public void Scale(float x, float y, float z)
    {
        float[] array = this.Elements;
        array[0] = array[0] * x;
        array[1] = array[1] * y;
        array[2] = array[2] * z;
        array[4] = array[4] * x;
        array[5] = array[5] * y;
        array[6] = array[6] * z;
        array[8] = array[8] * x;
        array[9] = array[9] * y;
        array[10] = array[10] * z;
        array[12] = array[12] * x;
        array[13] = array[13] * y;
        array[14] = array[14] * z;
    }

    /// <summary>
    /// Adds to each row's column-3 entry that row's first three entries dotted with (x, y, z).
    /// Example: on identity, Translate(1, 2, 3) sets elements 3, 7 and 11 to 1, 2 and 3, and
    /// element 15 stays 1.
    /// </summary>
    public void Translate(float x, float y, float z)
    {
        float[] array = this.Elements;
        array[3] = array[3] + (this.Elements[0] * x + this.Elements[1] * y + this.Elements[2] * z);
        array[7] = array[7] + (this.Elements[4] * x + this.Elements[5] * y + this.Elements[6] * z);
        array[11] = array[11] + (this.Elements[8] * x + this.Elements[9] * y + this.Elements[10] * z);
        array[15] = array[15] + (this.Elements[12] * x + this.Elements[13] * y + this.Elements[14] * z);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void TransformVectors(float[] farr)
    {
        int num = 0;
        while (num + 4 <= farr.Length)
        {
            this.TransformVector(farr, num);
            num += 4;
        }
    }

    /// <summary>
    /// All four outputs go to locals before the write-back because each one reads every input
    /// component.
    /// </summary>
    public void Transform(Vector4 vector)
    {
        float num = this.Elements[0] * vector.dwg + this.Elements[1] * vector.dwh + this.Elements[2] * vector.dwi + this.Elements[3] * vector.dwj;
        float num2 = this.Elements[4] * vector.dwg + this.Elements[5] * vector.dwh + this.Elements[6] * vector.dwi + this.Elements[7] * vector.dwj;
        float num3 = this.Elements[8] * vector.dwg + this.Elements[9] * vector.dwh + this.Elements[10] * vector.dwi + this.Elements[11] * vector.dwj;
        float num4 = this.Elements[12] * vector.dwg + this.Elements[13] * vector.dwh + this.Elements[14] * vector.dwi + this.Elements[15] * vector.dwj;
        vector.dwg = num;
        vector.dwh = num2;
        vector.dwi = num3;
        vector.dwj = num4;
    }

    static Matrix4()
    {
        Matrix4.IdentityElements = new float[] { (float)1, (float)0, (float)0, (float)0, (float)0, (float)1, (float)0, (float)0, (float)0, (float)0, (float)1, (float)0, (float)0, (float)0, (float)0, (float)1 };
    }
}
