namespace javax.microedition.khronos.egl
{
	/// <summary>
	/// JSR-239: an EGL Display handle.
	/// </summary>
	public abstract class EGLDisplay : java.lang.Object
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public EGLDisplay()
			: base()
		{
		}
	}
}
