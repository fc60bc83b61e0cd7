// Replaces org.objectweb.asm.MethodVisitor (ASM 3, the Java bytecode library): the visitor of a method's bytecode.
namespace org.objectweb.asm
{
	public interface MethodVisitor
	{
		void visitMethodInsn(int opcode, string owner, string name, string desc);

		void visitEnd();
	}
}
