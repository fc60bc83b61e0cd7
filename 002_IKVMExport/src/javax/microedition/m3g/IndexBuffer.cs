/*
 * Base for index buffers: keeps the indices in Indices and lets callers read their count or copy
 * them out.
 */
using System;
namespace javax.microedition.m3g
{
	public abstract class IndexBuffer : Object3D
	{
		/// <summary>
		/// May be null, in which case the buffer counts as holding zero indices.
		/// </summary>
		internal int[] Indices;
		public virtual int getIndexCount()
		{
			if (Indices != null)
			{
				return Indices.Length;
			}
			else
			{
				return 0;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IndexBuffer()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void getIndices(int[] indices)
		{
			if (null == indices)
			{
				throw new java.lang.NullPointerException();
			}
			// The target must fit every index; entries past the count are left untouched.
			if (indices.Length < getIndexCount())
			{
				throw new java.lang.IllegalArgumentException();
			}
			if (Indices != null)
			{
				global::System.Array.Copy(Indices, 0, indices, 0, Indices.Length);
			}
		}
	}
}
