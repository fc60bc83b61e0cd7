// Replaces IKVM.Attributes (IKVM runtime metadata attributes): no-op attributes kept for the decompiled code.
using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class SourceFileAttribute : Attribute
	{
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

		public ModifiersAttribute(Modifiers modifiers, bool isEnum)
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
		Protected = 0x0004,
		Static = 0x0008,
		Final = 0x0010,
		Super = 0x0020,
		Synchronized = 0x0020,
		Volatile = 0x0040,
		Bridge = 0x0040,
		Transient = 0x0080,
		VarArgs = 0x0080,
		Native = 0x0100,
		Interface = 0x0200,
		Abstract = 0x0400,
		Strictfp = 0x0800,
		Synthetic = 0x1000,
		Annotation = 0x2000,
		Enum = 0x4000,
		Mandated = 0x8000,
		AccessMask = Public | Private | Protected
	}
}
