// Replaces net.java.games.input.ControllerEnvironment (JInput): this machine has no native controller plug-in, so it reports no controllers.
namespace net.java.games.input
{
	public class ControllerEnvironment : global::java.lang.Object
	{
		private static readonly ControllerEnvironment defaultEnvironment = new ControllerEnvironment();

		public static ControllerEnvironment getDefaultEnvironment()
		{
			return ControllerEnvironment.defaultEnvironment;
		}

		public virtual Controller[] getControllers()
		{
			return new Controller[0];
		}
	}
}
