/*
 * A message whose payload is a single text string, read and replaced whole.
 */
namespace javax.wireless.messaging
{
	public interface TextMessage : Message
	{
		string getPayloadText();

		void setPayloadText(string data);
	}
}
