/*
 * Sends one SMS on a worker thread, reports the outcome to one of two callbacks and closes the
 * connection afterwards.
 */
using System.Runtime.CompilerServices;
using game.platform;
using java.lang;
using java.io;
using javax.microedition.io;
using javax.wireless.messaging;
using vn.me.Callbacks;

namespace App.Callbacks2
{
	internal sealed class SmsSender : Object, Runnable
	{
		private MessageConnection connection;

		private string address;

		private string text;

		private IDataCallback onSuccess;

		private IDataCallback onFailure;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SmsSender(string address, string text, IDataCallback onSuccess, IDataCallback onFailure)
			: base()
		{
			this.address = address;
			this.text = text;
			this.onSuccess = onSuccess;
			this.onFailure = onFailure;
			this.connection = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			try
			{
				this.connection = (MessageConnection)Connector.open(this.address);
				TextMessage textMessage = (TextMessage)this.connection.newMessage("text");
				textMessage.setAddress(this.address);
				// The payload is the text, ProviderId and RefCode joined by spaces; for example,
				// 'ABC', 0 and 'r1' give 'ABC 0 r1'.
				textMessage.setPayloadText(new StringBuilder().append(this.text).append(" ").append(ClientNetwork.ProviderId).append(" ").append(DriverManager.appProperties.getAppProperty("RefCode")).toString());
				this.connection.send(textMessage);
				this.onSuccess.Receive(new object[2]
				{
					null,
					"smsOK"
				});
			}
			catch (Exception)
			{
				// Any exception, including one thrown by onSuccess itself, lands here and calls
				// onFailure, so both callbacks must be non-null.
				this.onFailure.Receive(new object[2]
				{
					null,
					"smsFail"
				});
			}
			finally
			{
				// connection stays null if Connector.open failed, so only an opened connection is
				// closed. Errors from close are ignored.
				if (this.connection != null)
				{
					try
					{
						this.connection.close();
					}
					catch (IOException)
					{
					}
				}
			}
		}
	}
}
