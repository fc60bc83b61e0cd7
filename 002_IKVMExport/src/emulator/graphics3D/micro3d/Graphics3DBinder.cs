/*
 * Holds at most one Graphics target for the emulator's 3D renderer. Bind passes the target to the
 * renderer and records it, Flush forwards to the renderer, and Release hands the target back and
 * clears the record. Bind and Release lock the instance, and each Bind must be followed by a
 * Release with the same object before the next Bind.
 */
using System;
using Guid = System.Guid;
using Double = System.Double;
using Number = System.Double;
using RegExp = System.Text.RegularExpressions.Regex;

namespace emulator.graphics3D.micro3d
{
  [global::IKVM.Attributes.SourceFile(null)]
  public sealed class Graphics3DBinder : global::java.lang.Object
  {
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Graphics3DBinder()
    {
      target = null;
      // The renderer is fetched once from the emulator here and kept for this binder's lifetime.
      renderer = global::emulator.Emulator.getEmulator().getGraphics3D();
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    [global::IKVM.Attributes.Throws(new string[] {"java.lang.IllegalStateException", "java.lang.NullPointerException"})]
    public void Bind(global::javax.microedition.lcdui.Graphics g)
    {
      // A second Bind without a Release is rejected, which keeps the single-target rule.
      if (target != null)
      {
        throw new global::java.lang.IllegalStateException(@"Target already bound");
      }

      if (g == null)
      {
        throw new global::java.lang.NullPointerException();
      }

      // The renderer is bound before target is set, so if v3bind throws, the binder stays unbound.
      renderer.v3bind(g);
      target = g;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Flush()
    {
      // Flush neither checks IsBound nor takes the lock; it goes straight to the renderer.
      renderer.v3flush();
    }

    public bool IsBound() { return target != null; }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    [global::IKVM.Attributes.Throws(new string[] {"java.lang.IllegalArgumentException", "java.lang.NullPointerException"})]
    public void Release(global::javax.microedition.lcdui.Graphics g)
    {
      // Reference comparison: a different Graphics object is rejected even if it draws to the same
      // surface.
      if ((object) g != (object) target)
      {
        throw new global::java.lang.IllegalArgumentException(@"Unknown target");
      }
      renderer.v3release(g);
      target = null;
    }

    private global::javax.microedition.lcdui.Graphics target;

    private IGraphics3D renderer;
  }
}
