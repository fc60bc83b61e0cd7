// Replaces java.lang.StringBuffer (Java class library as IKVM exposes it): an AbstractStringBuilder.
namespace java.lang
{
	public sealed class StringBuffer : AbstractStringBuilder<StringBuffer>
	{
		public StringBuffer()
			: base(16)
		{
		}

		public StringBuffer(string str)
			: base(str)
		{
		}
	}
}
