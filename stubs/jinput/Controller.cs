// Replaces net.java.games.input.Controller (JInput, the game controller library): a game pad, keyboard or mouse.
namespace net.java.games.input
{
	public abstract class Controller : global::java.lang.Object
	{
		public abstract Controller[] getControllers();

		public abstract EventQueue getEventQueue();

		public abstract string getName();

		public abstract Controller.Type getType();

		public abstract bool poll();

		public class Type : global::java.lang.Object
		{
			public static readonly Type MOUSE = new Type("Mouse");

			public static readonly Type KEYBOARD = new Type("Keyboard");

			private readonly string name;

			protected Type(string name)
			{
				this.name = name;
			}

			/// <summary>
			/// Only ToString gives the name here; toString() stays Object's, unlike JInput.
			/// </summary>
			public override string ToString()
			{
				return this.name;
			}
		}
	}
}
