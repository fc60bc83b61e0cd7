using emulator;
using emulator.custom;
using emulator.debug;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;

namespace emulator.custom
{
	
	public class CustomMethod : java.lang.Object
	{
		
		/// <summary>
		/// Virtual clock value handed to callers; each call adds timeFactor times the real interval
		/// since the previous call.
		/// </summary>
		private static long lastCurrentTimeMillis;
		
		/// <summary>
		/// Real time at the previous call; starts at 0.
		/// </summary>
		private static long lastSystemTime;
		
		private static java.util.Hashtable lastThreadRef;
		
		private static java.lang.Thread lastThread;
		
		internal static java.lang.StringBuffer traceBuffer;

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int beginIndent()
		{
			java.lang.Thread thread = java.lang.Thread.currentThread();
			int num;
			// When a different thread traces than last time, its depth restarts at 0 and a =====
			// header naming the thread is printed before its line.
			if (CustomMethod.lastThread != null && !ReferenceEquals(CustomMethod.lastThread, thread))
			{
				num = 0;
				CustomMethod.traceBuffer.setLength(0);
				CustomMethod.traceBuffer.append(new java.lang.StringBuffer().append("=====").append(thread.toString()).append("=====\n").toString());
				CustomMethod.showTrackInfo(CustomMethod.traceBuffer.toString());
			}
			else
			{
				object obj2;
				if ((obj2 = CustomMethod.lastThreadRef.get(thread)) == null)
				{
					num = 0;
				}
				else
				{
					num = ((java.lang.Integer)obj2).intValue();
				}
			}
			// Stores the depth plus one and returns the old depth, so an outermost call prints at
			// indent 0 and a call nested inside it at 1.
			CustomMethod.lastThreadRef.put(thread, new java.lang.Integer(num + 1));
			CustomMethod.lastThread = thread;
			return num;
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void endIndent()
		{
			java.lang.Thread currentThread = java.lang.Thread.currentThread();
			object obj;
			if ((obj = CustomMethod.lastThreadRef.get(currentThread)) != null)
			{
				// Clamped at 0, so extra endMethod calls leave the depth at 0 rather than
				// negative.
				int value = java.lang.Math.max(((java.lang.Integer)obj).intValue() - 1, 0);
				CustomMethod.lastThreadRef.put(currentThread, new java.lang.Integer(value));
			}
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void showTrackInfo(string str)
		{
			if (EmulatorState.showTrack)
			{
				java.lang.System.@out.print(str);
			}
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CustomMethod()
			: base()
		{
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void gc()
		{
			// Only counts the request for the profiler; no collection is triggered here.
			Profiler.gcCallCount++;
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new[] { "java.lang.InterruptedException" })]
		public static void yield()
		{
			java.lang.Thread.sleep(1L);
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string getProperty(string str)
		{
			Emulator.getEmulator().getLogStream().println(new java.lang.StringBuffer().append("System.getProperty#").append(str).append("=").append(java.lang.System.getProperty(str)).toString());
			return java.lang.System.getProperty(str);
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static long currentTimeMillis()
		{
			Profiler.currentTimeMillisCallCount++;
			long currentTimeMillis = java.lang.System.currentTimeMillis();
			if (EmulatorState.suspendedTime > 0L)
			{
				// Suspended time is removed from the interval once and then cleared. Example:
				// lastSystemTime 1000, now 1300, suspendedTime 100 and timeFactor 2 add 2 × 200 =
				// 400.
				CustomMethod.lastCurrentTimeMillis += EmulatorState.timeFactor * (currentTimeMillis - CustomMethod.lastSystemTime - EmulatorState.suspendedTime);
				CustomMethod.lastSystemTime = currentTimeMillis;
				EmulatorState.suspendedTime = 0L;
				return CustomMethod.lastCurrentTimeMillis;
			}
			// Because lastSystemTime starts at 0, the first call adds timeFactor times the whole
			// system time, so with timeFactor 1 the clock starts at real time.
			CustomMethod.lastCurrentTimeMillis += EmulatorState.timeFactor * (currentTimeMillis - CustomMethod.lastSystemTime);
			CustomMethod.lastSystemTime = currentTimeMillis;
			return CustomMethod.lastCurrentTimeMillis;
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static java.io.InputStream getResourceAsStream(object obj, string str)
		{
			return KeyCodeTable.GetResourceAsStream(obj, str);
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void beginMethod(string name)
		{
			// The table is built lazily on the first traced call; endMethod and
			// ProfilingClassAdapter read it without creating it.
			if (Customizer.methodTable == null)
			{
				Customizer.methodTable = new java.util.Hashtable();
				Customizer.loadMethodList();
			}
			MethodStats methodInfo;
			if ((methodInfo = (MethodStats)Customizer.methodTable.get(name)) != null)
			{
				int num = CustomMethod.beginIndent();
				methodInfo.linkedMethodCallCount++;
				CustomMethod.traceBuffer.setLength(0);
				// Two spaces per level, so depth 2 prints the name after four spaces.
				for (int i = 0; i < num; i++)
				{
					CustomMethod.traceBuffer.append("  ");
				}
				CustomMethod.traceBuffer.append(name);
				CustomMethod.traceBuffer.append("\n");
				CustomMethod.showTrackInfo(CustomMethod.traceBuffer.toString());
				methodInfo.currentTimeMillis = java.lang.System.currentTimeMillis();
			}
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void endMethod(string name)
		{
			MethodStats methodInfo;
			if ((methodInfo = (MethodStats)Customizer.methodTable.get(name)) != null)
			{
				// Elapsed time is measured from the start time saved by the latest beginMethod for
				// this name.
				if (methodInfo.linkedMethodCallCount > 0)
				{
					methodInfo.accumulatedTimeMillis += java.lang.System.currentTimeMillis() - methodInfo.currentTimeMillis;
				}
				CustomMethod.endIndent();
			}
		}

		
		static CustomMethod()
		{
			CustomMethod.lastThreadRef = new java.util.Hashtable();
			CustomMethod.traceBuffer = new java.lang.StringBuffer();
		}
	}
}
