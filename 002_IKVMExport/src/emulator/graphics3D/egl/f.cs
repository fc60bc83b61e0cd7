namespace emulator.graphics3D.egl;

/// <summary>
/// The OpenGL ES interface of one EglContextImpl (EGLContext.getGL()).
/// </summary>
public sealed class f : java.lang.Object, javax.microedition.khronos.opengles.GL
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public f(EglContextImpl context)
    {
    }
}
