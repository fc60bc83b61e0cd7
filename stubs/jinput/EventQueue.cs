// Replaces net.java.games.input.EventQueue (JInput): the pending events of one controller (the stand-in's controllers send none).
namespace net.java.games.input
{
	public class EventQueue : global::java.lang.Object
	{
		public virtual bool getNextEvent(Event @event)
		{
			return false;
		}
	}
}
