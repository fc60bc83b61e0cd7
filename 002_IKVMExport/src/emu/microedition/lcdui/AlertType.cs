using java.lang;

namespace javax.microedition.lcdui
{
	public class AlertType : Object
	{
		public static readonly AlertType INFO = new AlertType();

		public static readonly AlertType WARNING = new AlertType();

		public static readonly AlertType ERROR = new AlertType();

		public static readonly AlertType ALARM = new AlertType();

		public static readonly AlertType CONFIRMATION = new AlertType();

		protected AlertType()
		{
		}
	}
}
