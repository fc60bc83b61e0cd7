namespace javax.microedition.khronos.egl
{
	/// <summary>
	/// JSR-239: an EGL Display handle.
	/// </summary>
	public abstract class EGLDisplay : java.lang.Object
	{
	}
}
