using java.lang;

namespace javax.microedition.lcdui
{
	public class Ticker : Object
	{
		private string text;

		public Ticker(string str)
		{
			this.setString(str);
		}

		public virtual string getString()
		{
			return this.text;
		}

		public virtual void setString(string str)
		{
			if (str == null)
			{
				throw new NullPointerException();
			}
			this.text = str;
		}
	}
}
