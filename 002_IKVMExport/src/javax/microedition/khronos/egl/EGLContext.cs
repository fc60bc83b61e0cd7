namespace javax.microedition.khronos.egl
{
	/// <summary>
	/// JSR-239: an EGL rendering context; getGL() gives its OpenGL ES interface.
	/// </summary>
	public abstract class EGLContext : java.lang.Object
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public EGLContext()
			: base()
		{
		}

		public abstract javax.microedition.khronos.opengles.GL getGL();
	}
}
