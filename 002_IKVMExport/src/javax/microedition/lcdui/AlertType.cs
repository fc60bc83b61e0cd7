using java.lang;

namespace javax.microedition.lcdui
{
	public class AlertType : Object
	{
		public static readonly AlertType ERROR = new AlertType();

		/// <summary>
		/// Protected, so only subclasses can add types beside the shared ERROR.
		/// </summary>
		protected AlertType()
		{
		}
	}
}
