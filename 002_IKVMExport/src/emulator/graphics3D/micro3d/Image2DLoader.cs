/*
 * Turns an encoded image byte array into an M3G Image2D by decoding it with lcdui
 * Image.createImage and wrapping the result.
 */
using System;
using Guid = System.Guid;
using Double = System.Double;
using Number = System.Double;
using RegExp = System.Text.RegularExpressions.Regex;

namespace emulator.graphics3D.micro3d
{
  [global::IKVM.Attributes.SourceFile(null)]
  public sealed class Image2DLoader : global::java.lang.Object
  {
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Image2DLoader()
    {
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public global::javax.microedition.m3g.Image2D LoadImage2D(byte[] barr)
    {
      // The whole array is decoded from offset 0, and a null array fails on barr.Length before any
      // decoding.
      global::javax.microedition.lcdui.Image image = global::javax.microedition.lcdui.Image.createImage(barr, 0, barr.Length);
      return new global::javax.microedition.m3g.Image2D(100, (object) image);
    }
  }
}
