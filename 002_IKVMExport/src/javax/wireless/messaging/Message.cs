/*
 * A message whose address can be read and set.
 */
namespace javax.wireless.messaging
{
	public interface Message
	{
		string getAddress();

		void setAddress(string addr);
	}
}
