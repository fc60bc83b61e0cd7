/*
 * Keeps one context object per integer id in a static Hashtable. GetContext looks the id up and,
 * when it is absent, constructs a context that registers itself, all while holding the table's
 * lock. Each context holds render state plus draw and read surfaces through plain accessors. It
 * builds its GL object on the first getGL call.
 */
using emulator.graphics3D;

namespace emulator.graphics3D.egl;

public sealed class EglContextImpl : javax.microedition.khronos.egl.EGLContext
{
    /// <summary>
    /// Maps boxed Integer ids to contexts, and equal ids share one entry because Integer compares
    /// by value. Every access locks on this table.
    /// </summary>
    private static java.util.Hashtable Instances;

    private javax.microedition.khronos.opengles.GL gl;

    private h renderState;

    private i drawSurface;

    private i readSurface;

    private bool released;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public static void InitializeStatics()
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private EglContextImpl(int id)
    {
        this.gl = null;
        this.renderState = null;
        this.drawSurface = null;
        this.readSurface = null;
        this.released = false;
        java.util.Hashtable hashtable;
        hashtable = Instances;
        System.Threading.Monitor.Enter((object)hashtable);
        try
        {
            Instances.put(new java.lang.Integer(id), this);
        }
        finally
        {
            System.Threading.Monitor.Exit((object)hashtable);
        }
    }

    public h GetRenderState()
    {
        return this.renderState;
    }

    public void SetRenderState(h state)
    {
        this.renderState = state;
    }

    public i GetDrawSurface()
    {
        return this.drawSurface;
    }

    public void SetDrawSurface(i surface)
    {
        this.drawSurface = surface;
    }

    public i GetReadSurface()
    {
        return this.readSurface;
    }

    public void SetReadSurface(i surface)
    {
        this.readSurface = surface;
    }

    public bool IsReleased()
    {
        return this.released;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static EglContextImpl GetContext(int id)
    {
        java.util.Hashtable hashtable;
        hashtable = EglContextImpl.Instances;
        System.Threading.Monitor.Enter((object)hashtable);
        bool flag = false;
        try
        {
            java.lang.Object obj;
            obj = (java.lang.Object)EglContextImpl.Instances.@get(new java.lang.Integer(id));
            if (obj == null)
            {
                EglContextImpl created;
                created = new EglContextImpl(id);
                System.Threading.Monitor.Exit((object)hashtable);
                flag = true;
                return created;
            }
            EglContextImpl existing;
            existing = (EglContextImpl)(object)obj;
            System.Threading.Monitor.Exit((object)hashtable);
            flag = true;
            return existing;
        }
        finally
        {
            if (!flag)
            {
                System.Threading.Monitor.Exit((object)hashtable);
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public sealed override javax.microedition.khronos.opengles.GL getGL()
    {
        EglContextImpl self;
        self = this;
        lock (self)
        {
            if (this.gl == null)
            {
                this.gl = new f(this);
            }
            return this.gl;
        }
    }

    static EglContextImpl()
    {
        EglContextImpl.Instances = new java.util.Hashtable();
    }
}
