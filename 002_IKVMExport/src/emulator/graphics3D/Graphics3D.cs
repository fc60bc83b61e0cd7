// Plain stand-in for KEmulator's micro3d renderer (not rebuilt): nothing is drawn.
namespace emulator.graphics3D
{
	/// <summary>
	/// The IGraphics3D that IEmulator.getGraphics3D() returns.
	/// </summary>
	public sealed class Graphics3D : java.lang.Object, IGraphics3D
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Graphics3D()
			: base()
		{
		}

		public void v3bind(javax.microedition.lcdui.Graphics g)
		{
		}

		public void v3flush()
		{
		}

		public void v3release(javax.microedition.lcdui.Graphics g)
		{
		}
	}
}
