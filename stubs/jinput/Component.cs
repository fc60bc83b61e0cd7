// Replaces net.java.games.input.Component (JInput, the game controller library): a controller part and its identifiers.
namespace net.java.games.input
{
	public abstract class Component : global::java.lang.Object
	{
		public abstract Component.Identifier getIdentifier();

		public class Identifier : global::java.lang.Object
		{
			private readonly string name;

			protected Identifier(string name)
			{
				this.name = name;
			}

			public string getName()
			{
				return this.name;
			}

			public override string ToString()
			{
				return this.name;
			}

			public class Axis : Identifier
			{
				/// <summary>
				/// Only POV here; JInput's Axis also has X, Y, Z and others.
				/// </summary>
				public static readonly Axis POV = new Axis("pov");

				protected Axis(string name)
					: base(name)
				{
				}
			}

			public class Button : Identifier
			{
				protected Button(string name)
					: base(name)
				{
				}
			}
		}
	}
}
