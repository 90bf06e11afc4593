/*
 * Exercises SaxCommBase through a minimal subclass wired to a socat pty pair. The link sends to
 * the peer end and reads from it. Each cut packet travels HandlePacket → OnReceivedPacket → the
 * ReceivedPacket handler into the Packets queue, where Next waits for it. The tests cover cutting
 * at end tokens, line feed suppression, the serial settings as the pty reports them, reopening
 * after Close, raising through a synchronizing object and a refused port name.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using CommStudio.Connections;
using EVTADOR.Serial;
using Xunit;

namespace Serial.Tests
{
	public class SaxCommBaseTests
	{
		/// <summary>
		/// The smallest link a program derives from SaxCommBase: settings in, packets out.
		/// </summary>
		private sealed class Link : SaxCommBase
		{
			/// <summary>
			/// Filled on whatever thread raises ReceivedPacket and drained by Next on the test
			/// thread; the blocking collection lets both threads share it without locks of their
			/// own.
			/// </summary>
			public readonly BlockingCollection<string> Packets = new BlockingCollection<string>();

			public Link(string port, int baud, Parity parity, StopBits stopBits, int dataBits,
				bool suppressLineFeeds, params byte[] endTokens)
				: base(suppressLineFeeds, null)
			{
				Port = port;
				BaudRate = baud;
				Parity = parity;
				StopBits = stopBits;
				DataBits = dataBits;
				// With no tokens passed the base class keeps its own end tokens; the first test
				// relies on them cutting at CR.
				if (endTokens.Length > 0)
					SetEndTokens(endTokens);
				ReceivedPacket += (sender, e) => Packets.Add(Encoding.ASCII.GetString(e.PacketData));
			}

			/// <summary>
			/// Parity, stop bits and data bits stay at the base class's values.
			/// </summary>
			public Link(string port, ISynchronizeInvoke synchronizingObject)
				: base(false, synchronizingObject)
			{
				Port = port;
				BaudRate = 9600;
				ReceivedPacket += (sender, e) => Packets.Add(Encoding.ASCII.GetString(e.PacketData));
			}

			protected override void HandlePacket(byte[] packet)
			{
				OnReceivedPacket(new PacketDataEventArgs(packet));
			}

			public string Next()
			{
				string packet;
				Assert.True(Packets.TryTake(out packet, 5000), "no packet within 5 s");
				return packet;
			}
		}

		[Fact]
		public void OpensSendsAndRaisesOnePacketPerEndToken()
		{
			// The trailing colon is accepted here; the other tests open the bare name.
			using (SocatPair pair = new SocatPair())
			using (Link link = new Link(pair.PortName + ":", 9600, Parity.None, StopBits.One, 8, false))
			using (var peer = pair.OpenPeer())
			{
				Assert.True(link.Open());
				Assert.True(link.IsOpen);

				link.Send("SYSMODE\r");
				Assert.Equal("SYSMODE\r", SocatPair.ReadPeer(peer, 8));

				// Lone end tokens are dropped; a packet without its end token waits for the next read.
				peer.Write("\r\rOK\rSYSMO");
				Assert.Equal("OK\r", link.Next());
				// The pause lets the link read "SYSMO" on its own, so the next write must be
				// joined to it: "\r\rOK\rSYSMO" gives "OK\r" and keeps "SYSMO", then "DE=WEIGH\r"
				// completes "SYSMODE=WEIGH\r".
				System.Threading.Thread.Sleep(200);
				peer.Write("DE=WEIGH\r");
				Assert.Equal("SYSMODE=WEIGH\r", link.Next());
			}
		}

		[Fact]
		public void LineFeedsAreDroppedAndEveryEndTokenCuts()
		{
			using (SocatPair pair = new SocatPair())
			using (Link link = new Link(pair.PortName, 9600, Parity.None, StopBits.One, 8, true, 0x0d, 0x03))
			using (var peer = pair.OpenPeer())
			{
				Assert.True(link.Open());

				// Trace: the frame is cut at ETX (0x03) with ETX kept, the CR right after it is a
				// lone end token and dropped, each LF is suppressed, and "??\r" is cut at its CR.
				peer.Write("SY1.P=\u0002" + "1   12.5    0.0KG  " + "\u0003\r\n??\r\n");
				Assert.Equal("SY1.P=\u0002" + "1   12.5    0.0KG  " + "\u0003", link.Next());
				Assert.Equal("??\r", link.Next());
			}
		}

		// A Linux pty keeps the speed and the stop bits of its settings but forces 8 data bits
		// without parity, so only those two can be seen from outside.
		[Theory]
		[InlineData(Parity.Even, StopBits.Two, 7, 9600, "cstopb")]
		[InlineData(Parity.Odd, StopBits.One, 8, 115200, "-cstopb")]
		public void OpensThePortWithTheConfiguredSettings(Parity parity, StopBits stopBits, int dataBits, int baud,
			string stopFlag)
		{
			using (SocatPair pair = new SocatPair())
			using (Link link = new Link(pair.PortName, baud, parity, stopBits, dataBits, false))
			{
				Assert.True(link.Open());

				// Flattening lines and padding both ends lets the next check match whole words: "
				// cstopb " cannot match inside "-cstopb".
				string stty = " " + Stty(pair.PortName).Replace("\n", " ") + " ";
				Assert.Contains("speed " + baud + " baud", stty);
				Assert.Contains(" " + stopFlag + " ", stty);
			}
		}

		[Fact]
		public void ReopensAfterCloseAndReceivesAgain()
		{
			using (SocatPair pair = new SocatPair())
			using (Link link = new Link(pair.PortName, 9600, Parity.None, StopBits.One, 8, false))
			using (var peer = pair.OpenPeer())
			{
				Assert.True(link.Open());
				link.Close();
				Assert.False(link.IsOpen);

				// A second Open on the same object after Close must succeed and receive data
				// again.
				Assert.True(link.Open());
				peer.Write("OK\r");
				Assert.Equal("OK\r", link.Next());
			}
		}

		/// <summary>
		/// Runs what it is handed on the calling thread, as a control does on its own thread.
		/// </summary>
		private sealed class CallingThread : ISynchronizeInvoke
		{
			public bool InvokeRequired { get { return false; } }
			/// <summary>
			/// Runs the delegate synchronously and returns no result object, so nothing can wait on
			/// it.
			/// </summary>
			public IAsyncResult BeginInvoke(Delegate method, object[] args) { method.DynamicInvoke(args); return null; }
			public object EndInvoke(IAsyncResult result) { return null; }
			public object Invoke(Delegate method, object[] args) { return method.DynamicInvoke(args); }
		}

		[Fact]
		public void WithASynchronizingObject_EachPacketIsRaisedOnce()
		{
			using (SocatPair pair = new SocatPair())
			using (Link link = new Link(pair.PortName, new CallingThread()))
			using (var peer = pair.OpenPeer())
			{
				Assert.True(link.Open());

				peer.Write("OK\r");
				// Had "OK\r" been raised twice, the second Next would return "OK\r" instead of
				// "??\r".
				Assert.Equal("OK\r", link.Next());
				peer.Write("??\r");
				Assert.Equal("??\r", link.Next());
			}
		}

		[Fact]
		public void NamesNotStartingWithComAreNotOpened()
		{
			using (Link link = new Link("NONE", 9600, Parity.None, StopBits.One, 8, false))
			{
				// The name "NONE" is refused: Open returns false and the link stays closed.
				Assert.False(link.Open());
				Assert.False(link.IsOpen);
			}
		}

		private static string Stty(string path)
		{
			ProcessStartInfo info = new ProcessStartInfo("stty", "-F " + path + " -a")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true
			};
			using (Process stty = Process.Start(info))
			{
				// Reading all output before waiting keeps stty from blocking on a full pipe.
				string output = stty.StandardOutput.ReadToEnd();
				stty.WaitForExit(5000);
				return output;
			}
		}
	}
}
