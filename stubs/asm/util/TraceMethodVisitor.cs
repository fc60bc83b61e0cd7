// Replaces org.objectweb.asm.util.TraceMethodVisitor (ASM 3, the Java bytecode library): writes each visited
// instruction as a text line and passes the visit on to the next visitor, if any.
namespace org.objectweb.asm.util
{
	public class TraceMethodVisitor : global::java.lang.Object, MethodVisitor
	{
		protected MethodVisitor mv;

		protected global::java.util.ArrayList text;

		public TraceMethodVisitor(MethodVisitor mv)
		{
			this.mv = mv;
			this.text = new global::java.util.ArrayList();
		}

		public virtual global::java.util.List getText()
		{
			return this.text;
		}

		public virtual void visitMethodInsn(int opcode, string owner, string name, string desc)
		{
			string op;
			switch (opcode)
			{
				case 182: op = "INVOKEVIRTUAL"; break;
				case 183: op = "INVOKESPECIAL"; break;
				case 184: op = "INVOKESTATIC"; break;
				case 185: op = "INVOKEINTERFACE"; break;
				default: op = opcode.ToString(); break;
			}
			this.text.add("    " + op + " " + owner + "." + name + " " + desc + "\n");
			if (this.mv != null)
			{
				this.mv.visitMethodInsn(opcode, owner, name, desc);
			}
		}

		public virtual void visitEnd()
		{
			if (this.mv != null)
			{
				this.mv.visitEnd();
			}
		}
	}
}
