using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace App.Me.Screens {
	// A command of a native screen (TextBox): the MIDP Command, usable where the platform layer wants an ICommand.
	[SourceFile(null)]
	public sealed class J2MECommand : javax.microedition.lcdui.Command, game.platform.ICommand {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public J2MECommand(string label, int commandType, int priority) : base(label, commandType, priority) {
		}
	}
}
