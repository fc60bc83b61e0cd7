namespace emulator.graphics3D.egl;

/// <summary>
/// The render state an EglContextImpl keeps (GetRenderState/SetRenderState).
/// </summary>
public sealed class h : java.lang.Object
{
}
