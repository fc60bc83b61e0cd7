/*
 * A single-method callback that receives an untyped payload, which each implementer casts to the
 * shape it expects.
 */
using IKVM.Attributes;

#pragma warning disable CS0109

namespace vn.me.Callbacks {
	[SourceFile(null)]
	public interface IDataCallback {
		void Receive(object obj);
	}
}
