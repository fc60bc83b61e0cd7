using System;
namespace javax.microedition.m3g
{
	/// <summary>
	/// Makes M3G objects from data: a PNG image becomes an RGBA Image2D (through Image2DLoader).
	/// M3G scene files are not read.
	/// </summary>
	public class Loader : java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Loader()
			: base()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public static Object3D[] load(byte[] data, int offset)
		{
			if (null == data)
			{
				throw new java.lang.NullPointerException();
			}
			if (offset < 0 || offset >= data.Length)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			if (data.Length - offset < 8 || data[offset] != 0x89 || data[offset + 1] != (byte)'P' || data[offset + 2] != (byte)'N' || data[offset + 3] != (byte)'G')
			{
				throw new java.io.IOException("not PNG image data (M3G files are not read)");
			}
			byte[] png = new byte[data.Length - offset];
			global::System.Array.Copy(data, offset, png, 0, png.Length);
			return new Object3D[] { new global::emulator.graphics3D.micro3d.Image2DLoader().LoadImage2D(png) };
		}
	}
}
