namespace javax.microedition.khronos.egl
{
	/// <summary>
	/// JSR-239: the EGL interface family (EGL10, EGL11) an EGL implementation offers.
	/// </summary>
	public interface EGL
	{
	}
}
