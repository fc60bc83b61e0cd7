/*
 * java.net.Authenticator that answers each authentication request with the user name and password
 * given to its constructor.
 */
using System;
namespace emulator.ui.swt
{
	internal sealed class ProxyAuthenticator : global::java.net.Authenticator
	{
		private string proxyUser;
		private string proxyPasswd;
		internal ProxyAuthenticator(global::emulator.ui.swt.OptionsDialog owner, string user, string password)
		{
			this.proxyUser = user;
			this.proxyPasswd = password;
		}
		public sealed override global::java.net.PasswordAuthentication getPasswordAuthentication()
		{
			// Builds a new char array from the stored password on every call, since
			// PasswordAuthentication takes a char[].
			return new global::java.net.PasswordAuthentication(this.proxyUser, global::java.lang.String.instancehelper_toCharArray(this.proxyPasswd));
		}
	}
}
