// Replaces java.util.Date, java.util.Calendar and java.util.Locale (Java class library as IKVM exposes them), minimal, on System.DateTime.
using System.Globalization;

namespace java.util
{
	public class Date : java.lang.Object
	{
		internal readonly global::System.DateTime time;

		public Date()
			: this(global::System.DateTime.Now)
		{
		}

		internal Date(global::System.DateTime time)
		{
			this.time = time;
		}

		// Java's "EEE MMM dd HH:mm:ss zzz yyyy".
		public override string toString()
		{
			global::System.TimeSpan offset = global::System.TimeZoneInfo.Local.GetUtcOffset(time);
			// The zone is written as UTC or a GMT+hh:mm offset, where Java prints the zone's short
			// name, such as CET, when it has one.
			string zone = offset == global::System.TimeSpan.Zero ? "UTC" : "GMT" + (offset < global::System.TimeSpan.Zero ? "-" : "+") + offset.ToString("hh\\:mm");
			return time.ToString("ddd MMM dd HH:mm:ss ", CultureInfo.InvariantCulture) + zone + time.ToString(" yyyy", CultureInfo.InvariantCulture);
		}
	}

	public class Calendar : java.lang.Object
	{
		private readonly global::System.DateTime time;

		private Calendar(global::System.DateTime time)
		{
			this.time = time;
		}

		public static Calendar getInstance()
		{
			return new Calendar(global::System.DateTime.Now);
		}

		public Date getTime()
		{
			return new Date(time);
		}
	}

	public sealed class Locale : java.lang.Object
	{
		public static readonly Locale ENGLISH = new Locale("en");

		private readonly string language;

		public Locale(string language)
		{
			this.language = language;
		}

		internal CultureInfo Culture
		{
			get { return language == "en" ? CultureInfo.InvariantCulture : new CultureInfo(language); }
		}

		public override string toString()
		{
			return language;
		}
	}
}
