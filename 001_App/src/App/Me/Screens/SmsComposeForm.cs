using App.Hotline;
using App.Widgets.Animation;
using java.lang;
using javax.microedition.io;
using javax.microedition.lcdui;
using javax.wireless.messaging;
using vn.me.Callbacks;
using vn.me.Ui;
using ImageItem = App.Widgets.Animation.ImageItem;

namespace App.Me.Screens
{
    public sealed class SmsComposeForm : Form, CommandListener
    {
        public static void EnsureFormStatics()
        {
        }

        private javax.microedition.lcdui.TextField numberField;

        private javax.microedition.lcdui.TextField messageField;

        private Command sendCommand;

        private Command backCommand;

        private Display display;

        private IDataCallback listener;

        public SmsComposeForm(string str1, string str2, HotlineManager h, Display d)
            : base(str1)
        {
            // TextField constraint 3 is PHONENUMBER, with at most 15 characters. The message field
            // below uses 0 (ANY), at most 600 characters, and is prefilled with str2.
            numberField = new javax.microedition.lcdui.TextField(new StringBuilder().append(ImageItem.GetLocalizedText(14)).append(":").toString(), "", 15, 3);
            messageField = new javax.microedition.lcdui.TextField(new StringBuilder().append(ImageItem.GetLocalizedText(10)).append(":").toString(), str2, 600, 0);
            // Command type 4 is OK and 7 is EXIT. The lower priority value, 0, makes Send the
            // preferred one.
            sendCommand = new Command(ImageItem.GetLocalizedText(9), 4, 0);
            backCommand = new Command(ImageItem.GetLocalizedText(8), 7, 1);
            listener = h;
            append(numberField);
            append(messageField);
            addCommand(sendCommand);
            addCommand(backCommand);
            display = d;
            setCommandListener(this);
        }

        public void commandAction(Command c, Displayable d)
        {
            if (c == backCommand)
            {
                MenuCommand.StaticInit();
                // The listener gets an object[] holding a MenuCommand with code -1 and empty text,
                // then this form.
                listener.Receive(new object[]
                {
                    new MenuCommand(-1, "", listener),
                    this
                });
                return;
            }
            if (c == sendCommand)
            {
                string number = numberField.getString();
                string text = messageField.getString();
                // Only an empty number is rejected. It shows a 2-second alert and nothing is sent.
                if (number.Equals(""))
                {
                    Alert alert;
                    (alert = new Alert(ImageItem.GetLocalizedText(12))).setString(ImageItem.GetLocalizedText(15));
                    alert.setTimeout(2000);
                    display.setCurrent(alert);
                    return;
                }
                // Opening and sending run on a separate thread so commandAction returns at once.
                // number and text are read before the thread starts.
                new System.Threading.Thread(() =>
                {
                    MessageConnection messageConnection = null;
                    try
                    {
                        // If the connection can't be opened, an alert is shown and the thread
                        // stops without sending.
                        messageConnection = (MessageConnection)Connector.open("sms://" + number);
                    }
                    catch (java.lang.Exception)
                    {
                        Alert alert;
                        (alert = new Alert("Alert")).setString(ImageItem.GetLocalizedText(11));
                        alert.setTimeout(2000);
                        display.setCurrent(alert);
                        return;
                    }
                    try
                    {
                        TextMessage textMessage;
                        textMessage = (TextMessage)messageConnection.newMessage("text");
                        textMessage.setAddress("sms://" + number);
                        textMessage.setPayloadText(text);
                        messageConnection.send(textMessage);
                    }
                    catch (java.lang.Exception)
                    {
                        Alert alert;
                        (alert = new Alert(ImageItem.GetLocalizedText(12), "", null, AlertType.ERROR)).setTimeout(-2);
                        alert.setString(ImageItem.GetLocalizedText(13));
                        display.setCurrent(alert);
                    }
                }).Start();
            }
        }

        static SmsComposeForm()
        {
        }
    }
}
