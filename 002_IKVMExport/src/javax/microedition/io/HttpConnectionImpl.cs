/*
 * Puts a System.Net.HttpWebRequest behind the MIDP HttpConnection interface. Until a response
 * exists, the setters change only the pending request; after that they throw IOException. Bytes
 * written to the output stream are buffered in memory, and connect sends them with their length
 * and caches the response. getResponseCode, getLength and openInputStream all read that cached
 * response.
 */
using java.io;

namespace javax.microedition.io
{
	// http:// over HttpWebRequest: the request goes out when the response is first asked for.
	internal sealed class HttpConnectionImpl : java.lang.Object, HttpConnection
	{
		private readonly System.Net.HttpWebRequest request;

		private System.Net.HttpWebResponse response;

		private ByteArrayOutputStream body;

		internal HttpConnectionImpl(string url)
		{
			try
			{
				this.request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
			}
			catch (System.UriFormatException ex)
			{
				// A malformed URL surfaces as the Java IllegalArgumentException rather than a .NET
				// exception.
				throw new java.lang.IllegalArgumentException(ex.Message);
			}
			this.request.Method = HttpConnection.__Fields.GET;
			this.request.AllowAutoRedirect = true;
			// the HTTP proxy the emulator's Network options set, as Java's http layer takes it
			string proxyHost = java.lang.System.getProperty("http.proxyHost");
			if (proxyHost != null)
			{
				System.Net.WebProxy proxy = new System.Net.WebProxy(proxyHost, java.lang.Integer.parseInt(java.lang.System.getProperty("http.proxyPort")));
				java.net.PasswordAuthentication login = java.net.Authenticator.Default.getPasswordAuthentication();
				// The user name and password come from the default Java Authenticator, and the
				// NTLM domain from http.auth.ntlm.domain.
				proxy.Credentials = new System.Net.NetworkCredential(login.getUserName(), new string(login.getPassword()), java.lang.System.getProperty("http.auth.ntlm.domain"));
				this.request.Proxy = proxy;
			}
		}

		public void setRequestMethod(string method)
		{
			if (this.response != null)
			{
				throw new IOException("Already connected");
			}
			this.request.Method = method;
		}

		public void setRequestProperty(string key, string value)
		{
			if (this.response != null)
			{
				throw new IOException("Already connected");
			}
			// Keys match case-insensitively. Headers that HttpWebRequest manages itself must go
			// through its properties, because writing them into Headers throws ArgumentException.
			switch (key.ToLowerInvariant())
			{
			case "connection":
				// Only "close", in any case, turns keep-alive off; every other value leaves it on.
				this.request.KeepAlive = !"close".Equals(value, System.StringComparison.OrdinalIgnoreCase);
				break;
			case "user-agent":
				this.request.UserAgent = value;
				break;
			case "content-type":
				this.request.ContentType = value;
				break;
			case "accept":
				this.request.Accept = value;
				break;
			// The value is ignored because connect sets ContentLength from the buffered body.
			case "content-length":
				break;
			case "referer":
				this.request.Referer = value;
				break;
			case "if-modified-since":
				System.DateTime since;
				// A date with no zone is taken as UTC; an unparsable date is silently dropped.
				if (System.DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal, out since))
				{
					this.request.IfModifiedSince = since;
				}
				break;
			default:
				try
				{
					this.request.Headers[key] = value;
				}
				catch (System.ArgumentException ex)
				{
					throw new IOException(ex.Message);
				}
				break;
			}
		}

		private System.Net.HttpWebResponse connect()
		{
			// Later calls reuse the cached response, so the body is sent only once.
			if (this.response != null)
			{
				return this.response;
			}
			try
			{
				if (this.body != null)
				{
					byte[] data = this.body.toByteArray();
					// HttpWebRequest needs the length before GetRequestStream is called.
					this.request.ContentLength = data.Length;
					using (System.IO.Stream stream = this.request.GetRequestStream())
					{
						stream.Write(data, 0, data.Length);
					}
				}
				this.response = (System.Net.HttpWebResponse)this.request.GetResponse();
			}
			catch (System.Net.WebException ex)
			{
				// Error statuses such as 404 arrive as a WebException that carries a response.
				// Keeping that response lets getResponseCode return 404; only failures with no
				// response become IOException.
				this.response = ex.Response as System.Net.HttpWebResponse;
				if (this.response == null)
				{
					throw new IOException(ex.Message);
				}
			}
			return this.response;
		}

		public int getResponseCode()
		{
			return (int)this.connect().StatusCode;
		}

		public long getLength()
		{
			// HttpWebResponse gives -1 when the server sent no Content-Length.
			return this.connect().ContentLength;
		}

		public InputStream openInputStream()
		{
			return new NetInputStream(this.connect().GetResponseStream());
		}

		public DataInputStream openDataInputStream()
		{
			return new DataInputStream(this.openInputStream());
		}

		public OutputStream openOutputStream()
		{
			if (this.response != null)
			{
				throw new IOException("Already connected");
			}
			// Repeated calls return the same buffer, so bytes written through several streams end
			// up joined in one body.
			if (this.body == null)
			{
				this.body = new ByteArrayOutputStream();
			}
			return this.body;
		}

		public DataOutputStream openDataOutputStream()
		{
			return new DataOutputStream(this.openOutputStream());
		}

		public void close()
		{
			// Closing before any response exists sends nothing.
			if (this.response != null)
			{
				this.response.Close();
			}
		}
	}
}
