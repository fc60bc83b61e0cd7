// Replaces java.text.DateFormat and java.text.SimpleDateFormat (Java class library as IKVM exposes them) for the letter patterns .NET shares with Java (yyyy MM dd HH mm ss).
namespace java.text
{
	public abstract class DateFormat : java.lang.Object
	{
		public abstract string format(java.util.Date date);
	}

	public class SimpleDateFormat : DateFormat
	{
		private readonly string pattern;
		private readonly java.util.Locale locale;

		public SimpleDateFormat(string pattern, java.util.Locale locale)
		{
			this.pattern = pattern;
			this.locale = locale;
		}

		public override string format(java.util.Date date)
		{
			return date.time.ToString(pattern, locale.Culture);
		}
	}
}
