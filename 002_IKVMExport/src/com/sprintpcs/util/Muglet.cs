/*
 * Every method returns null, including the static factory getMuglet, so callers receive neither an
 * instance nor any media type, URI or referring URI.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using ikvm.@internal;
using System.Runtime.CompilerServices;
namespace com.sprintpcs.util
{
    [SourceFile(null)]
    public class Muglet : Object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Muglet()
        {
        }

        public static Muglet getMuglet()
        {
            return null;
        }

        public virtual string getMediaType()
        {
            return null;
        }

        public virtual string getURI()
        {
            return null;
        }

        public virtual string getReferringURI()
        {
            return null;
        }
    }
}
