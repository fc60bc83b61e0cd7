using System;
namespace javax.microedition.m3g
{
	/// <summary>
	/// Base of the M3G scene objects (Image2D, IndexBuffer, KeyframeSequence). Every object made is also listed
	/// (weakly) for the emulator's M3G view.
	/// </summary>
	public abstract class Object3D : java.lang.Object
	{
		/// <summary>
		/// Weak references, so being listed never keeps an object from being collected.
		/// </summary>
		private static readonly global::System.Collections.Generic.List<global::System.WeakReference> liveObjects = new global::System.Collections.Generic.List<global::System.WeakReference>();

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected Object3D()
			: base()
		{
			// This runs before a subclass constructor body, so GetLiveObjects can return an object
			// that is still being constructed.
			Register(this);
		}

		private static void Register(Object3D obj)
		{
			lock (liveObjects)
			{
				// Dropping collected entries on each registration keeps the list from growing with
				// dead objects.
				liveObjects.RemoveAll(r => !r.IsAlive);
				liveObjects.Add(new global::System.WeakReference(obj));
			}
		}

		/// <summary>
		/// The objects made so far that are still in use, oldest first.
		/// </summary>
		public static Object3D[] GetLiveObjects()
		{
			lock (liveObjects)
			{
				global::System.Collections.Generic.List<Object3D> list = new global::System.Collections.Generic.List<Object3D>();
				foreach (global::System.WeakReference reference in liveObjects)
				{
					// Target can be null even though IsAlive was true at the last pruning, since
					// collection may happen in between.
					Object3D obj = reference.Target as Object3D;
					if (obj != null)
					{
						list.Add(obj);
					}
				}
				return list.ToArray();
			}
		}

		/// <summary>
		/// A field-by-field copy whose array fields are new arrays holding the same elements, so that a subclass
		/// filling the copy's arrays (KeyframeSequence's squadA/squadB, keyframes) never writes into the original's.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual Object3D duplicateObject()
		{
			Object3D copy = (Object3D)MemberwiseClone();
			// DeclaredOnly at each level visits every field once; Array.Clone is shallow, so the
			// inner arrays of a jagged array stay shared.
			for (Type type = GetType(); type != typeof(Object3D); type = type.BaseType)
			{
				foreach (global::System.Reflection.FieldInfo field in type.GetFields(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly))
				{
					Array array = field.GetValue(this) as Array;
					if (array != null)
					{
						field.SetValue(copy, array.Clone());
					}
				}
			}
			// MemberwiseClone runs no constructor, so the copy is listed here.
			Register(copy);
			return copy;
		}
	}
}
