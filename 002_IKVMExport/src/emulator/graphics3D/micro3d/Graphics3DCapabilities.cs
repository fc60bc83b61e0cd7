/*
 * Reports a capability count. GetCount is static and always returns 0, and instances carry no
 * state.
 */
using System;
using Guid = System.Guid;
using Double = System.Double;
using Number = System.Double;
using RegExp = System.Text.RegularExpressions.Regex;

namespace emulator.graphics3D.micro3d
{
  [global::IKVM.Attributes.SourceFile(null)]
  public sealed class Graphics3DCapabilities : global::java.lang.Object
  {
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Graphics3DCapabilities()
    {
    }

    public static int GetCount() { return 0; }
  }
}
