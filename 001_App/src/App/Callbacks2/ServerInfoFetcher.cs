/*
 * Downloads the server list over HTTP on a worker thread and feeds it to
 * ClientNetwork.ParseServerList. It then saves the list through LoginScreen and passes ServerList
 * to the success callback; a failed request shows an alert and passes null to the failure
 * callback.
 */
using System.Runtime.CompilerServices;
using App.Login;
using App.Me.Screens;
using java.lang;
using java.io;
using javax.microedition.io;
using vn.me.Callbacks;

namespace App.Callbacks2
{
	internal sealed class ServerInfoFetcher : Object, Runnable
	{
		private IDataCallback onLoaded;

		private IDataCallback onFailure;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ServerInfoFetcher(IDataCallback onLoaded, IDataCallback onFailure)
			: base()
		{
			this.onLoaded = onLoaded;
			this.onFailure = onFailure;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			try
			{
				// Appending the current time as a query makes each request URL differ.
				HttpConnection val = (HttpConnection)Connector.open(new StringBuilder().append(ClientNetwork.ServerInfoUrl).append("?").append(java.lang.System.currentTimeMillis()).toString());
				val.setRequestMethod("GET");
				val.setRequestProperty("Content-Type", "//text plain");
				val.setRequestProperty("Connection", "close");
				if (val.getResponseCode() == 200)
				{
					string text = "";
					InputStream inputStream = ((InputConnection)val).openInputStream();
					int length;
					// When the server sends no length, text stays empty. ParseServerList then
					// clears the list, and the empty list is still saved and reported as success.
					if ((length = (int)((ContentConnection)val).getLength()) != -1)
					{
						byte[] buffer = new byte[length];
						int offset = 0;
						int count;
						// read may return fewer bytes than asked, so the loop continues until the
						// buffer is full or the stream ends.
						while (offset < length && (count = inputStream.read(buffer, offset, length - offset)) != -1)
						{
							offset += count;
						}
						text = String.newhelper(buffer);
					}
					ClientNetwork.ParseServerList(text);
					LoginScreen.SaveServerList();
					java.lang.System.@out.println(String.instancehelper_concat(" Server ", String.valueOf((object)text)));
					if (this.onLoaded != null)
					{
						this.onLoaded.Receive(ClientNetwork.ServerList);
					}
					// Returning here skips the failure path. A non-200 code or an IOException
					// falls through to it.
					return;
				}
			}
			catch (IOException)
			{
			}
			AlertBox.ShowCommandDefault(global::App.Client.GameClient.LookupText(553));
			if (this.onFailure != null)
			{
				this.onFailure.Receive(null);
			}
		}
	}
}
