/*
 * ASM visitors that count how many call instructions in a class's bytecode target each method
 * listed in Customizer.methodTable. ProfilingClassAdapter records the class's internal name from
 * visit and wraps every method visitor in a ProfilingMethodVisitor, passing the MethodStats for
 * that method if it is listed. Counts are per call site found while visiting, not per call at run
 * time, and methodTable must already exist.
 */
using emulator;
using emulator.custom;
using org.objectweb.asm;
using org.objectweb.asm.util;
using java.lang;
using java.util;

namespace emulator.custom
{
	
	internal sealed class ProfilingClassAdapter : ClassAdapter, Opcodes
	{
		
		private string className;

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ProfilingClassAdapter(ClassVisitor visitor)
			: base(visitor)
		{
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void visit(int version, int access, string name, string signature, string superName, string[] interfaces)
		{
			this.className = name;
			base.visit(version, access, name, signature, superName, interfaces);
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override MethodVisitor visitMethod(int access, string name, string desc, string signature, string[] exceptions)
		{
			MethodVisitor result;
			if ((result = base.visitMethod(access, name, desc, signature, exceptions)) != null)
			{
				// Keys join internal class name, method name and descriptor, such as
				// "pkg/Main.run()V"; an unlisted method gets null stats.
				return new ProfilingMethodVisitor(result, (MethodStats)Customizer.methodTable.get(new java.lang.StringBuffer().append(this.className).append('.').append(name).append(desc).toString()));
			}
			return null;
		}
	}
	
	internal sealed class ProfilingMethodVisitor : TraceMethodVisitor, Opcodes
	{
		
		private MethodStats stats;

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ProfilingMethodVisitor(MethodVisitor visitor, MethodStats stats)
			: base(visitor)
		{
			this.stats = stats;
		}
		
		public override void visitMethodInsn(int opcode, string owner, string name, string desc)
		{
			MethodStats methodInfo;
			if ((methodInfo = (MethodStats)Customizer.methodTable.get(new java.lang.StringBuffer().append(owner).append('.').append(name).append(desc).toString())) != null)
			{
				// Each call instruction that targets a listed method adds one to that method's
				// count, whichever method contains it.
				methodInfo.methodCallCount++;
			}
			base.visitMethodInsn(opcode, owner, name, desc);
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void visitEnd()
		{
			if (this.stats != null)
			{
				// getText's result is discarded; the call happens only for methods that are
				// listed.
				base.getText();
			}
			base.visitEnd();
		}
	}
}
