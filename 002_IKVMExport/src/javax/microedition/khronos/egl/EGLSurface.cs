namespace javax.microedition.khronos.egl
{
	/// <summary>
	/// JSR-239: an EGL Surface handle.
	/// </summary>
	public abstract class EGLSurface : java.lang.Object
	{
	}
}
