// Replaces net.java.games.input.Event (JInput): one change of a controller component.
namespace net.java.games.input
{
	public sealed class Event : global::java.lang.Object
	{
		private Component component;

		private float value;

		public Component getComponent()
		{
			return this.component;
		}

		public float getValue()
		{
			return this.value;
		}
	}
}
