namespace javax.microedition.io
{
	public interface HttpConnection : ContentConnection
	{
		// The interface's constants, as IKVM exposes them.
		public static class __Fields
		{
			public const string GET = "GET";
			public const string POST = "POST";
			public const string HEAD = "HEAD";
			public const int HTTP_OK = 200;
			public const int HTTP_NOT_FOUND = 404;
		}

		string getURL();

		string getRequestMethod();

		void setRequestMethod(string method);

		string getRequestProperty(string key);

		void setRequestProperty(string key, string value);

		int getResponseCode();

		string getResponseMessage();

		string getHeaderField(string name);
	}
}
