/*
 * Bridges an IDataCallback to FarmScene: each received object is handed on unchanged to its static
 * OnImageLoaded method.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using vn.me.Callbacks;


namespace App.Dispatch
{
	[SourceFile(null)]
	internal sealed class ObjectForwarder : java.lang.Object, IDataCallback
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ObjectForwarder()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Receive(object i)
		{
			FarmScene.OnImageLoaded(i);
		}
	}
}
