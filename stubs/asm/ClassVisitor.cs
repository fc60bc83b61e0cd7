// Replaces org.objectweb.asm.ClassVisitor (ASM 3, the Java bytecode library): the visitor of a Java class file.
namespace org.objectweb.asm
{
	public interface ClassVisitor
	{
		void visit(int version, int access, string name, string signature, string superName, string[] interfaces);

		MethodVisitor visitMethod(int access, string name, string desc, string signature, string[] exceptions);
	}
}
