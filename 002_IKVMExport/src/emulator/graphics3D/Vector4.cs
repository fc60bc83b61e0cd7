namespace emulator.graphics3D
{
	/// <summary>
	/// A homogeneous vector (x, y, z, w) that Matrix4.Transform transforms in place.
	/// </summary>
	public sealed class Vector4 : java.lang.Object
	{
		public float dwg;

		public float dwh;

		public float dwi;

		public float dwj;
	}
}
