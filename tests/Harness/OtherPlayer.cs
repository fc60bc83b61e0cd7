using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using GameServer;

namespace Tests
{
	// A second player (a seeded account) on its own connection to the stand-in, speaking the wire protocol directly,
	// so the game under test sees someone else in its scene and what it sends reaches someone.
	public sealed class OtherPlayer : IDisposable
	{
		/// <summary>
		/// Filled by the reader thread and read by Got on the test's thread, so every access locks
		/// it.
		/// </summary>
		private readonly TcpClient tcp;
		private readonly List<Message> received = new List<Message>();

		public OtherPlayer(int port, string user)
		{
			tcp = new TcpClient("127.0.0.1", port);
			// The server's first frame is read and dropped before the login goes out, so the
			// reader thread only keeps what follows.
			Framing.Read(tcp.GetStream(), null);
			Send(1, new JavaWriter().Utf(user).Utf("123456").Utf("3.0.2").Utf("0").Utf("").Utf("").Utf("").Utf(""));
			new Thread(() =>
			{
				try
				{
					Message m;
					while ((m = Framing.Read(tcp.GetStream(), null)) != null)
					{
						// The reader thread ends when Read returns null or throws, which Dispose
						// causes by closing the socket.
						lock (received) received.Add(m);
					}
				}
				catch (Exception) { }
			}) { IsBackground = true }.Start();
			// Logged in once a command 1 reply has come; Until fails the test after its default 20
			// seconds.
			TestEmulator.Until(() => { lock (received) return received.Any(m => m.Command == 1); });
		}

		public void Send(int command, JavaWriter payload)
		{
			byte[] frame = Framing.Encode(new Message(command, payload.ToArray()), null);
			tcp.GetStream().Write(frame, 0, frame.Length);
		}

		public void Send108(int group, int sub, JavaWriter rest)
		{
			Send(108, new JavaWriter().Byte(group).Byte(sub).Bytes(rest.ToArray()));
		}

		// The payload readers (after group and sub) of the 108 messages got so far with this group and sub.
		public List<JavaReader> Got(int group, int sub)
		{
			lock (received)
			{
				// The length check keeps Payload[0] and [1] in range; each reader starts at offset
				// 2, past group and sub.
				return received.Where(m => m.Command == 108 && m.Payload.Length > 1 && m.Payload[0] == group && m.Payload[1] == sub)
					.Select(m => new JavaReader(m.Payload, 2)).ToList();
			}
		}

		public void Dispose()
		{
			tcp.Close();
		}
	}
}
