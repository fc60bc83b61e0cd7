// Replaces java.lang.Number (Java class library as IKVM exposes it): base of the boxed number classes.
namespace java.lang
{
	public abstract class Number : Object
	{
		public abstract int intValue();

		public virtual byte byteValue()
		{
			return (byte)intValue();
		}
	}
}
