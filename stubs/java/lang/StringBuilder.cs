// Replaces java.lang.StringBuilder (Java class library as IKVM exposes it): an AbstractStringBuilder.
namespace java.lang
{
	public sealed class StringBuilder : AbstractStringBuilder<StringBuilder>
	{
		public StringBuilder()
			: base(16)
		{
		}

		public StringBuilder(string str)
			: base(str)
		{
		}
	}
}
