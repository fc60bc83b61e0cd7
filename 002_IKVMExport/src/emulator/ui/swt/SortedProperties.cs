/*
 * java.util.Properties subclass whose keys() enumerates keys in their natural sorted order instead
 * of hash-table order.
 */
using System;
namespace emulator.ui.swt
{
	[Serializable]
	internal sealed class SortedProperties : global::java.util.Properties
	{
		private const long serialVersionUID = 1L;
		internal SortedProperties(global::emulator.ui.swt.OptionsDialog owner, global::emulator.ui.swt.CustomPropertyModifyListener marker)
			: this(owner)
		{
		}
		private SortedProperties(global::emulator.ui.swt.OptionsDialog owner)
		{
		}
		public sealed override global::java.util.Enumeration keys()
		{
			global::java.util.ArrayList sortedKeys;
			// Sorts a copied ArrayList of the keys, so the keys must be mutually Comparable
			// (Strings are). The returned enumeration walks that copy, not the live table.
			global::java.util.Collections.sort(sortedKeys = global::java.util.Collections.list(base.keys()));
			return global::java.util.Collections.enumeration(sortedKeys);
		}
		/// <summary>
		/// Serialization constructor required by the [Serializable] attribute; it passes straight
		/// to the base.
		/// </summary>
		protected SortedProperties(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
