/*
 * Answers the four EGL 1.1 calls by validating arguments. Each call rejects a null display with an
 * IllegalArgumentException, and the three surface calls also reject a null surface; otherwise each
 * returns true. Every method is marked Synchronized, so calls on one instance run one at a time
 * under that instance's lock.
 */
using emulator.graphics3D;

namespace emulator.graphics3D.egl;

[IKVM.Attributes.Implements(new string[] { "javax.microedition.khronos.egl.EGL11" })]
public sealed class Egl11Implementation : emulator.graphics3D.egl.c, javax.microedition.khronos.egl.EGL11, javax.microedition.khronos.egl.EGL10, javax.microedition.khronos.egl.EGL
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Egl11Implementation()
    {
    }

    // The display is checked before the surface, so when both are null the display message is the
    // one reported. The surface message points callers to EGL.EGL_NO_SURFACE instead of null.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public bool eglSurfaceAttrib(javax.microedition.khronos.egl.EGLDisplay egld, javax.microedition.khronos.egl.EGLSurface egls, int i1, int i2)
    {
        if (egld == null)
        {
            string message;
            message = "display == null";
            throw new java.lang.IllegalArgumentException(message);
        }
        if (egls == null)
        {
            string message;
            message = "surface == null (perhaps you meant EGL.EGL_NO_SURFACE)";
            throw new java.lang.IllegalArgumentException(message);
        }
        return true;
    }

    // Applies the same two checks in the same order as eglSurfaceAttrib, and passing them is the
    // only condition for returning true.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public bool eglBindTexImage(javax.microedition.khronos.egl.EGLDisplay egld, javax.microedition.khronos.egl.EGLSurface egls, int i)
    {
        if (egld == null)
        {
            string message;
            message = "display == null";
            throw new java.lang.IllegalArgumentException(message);
        }
        if (egls == null)
        {
            string message;
            message = "surface == null (perhaps you meant EGL.EGL_NO_SURFACE)";
            throw new java.lang.IllegalArgumentException(message);
        }
        return true;
    }

    // Uses the same checks and order as eglBindTexImage.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public bool eglReleaseTexImage(javax.microedition.khronos.egl.EGLDisplay egld, javax.microedition.khronos.egl.EGLSurface egls, int i)
    {
        if (egld == null)
        {
            string message;
            message = "display == null";
            throw new java.lang.IllegalArgumentException(message);
        }
        if (egls == null)
        {
            string message;
            message = "surface == null (perhaps you meant EGL.EGL_NO_SURFACE)";
            throw new java.lang.IllegalArgumentException(message);
        }
        return true;
    }

    // Checks only the display, since this call takes no surface.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public bool eglSwapInterval(javax.microedition.khronos.egl.EGLDisplay egld, int i)
    {
        if (egld == null)
        {
            string message;
            message = "display == null";
            throw new java.lang.IllegalArgumentException(message);
        }
        return true;
    }
}
