// Replaces ikvm.internal (IKVM runtime internals): the namespace exists for `using ikvm.@internal;`, nothing in it is called.
namespace ikvm.@internal
{
	public abstract class CallerID
	{
	}
}
