/*
 * Callback a Displayable calls when one of its own commands fires.
 */
namespace javax.microedition.lcdui
{
	public interface CommandListener
	{
		void commandAction(Command c, Displayable d);
	}
}
