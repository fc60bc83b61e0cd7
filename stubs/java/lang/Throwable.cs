// Replaces java.lang.Throwable (Java class library as IKVM exposes it) as a System.Exception, with the instancehelper_* statics for any exception.
using System;
using System.Runtime.Serialization;

namespace java.lang
{
	[Serializable]
	public class Throwable : global::System.Exception
	{
		private readonly string detailMessage;
		private global::System.Exception cause;

		public Throwable()
		{
		}

		public Throwable(string message)
			: base(message)
		{
			detailMessage = message;
		}

		public Throwable(string message, global::System.Exception cause)
			: base(message, cause)
		{
			detailMessage = message;
			this.cause = cause;
		}

		protected Throwable(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal void initCauseInternal(global::System.Exception cause)
		{
			this.cause = cause;
		}

		public virtual string getMessage()
		{
			return detailMessage;
		}

		public static string instancehelper_getMessage(global::System.Exception ex)
		{
			Throwable t = ex as Throwable;
			return t != null ? t.getMessage() : ex.Message;
		}

		public static string instancehelper_toString(global::System.Exception ex)
		{
			string message = instancehelper_getMessage(ex);
			string name = Class.NameOf(ex.GetType());
			return message != null ? name + ": " + message : name;
		}

		public static void instancehelper_printStackTrace(global::System.Exception ex)
		{
			System.err.println(StackTraceOf(ex));
		}

		private static string StackTraceOf(global::System.Exception ex)
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			sb.Append(instancehelper_toString(ex));
			if (ex.StackTrace != null)
			{
				foreach (string line in ex.StackTrace.Split('\n'))
				{
					// Frames are .NET stack trace lines with the leading "at " removed, so they
					// read as .NET method signatures and file paths, not Java's
					// Class.method(File:line) form.
					sb.Append('\n').Append("\tat ").Append(line.Trim().StartsWith("at ") ? line.Trim().Substring(3) : line.Trim());
				}
			}
			global::System.Exception inner = ex is Throwable t ? t.cause : ex.InnerException;
			if (inner != null && inner != ex)
			{
				sb.Append('\n').Append("Caused by: ").Append(StackTraceOf(inner));
			}
			return sb.ToString();
		}
	}
}
