/*
 * Callback for a change in an item's state; Form holds one.
 */
namespace javax.microedition.lcdui
{
	public interface ItemStateListener
	{
		void itemStateChanged(Item item);
	}
}
