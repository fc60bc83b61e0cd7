/*
 * Bridges the standard javax.microedition.media player event callback to a listener obtained from
 * Player.isb(), turning event strings into integer codes sent together with Player.a(). The
 * constructor passes the given listener to Player.a, and RegisterWith attaches the adapter to a
 * player. playerUpdate picks a code for "started" from the numeric value of the event data, and
 * for "stopped" from Player.isc(). On "endOfMedia" it may close the finished dqx or dqz player,
 * clear related static fields and start dqy. All shared state lives in static members of Player,
 * so every adapter reads and changes the same fields.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.sprintpcs.media
{
	[SourceFile(null)]
	internal sealed class PlayerListenerAdapter : Object, javax.microedition.media.PlayerListener
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PlayerListenerAdapter(PlayerListener listener)
		{
			Player.a(listener);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RegisterWith(PlayerListenerAdapter adapter, javax.microedition.media.Player player)
		{
			adapter.Attach(player);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Attach(javax.microedition.media.Player player)
		{
			try
			{
				player.addPlayerListener(this);
			}
			catch (global::System.Exception ex)
			{
				// MapException returns null when the .NET exception has no java.lang.Exception
				// counterpart, and the bare throw then rethrows the original exception. Mapped
				// Java exceptions are only reported to the console.
				if (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
				java.lang.System.@out.println("Exception in addPlayerListener");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void playerUpdate(javax.microedition.media.Player player, string st, object obj)
		{
			// This only prints a warning and processing continues. "closed" is exempt from the
			// warning.
			if (Player.a() == null && st != "closed")
			{
				java.lang.System.@out.println("ERROR: currentPlayed is null!");
			}
			if (st == "started")
			{
				// Long.parseLong throws NumberFormatException if the data's text is not numeric,
				// and nothing here catches it. A value of 0 gives code 3 and any positive value
				// gives code 6.
				long num = Long.parseLong(Object.instancehelper_toString(obj));
				if (num > 0L)
				{
					if (Player.isb() != null)
					{
						Player.isb().playerUpdate(6, Player.a());
					}
				}
				else if (num == 0L)
				{
					if (Player.isb() != null)
					{
						Player.isb().playerUpdate(3, Player.a());
					}
				}
				else
				{
					java.lang.System.@out.println("com.sprintpcs.media.Player: media time is not supported");
				}
			}
			else if (st == "stopped")
			{
				// An isc() value of 2 or 5 reports code 5, and every other value reports code 4.
				if (Player.isc() == 2 || Player.isc() == 5)
				{
					if (Player.isb() != null)
					{
						Player.isb().playerUpdate(5, Player.a());
					}
				}
				else if (Player.isb() != null)
				{
					Player.isb().playerUpdate(4, Player.a());
				}
			}
			if (st == "endOfMedia")
			{
				if (Player.isb() != null)
				{
					Player.isb().playerUpdate(1, Player.a());
				}
				// The player that ended selects the rule. For dqx, a b() value that is positive or
				// -1 leaves everything untouched, and c() plays the same role for dqz. The end of
				// dqy never triggers cleanup. Any other player goes straight to the switch.
				if (player == Player.dqx)
				{
					if (Player.b() > 0 || Player.b() == -1)
					{
						return;
					}
				}
				else if (player == Player.dqz)
				{
					if (Player.c() > 0 || Player.c() == -1)
					{
						return;
					}
				}
				else if (player == Player.dqy)
				{
					return;
				}
				// Only isc() values 1 and 6 change state, and any other value falls through to the
				// return below.
				switch (Player.isc())
				{
				case 1:
					Player.dqx.close();
					Player.dqx = null;
					// These fields are reset before dqy is started, so the new playback begins
					// from cleared values.
					Player.drb = null;
					Player.a((object)null);
					Player.a(0);
					Player.b(0);
					if (Player.dqy != null)
					{
						Player.b(0);
						Player.a(4);
						Player.a((object)Player.drd);
						// A failed start is printed and not sent to the listener, unlike the
						// equivalent failure in case 6.
						try
						{
							Player.dqy.start();
						}
						catch (IllegalStateException ex)
						{
							Throwable.instancehelper_printStackTrace(ByteCodeHelper.MapException<IllegalStateException>(ex, ByteCodeHelper.MapFlags.NoRemapping));
						}
						catch (javax.microedition.media.MediaException ex2)
						{
							Throwable.instancehelper_printStackTrace(ByteCodeHelper.MapException<javax.microedition.media.MediaException>(ex2, ByteCodeHelper.MapFlags.NoRemapping));
						}
					}
					return;
				case 4:
					return;
				case 6:
					// Here close() is inside the try as well, so a MediaException from either
					// close or start is reported to the listener as code 2.
					try
					{
						Player.dqz.close();
						Player.dqz = null;
						Player.drc = null;
						Player.a((object)null);
						Player.a(0);
						Player.b(0);
						if (Player.dqy != null)
						{
							Player.b(0);
							Player.a(4);
							Player.a((object)Player.drd);
							Player.dqy.start();
							return;
						}
						return;
					}
					catch (javax.microedition.media.MediaException ex3)
					{
						javax.microedition.media.MediaException ex4 = ByteCodeHelper.MapException<javax.microedition.media.MediaException>(ex3, ByteCodeHelper.MapFlags.NoRemapping);
						if (Player.isb() != null)
						{
							Player.isb().playerUpdate(2, Player.a());
							java.lang.System.@out.println(new StringBuffer().append("play background clip encountered a MediaException: ").append(Throwable.instancehelper_getMessage(ex4)).toString());
						}
						Throwable.instancehelper_printStackTrace(ex4);
						break;
					}
					catch (global::System.Exception ex5)
					{
						Exception ex6 = ByteCodeHelper.MapException<Exception>(ex5, ByteCodeHelper.MapFlags.None);
						if (ex6 == null)
						{
							throw;
						}
						Throwable.instancehelper_printStackTrace(ex6);
						break;
					}
				}
				return;
			}
			if (st == "deviceUnavailable")
			{
				if (Player.isb() != null)
				{
					Player.isb().playerUpdate(0, Player.a());
				}
			}
			else
			{
				// Event strings that none of these branches handle are ignored.
				if (!(st == "error"))
				{
					return;
				}
				if (Player.isb() != null)
				{
					Player.isb().playerUpdate(2, Player.a());
				}
			}
		}
	}
}
