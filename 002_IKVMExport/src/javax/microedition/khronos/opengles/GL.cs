namespace javax.microedition.khronos.opengles
{
	/// <summary>
	/// JSR-239: the OpenGL ES interface of an EGLContext.
	/// </summary>
	public interface GL
	{
	}
}
