namespace javax.microedition.khronos.egl
{
	/// <summary>
	/// JSR-239: EGL 1.0.
	/// </summary>
	public interface EGL10 : EGL
	{
	}
}
