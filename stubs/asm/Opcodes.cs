// Replaces org.objectweb.asm.Opcodes (ASM 3, the Java bytecode library): the JVM opcode names (none used here).
namespace org.objectweb.asm
{
	public interface Opcodes
	{
	}
}
