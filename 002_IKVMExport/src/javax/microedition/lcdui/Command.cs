/*
 * Holds a command's label, type and priority, all fixed at construction; Displayable sorts its
 * commands by type group and then by priority to place them on the soft keys.
 */
using java.lang;

namespace javax.microedition.lcdui
{
	public class Command : Object
	{
		public const int SCREEN = 1;

		public const int BACK = 2;

		public const int CANCEL = 3;

		public const int OK = 4;

		public const int STOP = 6;

		public const int EXIT = 7;

		public const int ITEM = 8;

		private readonly string label;

		private readonly int commandType;

		private readonly int priority;

		public Command(string label, int commandType, int priority) : this(label, null, commandType, priority)
		{
		}

		public Command(string shortLabel, string longLabel, int commandType, int priority)
		{
			if (shortLabel == null)
			{
				throw new NullPointerException();
			}
			// Types below SCREEN or above ITEM throw; a null short label is checked before this.
			if (commandType < SCREEN || commandType > ITEM)
			{
				throw new IllegalArgumentException();
			}
			this.label = shortLabel;
			this.commandType = commandType;
			// Lower values sort earlier among commands of the same group.
			this.priority = priority;
		}

		public virtual string getLabel()
		{
			return this.label;
		}

		public virtual int getCommandType()
		{
			return this.commandType;
		}

		public virtual int getPriority()
		{
			return this.priority;
		}
	}
}
