namespace javax.microedition.io
{
	public interface HttpConnection : ContentConnection
	{
		// The interface's constants, as IKVM exposes them.
		public static class __Fields
		{
			public const string GET = "GET";
		}

		void setRequestMethod(string method);

		void setRequestProperty(string key, string value);

		int getResponseCode();
	}
}
