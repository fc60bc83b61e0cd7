namespace javax.microedition.khronos.egl
{
	/// <summary>
	/// JSR-239: the calls EGL 1.1 adds to EGL 1.0.
	/// </summary>
	public interface EGL11 : EGL10
	{
		bool eglSurfaceAttrib(EGLDisplay display, EGLSurface surface, int attribute, int value);

		bool eglBindTexImage(EGLDisplay display, EGLSurface surface, int buffer);

		bool eglReleaseTexImage(EGLDisplay display, EGLSurface surface, int buffer);

		bool eglSwapInterval(EGLDisplay display, int interval);
	}
}
