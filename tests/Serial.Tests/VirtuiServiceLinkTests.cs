/*
 * Builds the scale, EDP and printer links from a CommunicationsSettings backed by a temporary XML
 * file, and talks to each over socat pty pairs. Each test writes the settings first, then builds
 * the link, subscribes with Collect and opens it. The EDP and printer test then changes port and
 * terminator and checks that Reinitialize followed by Open moves the link to the new pair. xUnit
 * builds a new instance per test, so each test gets its own settings file, which Dispose removes.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using EVTADOR.Serial;
using EVTADOR.Settings;
using EVTADOR.VIRTUi;
using EVTADOR.VIRTUi.Serial;
using EVTADOR.VIRTUi.Settings;
using Xunit;

namespace Serial.Tests
{
	/// <summary>
	/// VirtuiService's serial links, each built from the communications settings as the container
	/// builds it, over socat pty pairs.
	/// </summary>
	public class VirtuiServiceLinkTests : IDisposable
	{
		private readonly string m_settingsFile = Path.Combine(Path.GetTempPath(), "SerialTests" + Guid.NewGuid().ToString("N") + ".xml");
		private readonly CommunicationsSettings m_settings;

		public VirtuiServiceLinkTests()
		{
			m_settings = new CommunicationsSettings(new XmlSettings("Virtui", m_settingsFile));
		}

		public void Dispose()
		{
			File.Delete(m_settingsFile);
		}

		/// <summary>
		/// Subscribe before Open so that packets arriving right after opening already reach the
		/// queue.
		/// </summary>
		private static BlockingCollection<string> Collect(SaxCommBase link)
		{
			BlockingCollection<string> packets = new BlockingCollection<string>();
			link.ReceivedPacket += (sender, e) => packets.Add(Encoding.ASCII.GetString(e.PacketData));
			return packets;
		}

		private static string Next(BlockingCollection<string> packets)
		{
			string packet;
			Assert.True(packets.TryTake(out packet, 5000), "no packet within 5 s");
			return packet;
		}

		[Fact]
		public void ScaleLinkOpensItsPortAndCutsWeightFramesAtEtx()
		{
			using (SocatPair pair = new SocatPair())
			{
				// All scale settings are written before the link is constructed.
				m_settings.ScaleCommunicationType = ScaleCommunicationTypes.RS232;
				m_settings.ScalePort = pair.PortName + ":";
				m_settings.ScaleBaudRate = 115200;

				using (SerialScaleCommunications link = new SerialScaleCommunications(m_settings))
				using (var peer = pair.OpenPeer())
				{
					BlockingCollection<string> packets = Collect(link);
					Assert.True(link.Open());

					link.Send("SY1.P\r");
					Assert.Equal("SY1.P\r", SocatPair.ReadPeer(peer, 6));

					// Trace: the frame is cut at ETX with ETX kept, and the CR/LF after it yields
					// no packet. "SYSMODE=WEIGH\r" is then cut at its CR, with its LF dropped.
					string frame = "SY1.P=\u0002" + "1    12.5    0.0KG  " + "\u0003";
					peer.Write(frame + "\r\nSYSMODE=WEIGH\r\n");
					Assert.Equal(frame, Next(packets));
					Assert.Equal("SYSMODE=WEIGH\r", Next(packets));
				}
			}
		}

		[Theory]
		[InlineData("EDP")]
		[InlineData("Printer")]
		public void EdpAndPrinterLinksCarryPacketsAndFollowReinitialize(string kind)
		{
			using (SocatPair first = new SocatPair())
			using (SocatPair second = new SocatPair())
			{
				Configure(kind, first.PortName, EndOfLineTerminators.CR);
				using (SerialCommunications link = kind == "EDP"
					? (SerialCommunications)new EdpCommunications(m_settings)
					: new PrinterCommunications(m_settings))
				{
					BlockingCollection<string> packets = Collect(link);
					Assert.True(link.Open());
					// A CR terminator converts to "\r"; after the switch to CRLF it becomes
					// "\r\n", so the replies read back are 3 and then 4 bytes.
					Assert.Equal("\r", Converted(link));
					using (var peer = first.OpenPeer())
					{
						peer.Write("SC1.P\r\n");
						// The LF after the CR is not part of the packet.
						Assert.Equal("SC1.P\r", Next(packets));
						link.Send("OK" + Converted(link));
						Assert.Equal("OK\r", SocatPair.ReadPeer(peer, 3));
					}

					// New port and terminator take effect through Reinitialize and the next Open,
					// as the EDP and printer controllers call them.
					Configure(kind, second.PortName, EndOfLineTerminators.CRLF);
					Reinitialize(link);
					// Reinitialize leaves the link closed; the new port and terminator take effect
					// only at the next Open.
					Assert.False(link.IsOpen);
					Assert.True(link.Open());
					Assert.Equal("\r\n", Converted(link));
					using (var peer = second.OpenPeer())
					{
						// The handler added by Collect still receives after Reinitialize, so the
						// subscription outlives it.
						peer.Write("SX\r");
						Assert.Equal("SX\r", Next(packets));
						link.Send("OK" + Converted(link));
						Assert.Equal("OK\r\n", SocatPair.ReadPeer(peer, 4));
					}
				}
			}
		}

		private void Configure(string kind, string port, EndOfLineTerminators terminator)
		{
			if (kind == "EDP")
			{
				m_settings.EdpPort = port + ":";
				// EDP runs at 19200 and the printer at 9600; only port and terminator differ
				// between the two calls.
				m_settings.EdpBaudRate = 19200;
				m_settings.EdpTerminator = terminator;
			}
			else
			{
				m_settings.PrinterPort = port + ":";
				m_settings.PrinterBaudRate = 9600;
				m_settings.PrinterTerminator = terminator;
			}
		}

		private static string Converted(SaxCommBase link)
		{
			IEdpCommunications edp = link as IEdpCommunications;
			// A link that implements neither interface fails the cast and throws.
			return edp != null ? edp.ConvertedTerminator : ((IPrinterCommunications)link).ConvertedTerminator;
		}

		private static void Reinitialize(SaxCommBase link)
		{
			IEdpCommunications edp = link as IEdpCommunications;
			if (edp != null)
				edp.Reinitialize();
			else
				((IPrinterCommunications)link).Reinitialize();
		}
	}
}
