// Replaces java.lang.Object (Java class library as IKVM exposes it): Java virtuals bridged to .NET, instancehelper_* on any object, wait/notifyAll on the Monitor.
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace java.lang
{
	public class Object
	{
		public Object()
		{
		}

		public virtual string toString()
		{
			return new StringBuilder().append(Class.NameOf(GetType())).append("@").append(Integer.toHexString(hashCode())).toString();
		}

		public virtual bool equals(object obj)
		{
			return ReferenceEquals(this, obj);
		}

		public virtual int hashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return toString();
		}

		public override bool Equals(object obj)
		{
			return equals(obj);
		}

		public override int GetHashCode()
		{
			return hashCode();
		}

		public static Class instancehelper_getClass(object obj)
		{
			return Class.ForType(obj.GetType());
		}

		// Java hashCode of any object: Java formulas for strings and boxed values.
		public static int instancehelper_hashCode(object obj)
		{
			if (obj is string s)
			{
				return String.instancehelper_hashCode(s);
			}
			if (obj is bool b)
			{
				return b ? 1231 : 1237;
			}
			if (obj is long l)
			{
				return (int)(l ^ (long)((ulong)l >> 32));
			}
			if (obj is int || obj is short || obj is byte || obj is char)
			{
				return Convert.ToInt32(obj);
			}
			return obj.GetHashCode();
		}

		public static string instancehelper_toString(object obj)
		{
			return String.valueOf(obj);
		}

		public static void instancehelper_wait(object obj)
		{
			instancehelper_wait(obj, 0L);
		}

		public static void instancehelper_wait(object obj, long timeout)
		{
			if (timeout < 0)
			{
				throw new IllegalArgumentException("timeout value is negative");
			}
			try
			{
				if (timeout == 0)
				{
					Monitor.Wait(obj);
				}
				else
				{
					// Monitor.Wait throws ArgumentOutOfRangeException for a timeout above
					// int.MaxValue milliseconds, about 24.8 days, which Java's wait accepts.
					Monitor.Wait(obj, TimeSpan.FromMilliseconds(timeout));
				}
			}
			catch (SynchronizationLockException)
			{
				throw new IllegalMonitorStateException();
			}
			catch (ThreadInterruptedException)
			{
				throw new InterruptedException();
			}
		}

		public static void instancehelper_notifyAll(object obj)
		{
			try
			{
				Monitor.PulseAll(obj);
			}
			catch (SynchronizationLockException)
			{
				throw new IllegalMonitorStateException();
			}
		}
	}
}
