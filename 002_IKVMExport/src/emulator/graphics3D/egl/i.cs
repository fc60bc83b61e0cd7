namespace emulator.graphics3D.egl;

/// <summary>
/// An EGL surface an EglContextImpl draws to or reads from (GetDrawSurface/GetReadSurface).
/// </summary>
public sealed class i : javax.microedition.khronos.egl.EGLSurface
{
}
