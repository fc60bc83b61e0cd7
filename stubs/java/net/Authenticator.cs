// Replaces java.net.Authenticator and java.net.PasswordAuthentication (Java class library as IKVM exposes them): the installed authenticator is kept for the HTTP layer.
namespace java.net
{
	public abstract class Authenticator : java.lang.Object
	{
		private static Authenticator theAuthenticator;

		public static void setDefault(Authenticator a)
		{
			theAuthenticator = a;
		}

		// The authenticator installed with setDefault, or null.
		public static Authenticator Default
		{
			get { return theAuthenticator; }
		}

		public virtual PasswordAuthentication getPasswordAuthentication()
		{
			return null;
		}
	}

	public sealed class PasswordAuthentication : java.lang.Object
	{
		private readonly string userName;
		private readonly char[] password;

		public PasswordAuthentication(string userName, char[] password)
		{
			this.userName = userName;
			this.password = (char[])password.Clone();
		}

		public string getUserName()
		{
			return userName;
		}

		public char[] getPassword()
		{
			return password;
		}
	}
}
