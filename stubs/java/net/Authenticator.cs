// Replaces java.net.Authenticator and java.net.PasswordAuthentication (Java class library as IKVM exposes them): nothing here asks for credentials, so the installed authenticator is not kept.
namespace java.net
{
	public abstract class Authenticator : java.lang.Object
	{
		public static void setDefault(Authenticator a)
		{
		}

		public virtual PasswordAuthentication getPasswordAuthentication()
		{
			return null;
		}
	}

	public sealed class PasswordAuthentication : java.lang.Object
	{
		public PasswordAuthentication(string userName, char[] password)
		{
		}
	}
}
