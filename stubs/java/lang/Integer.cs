// Replaces java.lang.Integer (Java class library as IKVM exposes it): strict, culture-invariant parsing throwing NumberFormatException; value semantics.
namespace java.lang
{
	public sealed class Integer : Number
	{
		private readonly int value;

		public Integer(int value)
		{
			this.value = value;
		}

		public static Integer valueOf(int i)
		{
			// Allocates a new Integer on every call; Java's valueOf returns cached instances for
			// -128 to 127, so == on those differs.
			return new Integer(i);
		}

		public static int parseInt(string s)
		{
			return parseInt(s, 10);
		}

		public static int parseInt(string s, int radix)
		{
			long result = Long.ParseStrict(s, radix, int.MinValue, int.MaxValue);
			return (int)result;
		}

		public static string toString(int i)
		{
			return i.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
		}

		public static string toHexString(int i)
		{
			return ((uint)i).ToString("x");
		}

		public override int intValue()
		{
			return value;
		}

		public override byte byteValue()
		{
			return (byte)value;
		}

		public override bool equals(object obj)
		{
			return obj is Integer && ((Integer)obj).value == value;
		}

		public override int hashCode()
		{
			return value;
		}

		public override string toString()
		{
			return toString(value);
		}
	}
}
