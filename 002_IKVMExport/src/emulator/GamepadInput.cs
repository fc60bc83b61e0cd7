/*
 * Turns game controllers found through JInput into emulator key events. SetEnabled(true)
 * enumerates devices once, keeping only leaf controllers that are neither mice nor keyboards, and
 * sizes the per-controller direction flags and button-name tables to that count.
 * SetEnabled(false), or a failure during enumeration, clears all of it again. PollControllers then
 * drains each controller's event queue. Button names are looked up in keyNames and sent as one of
 * two event codes, while the x, y and POV axes go through xAxisAction and yAxisAction. Those two
 * remember which directions they turned on, so a later neutral reading can send the matching
 * second code.
 */
using System;
using System.Collections;
using java.lang;
using java.util;
using emulator;
using net.java.games.input;

namespace emulator
{
	
	public sealed class GamepadInput : java.lang.Object
	{
		
		/// <summary>
		/// Leaf controllers in discovery order; a position here is the controller number that
		/// directionStates, keyNames and GetController all use.
		/// </summary>
		private static java.util.ArrayList controllerList = new java.util.ArrayList();
		
		/// <summary>
		/// Grows by one null entry per added controller, so its size always matches controllerList.
		/// </summary>
		private static java.util.ArrayList controllerSlots = new java.util.ArrayList();
		
		private static int controllerCount;
		
		private static bool initialized;
		
		/// <summary>
		/// Per controller, 19 button names whose positions line up with
		/// KeyCodeTable.defaultKeyCodes; getKeyValue finds a name's position and uses the code
		/// stored there.
		/// </summary>
		private static string[][] keyNames;
		
		/// <summary>
		/// Per controller, four flags indexed 0 LEFT, 1 RIGHT, 2 UP, 3 DOWN, set when a direction
		/// is sent with the first code so a later neutral reading knows which one to follow up with
		/// the second code.
		/// </summary>
		private static bool[][] directionStates;
		
