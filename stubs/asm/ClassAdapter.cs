// Replaces org.objectweb.asm.ClassAdapter (ASM 3, the Java bytecode library): passes each visit on to the next visitor.
// This .NET program reads no Java class files, so nothing drives these visitors: they visit nothing.
namespace org.objectweb.asm
{
	public class ClassAdapter : global::java.lang.Object, ClassVisitor
	{
		protected ClassVisitor cv;

		public ClassAdapter(ClassVisitor cv)
		{
			this.cv = cv;
		}

		public virtual void visit(int version, int access, string name, string signature, string superName, string[] interfaces)
		{
			this.cv.visit(version, access, name, signature, superName, interfaces);
		}

		public virtual MethodVisitor visitMethod(int access, string name, string desc, string signature, string[] exceptions)
		{
			return this.cv.visitMethod(access, name, desc, signature, exceptions);
		}
	}
}
