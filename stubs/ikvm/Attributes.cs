// Replaces IKVM.Attributes (IKVM runtime metadata attributes): no-op attributes kept for the decompiled code.
using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class SourceFileAttribute : Attribute
	{
		/// <summary>
		/// The argument is dropped, while IKVM's attribute keeps it for the runtime to read back.
		/// </summary>
		public SourceFileAttribute(string file)
		{
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class HideFromJavaAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class ModifiersAttribute : Attribute
	{
		public ModifiersAttribute(Modifiers modifiers)
		{
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class ImplementsAttribute : Attribute
	{
		public ImplementsAttribute(string[] interfaces)
		{
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class ThrowsAttribute : Attribute
	{
		public ThrowsAttribute(params string[] classes)
		{
		}
	}

	[Flags]
	public enum Modifiers : ushort
	{
		Public = 0x0001,
		Private = 0x0002,
		Static = 0x0008,
		Final = 0x0010,
		Synthetic = 0x1000,
	}
}
