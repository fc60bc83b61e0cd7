/*
 * Sends one SMS on a background thread, then reports the outcome to a callback as a two-element
 * array with a null command and the string "smsOK" or "smsFail". The connection is opened in run
 * and closed in the finally block whether or not sending succeeded.
 */
namespace App.Buddy.Screens
{
    using System.Runtime.CompilerServices;
    using IKVM.Attributes;
    using java.io;
    using java.lang;
    using javax.microedition.io;
    using javax.wireless.messaging;
    using vn.me.Callbacks;
    using vn.me.core;
    using Exception = System.Exception;

    [SourceFile(null)]
    internal sealed class SmsSendTask : Object, Runnable
    {
        /// <summary>
        /// Stays null until run opens it, so the finally block closes it only if Connector.open
        /// succeeded.
        /// </summary>
        private MessageConnection connection;

        [Modifiers(Modifiers.Private | Modifiers.Synthetic)]
        private string address;

        [Modifiers(Modifiers.Private | Modifiers.Synthetic)]
        private string text;

        [Modifiers(Modifiers.Private | Modifiers.Synthetic)]
        private IDataCallback successListener;

        [Modifiers(Modifiers.Private | Modifiers.Synthetic)]
        private IDataCallback failureListener;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SmsSendTask(string address, string text, MessageListScreen successListener, MessageListScreen failureListener)
        {
            this.address = address;
            this.text = text;
            this.successListener = successListener;
            this.failureListener = failureListener;
            connection = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void run()
        {
            try
            {
                // The same address string is used both to open the message connection and as the
                // message destination.
                connection = (MessageConnection)Connector.open(address);
                TextMessage textMessage;
                (textMessage = (TextMessage)connection.newMessage("text")).setAddress(address);
                // The payload is the given text, a space, the ProviderId application property, a
                // space, and the RefCode property.
                textMessage.setPayloadText(new StringBuilder().append(text).append(" ").append(BaseCanvas.Application.m.getAppProperty("ProviderId")).append(" ").append(BaseCanvas.Application.m.getAppProperty("RefCode"))
                    .toString());
                connection.send(textMessage);
                // The callback runs on this worker thread, not the UI thread.
                successListener.Receive(new object[2] { null, "smsOK" });
            }
            catch (Exception)
            {
                // Any exception from opening, building or sending ends up here, so the listener
                // always receives exactly one result.
                failureListener.Receive(new object[2] { null, "smsFail" });
            }
            finally
            {
                if (connection != null)
                {
                    try
                    {
                        // An IOException while closing is ignored, because the result has already
                        // been reported.
                        connection.close();
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }
    }
}
