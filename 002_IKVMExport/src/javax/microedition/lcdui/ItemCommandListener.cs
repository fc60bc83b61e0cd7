/*
 * Callback for commands attached to an item; it receives that item.
 */
namespace javax.microedition.lcdui
{
	public interface ItemCommandListener
	{
		void commandAction(Command c, Item item);
	}
}
