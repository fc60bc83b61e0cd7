/*
 * Holds one chat entry: the sender's name and its text already split into display lines, both kept
 * as passed in.
 */
#define TRACE
using System;
using System.Runtime.CompilerServices;

namespace App.Game.Sprites
{
	public sealed class ChatMessage : java.lang.Object
	{
		public String Sender;

		public String[] Lines;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ChatMessage(String str, String[] strarr)
		{
			this.Sender = str;
			this.Lines = strarr;
		}
	}
}
