// Replaces java.lang.Boolean (Java class library as IKVM exposes it).
namespace java.lang
{
	public sealed class Boolean : Object
	{
		public static readonly Boolean TRUE = new Boolean(true);
		public static readonly Boolean FALSE = new Boolean(false);

		private readonly bool value;

		public Boolean(bool value)
		{
			this.value = value;
		}

		public static Boolean valueOf(string s)
		{
			return s != null && String.instancehelper_equalsIgnoreCase(s, "true") ? TRUE : FALSE;
		}

		public bool booleanValue()
		{
			return value;
		}

		public override bool equals(object obj)
		{
			return obj is Boolean && ((Boolean)obj).value == value;
		}

		public override int hashCode()
		{
			return value ? 1231 : 1237;
		}

		public override string toString()
		{
			return value ? "true" : "false";
		}
	}
}
