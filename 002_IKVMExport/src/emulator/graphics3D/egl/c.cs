namespace emulator.graphics3D.egl;

/// <summary>
/// Base of the EGL implementation (EGL 1.0 part); Egl11Implementation adds the EGL 1.1 calls.
/// </summary>
public abstract class c : java.lang.Object
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public c()
    {
    }
}
