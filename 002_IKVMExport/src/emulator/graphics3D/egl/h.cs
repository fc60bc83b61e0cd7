namespace emulator.graphics3D.egl;

/// <summary>
/// The render state an EglContextImpl keeps (GetRenderState/SetRenderState).
/// </summary>
public sealed class h : java.lang.Object
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public h()
    {
    }
}
