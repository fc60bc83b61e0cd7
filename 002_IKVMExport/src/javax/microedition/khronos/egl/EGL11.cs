namespace javax.microedition.khronos.egl
{
	/// <summary>
	/// JSR-239: EGL 1.1.
	/// </summary>
	public interface EGL11 : EGL10
	{
	}
}