		private static string lastKey;

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetEnabled(bool force)
		{
			// On success the method returns before reset; if force is false or enumeration throws,
			// all controller state is cleared. Calling it again with true rebuilds keyNames, so
			// names set through SetKeyName go back to their defaults.
			if (force)
			{
				try
				{
					GamepadInput.generateControllers();
					// With no controllers the tables stay null; PollControllers returns early on a
					// count of zero, so they are never read.
					if (GamepadInput.controllerCount > 0)
					{
						GamepadInput.directionStates = new bool[GamepadInput.controllerCount][];
						for (int i = 0; i < GamepadInput.controllerCount; i++)
						{
							GamepadInput.directionStates[i] = new bool[4];
						}
						GamepadInput.setDefaultKeyNames();
					}
					return;
				}
				catch (java.lang.Exception e)
				{
					Emulator.getEmulator().getLogStream().println(java.lang.Throwable.instancehelper_toString(e));
				}
			}
			GamepadInput.reset();
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void addController(net.java.games.input.Controller controller)
		{
			net.java.games.input.Controller[] controllers;
			if ((controllers = controller.getControllers()).Length == 0)
			{
				GamepadInput.controllerList.add(controller);
				GamepadInput.controllerCount++;
				GamepadInput.controllerSlots.add(null);
			}
			else
			{
				for (int i = 0; i < controllers.Length; i++)
				{
					GamepadInput.addController(controllers[i]);
				}
			}
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int parseKeyCode(string name)
		{
			// The name is parsed as an integer, passed to KeyCodeTable.GetKeyCode, and that result
			// is parsed again, so both the stored entry and the lookup result must be decimal
			// strings or NumberFormatException follows.
			return java.lang.Integer.parseInt(KeyCodeTable.GetKeyCode(java.lang.Integer.parseInt(name)));
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static net.java.games.input.Controller GetController(int key)
		{
			return (net.java.games.input.Controller)GamepadInput.controllerList.get(key);
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int getKeyValue(int index0, string name)
		{
			// Case-insensitive linear search over this controller's 19 names; 10000 marks a name
			// with no slot, which PollControllers checks before sending. A button named "12"
			// matches position 9, so defaultKeyCodes[9] supplies its code.
			int num = 0;
			while (num < 19)
			{
				if (java.lang.String.instancehelper_equalsIgnoreCase(name, GamepadInput.keyNames[index0][num]))
				{
					break;
				}
				num++;
			}
			if (num == 19)
			{
				return 10000;
			}
			return GamepadInput.parseKeyCode(KeyCodeTable.defaultKeyCodes[num]);
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool isPressed(string test0)
		{
			// Stores the name, readable through GetLastKey, before asking the emulator's property
			// object; every caller sends its event only when this returns false.
			GamepadInput.lastKey = test0;
			return Emulator.getEmulator().getProperty().updateController();
		}

		
		private static float intercept(float axisValue)
		{
			// Maps a POV reading to the horizontal step xAxisAction expects. With 0.375, this
			// returns 1 while interceptVertical returns -1, so one hat event sends both RIGHT and
			// UP.
			if (axisValue == 0.875f || axisValue == 0.125f || axisValue == 1f)
			{
				return -1f;
			}
			if (axisValue == 0.625f || axisValue == 0.375f || axisValue == 0.5f)
			{
				return 1f;
			}
			return 0f;
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void xAxisAction(int index1, float axisValue)
		{
			// Only exact -1 and 1 count; an analog reading such as 0.98 takes the neutral branch.
			if (axisValue == -1f)
			{
				// The flag is set only when the event is actually sent, so a suppressed direction
				// is never followed by a second-code event.
				if (!GamepadInput.isPressed("LEFT"))
				{
					GamepadInput.directionStates[index1][0] = true;
					Emulator.getEventQueue().sendKeyEvent(67108864, GamepadInput.getKeyValue(index1, "LEFT"));
				}
			}
			else if (axisValue == 1f)
			{
				if (!GamepadInput.isPressed("RIGHT"))
				{
					GamepadInput.directionStates[index1][1] = true;
					Emulator.getEventQueue().sendKeyEvent(67108864, GamepadInput.getKeyValue(index1, "RIGHT"));
				}
			}
			else if (GamepadInput.directionStates[index1][0])
			{
				// Any other value follows up at most one active direction per call, LEFT before
				// RIGHT, clearing the flag before sending.
				GamepadInput.directionStates[index1][0] = false;
				Emulator.getEventQueue().sendKeyEvent(134217728, GamepadInput.getKeyValue(index1, "LEFT"));
			}
			else if (GamepadInput.directionStates[index1][1])
			{
				GamepadInput.directionStates[index1][1] = false;
				Emulator.getEventQueue().sendKeyEvent(134217728, GamepadInput.getKeyValue(index1, "RIGHT"));
			}
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void generateControllers()
		{
			// Enumeration runs once; later calls keep the existing list until reset clears
			// initialized.
			if (GamepadInput.initialized)
			{
				return;
			}
			try
			{
				net.java.games.input.Controller[] controllers = ControllerEnvironment.getDefaultEnvironment().getControllers();
				java.util.ArrayList arrayList = new java.util.ArrayList();
				for (int i = 0; i < controllers.Length; i++)
				{
					net.java.games.input.Controller abstractController = controllers[i];
					// Mice and keyboards are skipped; every other device type, including
					// composites, goes to addController.
					if (!abstractController.getType().Equals(net.java.games.input.Controller.Type.MOUSE) && !abstractController.getType().Equals(net.java.games.input.Controller.Type.KEYBOARD))
					{
						arrayList.add(abstractController);
					}
				}
				int size = arrayList.size();
				for (int i = 0; i < size; i++)
				{
					GamepadInput.addController((net.java.games.input.Controller)arrayList.get(i));
				}
				// Set only after every device is added; if anything throws first, the wrapped
				// exception reaches SetEnabled, whose reset drops the partial entries.
				GamepadInput.initialized = true;
			}
			catch (System.Exception e)
			{
				// Wraps any .NET exception in a java.lang.Exception so that SetEnabled's catch
				// block receives it.
				throw new java.lang.Exception("Failed to initialise controllers", e);
			}
		}

		
		private static float interceptVertical(float axisValue)
		{
			// Vertical counterpart of intercept: 0.875, 0.625 and 0.75 give 1, which yAxisAction
			// sends as DOWN; 0.125, 0.375 and 0.25 give -1, sent as UP; any other value gives 0.
			if (axisValue == 0.875f || axisValue == 0.625f || axisValue == 0.75f)
			{
				return 1f;
			}
			if (axisValue == 0.125f || axisValue == 0.375f || axisValue == 0.25f)
			{
				return -1f;
			}
			return 0f;
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void yAxisAction(int index1, float axisValue)
		{
			if (axisValue == -1f)
			{
				if (!GamepadInput.isPressed("UP"))
				{
					GamepadInput.directionStates[index1][2] = true;
					Emulator.getEventQueue().sendKeyEvent(67108864, GamepadInput.getKeyValue(index1, "UP"));
				}
			}
			else if (axisValue == 1f)
			{
				if (!GamepadInput.isPressed("DOWN"))
				{
					GamepadInput.directionStates[index1][3] = true;
					Emulator.getEventQueue().sendKeyEvent(67108864, GamepadInput.getKeyValue(index1, "DOWN"));
				}
			}
			else if (GamepadInput.directionStates[index1][2])
			{
				// Mirrors xAxisAction with flag 2 for UP and 3 for DOWN; a neutral value follows
				// up UP before DOWN.
				GamepadInput.directionStates[index1][2] = false;
				Emulator.getEventQueue().sendKeyEvent(134217728, GamepadInput.getKeyValue(index1, "UP"));
			}
			else if (GamepadInput.directionStates[index1][3])
			{
				GamepadInput.directionStates[index1][3] = false;
				Emulator.getEventQueue().sendKeyEvent(134217728, GamepadInput.getKeyValue(index1, "DOWN"));
			}
		}

		
		private static void setDefaultKeyNames()
		{
			GamepadInput.keyNames = new string[GamepadInput.controllerCount][];
			for (int i = 0; i < GamepadInput.controllerCount; i++)
			{
				// Each controller gets its own copy of the same 19 names; the four direction names
				// sit at positions 12 to 15, and "9", "10" and "11" come after them.
				GamepadInput.keyNames[i] = new string[]
				{
					"0", "1", "2", "3", "4", "5", "6", "7", "8", "12",
					"13", "14", "UP", "DOWN", "LEFT", "RIGHT", "9", "10", "11"
				};
			}
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void reset()
		{
			GamepadInput.initialized = false;
			GamepadInput.controllerList.clear();
			GamepadInput.controllerCount = 0;
			GamepadInput.controllerSlots.clear();
			// With the tables null, GetKeyName and SetKeyName throw until SetEnabled(true) finds a
			// controller again.
			GamepadInput.directionStates = (bool[][])null;
			GamepadInput.keyNames = (string[][])null;
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public GamepadInput()
			: base()
		{
		}

		
		public static int GetControllerCount()
		{
			return GamepadInput.controllerCount;
		}

		
		public static void SetKeyName(int i1, int i2, string str)
		{
			// Valid only after SetEnabled has found controllers; i1 is a controller number and i2
			// a position from 0 to 18 that getKeyValue maps to defaultKeyCodes.
			GamepadInput.keyNames[i1][i2] = str;
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetKeyName(int i1, int i2)
		{
			string text = GamepadInput.keyNames[i1][i2];
			string text2 = text;
			// Direction names come back as stored; any other name gets a "B_" prefix, so "12" is
			// returned as "B_12".
			if (!java.lang.String.instancehelper_equalsIgnoreCase(text, "LEFT") && !java.lang.String.instancehelper_equalsIgnoreCase(text2, "RIGHT") && !java.lang.String.instancehelper_equalsIgnoreCase(text2, "UP") && !java.lang.String.instancehelper_equalsIgnoreCase(text2, "DOWN"))
			{
				text2 = new java.lang.StringBuffer().append("B_").append(text2).toString();
			}
			return text2;
		}

		
		public static string GetLastKey()
		{
			return GamepadInput.lastKey;
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void PollControllers()
		{
			// Does nothing until SetEnabled(true) has enumerated at least one controller.
			if (!GamepadInput.initialized)
			{
				return;
			}
			if (GamepadInput.controllerCount == 0)
			{
				return;
			}
			for (int i = 0; i < GamepadInput.controllerCount; i++)
			{
				net.java.games.input.Controller controller;
				(controller = GamepadInput.GetController(i)).poll();
				net.java.games.input.Event @event = new net.java.games.input.Event();
				// One Event object is reused; getNextEvent refills it until the queue is empty.
				while (controller.getEventQueue().getNextEvent(@event))
				{
					net.java.games.input.Component.Identifier identifier;
					string name = (identifier = @event.getComponent().getIdentifier()).getName();
					float num = @event.getValue();
					if (identifier is net.java.games.input.Component.Identifier.Button)
					{
						// A value of exactly 1 selects the first code and anything else the
						// second; only the first code consults isPressed, and names without a slot
						// (10000) are dropped.
						int num2 = ((@event.getValue() == 1f) ? 67108864 : 134217728);
						int keyValue = GamepadInput.getKeyValue(i, identifier.getName());
						int num4 = 0;
						if (num2 == 67108864)
						{
							num4 = (GamepadInput.isPressed(identifier.getName()) ? 1 : 0);
						}
						if (num4 == 0 && keyValue != 10000)
						{
							Emulator.getEventQueue().sendKeyEvent(num2, keyValue);
						}
					}
					else
					{
						int index;
						float axisValue;
						if (identifier.Equals(net.java.games.input.Component.Identifier.Axis.POV))
						{
							// A POV event drives both axes from one reading: x first, then y
							// through the shared call below.
							float num6 = GamepadInput.intercept(num);
							float num7 = GamepadInput.interceptVertical(num);
							GamepadInput.xAxisAction(i, num6);
							index = i;
							axisValue = num7;
						}
						else
						{
							// Dead zone: a stick resting at 0.03 counts as neutral and can follow
							// up a held direction.
							if (java.lang.Math.abs(num) < 0.05f)
							{
								num = 0f;
							}
							if (java.lang.String.instancehelper_equalsIgnoreCase(name, "x"))
							{
								GamepadInput.xAxisAction(i, num);
								continue;
							}
							// Only axes named x or y are used; every other axis is skipped.
							if (!java.lang.String.instancehelper_equalsIgnoreCase(name, "y"))
							{
								continue;
							}
							index = i;
							axisValue = num;
						}
						GamepadInput.yAxisAction(index, axisValue);
					}
				}
			}
		}
	}
}
