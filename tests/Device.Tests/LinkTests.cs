using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using EVTADOR.Settings;
using EVTADOR.VIRTUi;
using EVTADOR.VIRTUi.Communications;
using EVTADOR.VIRTUi.Settings;
using Xunit;

namespace Device.Tests
{
    /// <summary>
    /// VirtuiConfiguration's indicator links as CommunicationsFactory builds them from the settings, talking to the
    /// iQube stand-in on a free port (serial through a socat pty bridged to its TCP port).
    /// </summary>
    public sealed class LinkTests : IDisposable
    {
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "device-tests-" + Guid.NewGuid().ToString("N"));
        readonly List<Process> m_processes = new List<Process>();
        readonly int m_port;

        public LinkTests()
        {
            Directory.CreateDirectory(m_dir);
            try
            {
                var standIn = Start("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "iQubeStandIn.exe") + "\" 0 LC1.LOAD=10 LC2.LOAD=20.5");
                var firstLine = standIn.StandardOutput.ReadLineAsync();
                Assert.True(firstLine.Wait(TimeSpan.FromSeconds(20)), "stand-in did not start");
                // The port is the text after the last colon of that line.
                m_port = int.Parse(firstLine.Result.Substring(firstLine.Result.LastIndexOf(':') + 1));
            }
            catch
            {
                // A constructor that throws leaves xUnit no instance to dispose, so processes
                // started so far are killed here.
                Dispose();
                throw;
            }
        }

        public void Dispose()
        {
            foreach (var process in m_processes)
            {
                // A process that has already gone can make Kill throw InvalidOperationException.
                // That is ignored, so the remaining processes are still cleaned up.
                try { if (!process.HasExited) process.Kill(); process.WaitForExit(5000); } catch (InvalidOperationException) { }
                process.Dispose();
            }
            try { Directory.Delete(m_dir, true); } catch (IOException) { }
        }

        Process Start(string file, string arguments)
        {
            var process = Process.Start(new ProcessStartInfo(file, arguments)
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true, RedirectStandardError = true });
            m_processes.Add(process);
            return process;
        }

        /// <summary>A pty linked at a path in the test folder whose other side is a TCP connection to the port.</summary>
        string Pty(int tcpPort)
        {
            // m_processes grows with every Start, so each pty link gets a distinct name in the
            // folder.
            var link = Path.Combine(m_dir, "COM" + m_processes.Count);
            // raw,echo=0 keeps the pty from altering bytes or echoing commands back as if they
            // were replies.
            Start("socat", "pty,raw,echo=0,link=" + link + " tcp:127.0.0.1:" + tcpPort);
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (!File.Exists(link) && DateTime.UtcNow < deadline) Thread.Sleep(20);
            Assert.True(File.Exists(link), "socat made no pty");
            return link;
        }

        IIndicatorCommunications Link(ScaleCommunicationTypes type)
        {
            var settings = new CommunicationsSettings(new XmlSettings("Device", Path.Combine(m_dir, "Device.xml")));
            settings.ScaleCommunicationType = type;
            settings.ScaleTcpPort = m_port;
            if (type == ScaleCommunicationTypes.RS232) settings.ScalePort = Pty(m_port) + ":";
            return new CommunicationsFactory(settings).GetCommunications();
        }

        [Theory]
        [InlineData(ScaleCommunicationTypes.TCPIP)]
        [InlineData(ScaleCommunicationTypes.RS232)]
        public void Link_SetActionQueryAndDumpGetTheBoxReplies(ScaleCommunicationTypes type)
        {
            using (var link = Link(type))
            {
                Assert.False(link.IsOpen);
                link.Open();
                Assert.True(link.IsOpen);

                Assert.True(link.SendImmediateCommand(link.PrepareOutgoingCommand("SC1.PRI.UNITS=LB")));
                Assert.True(link.SendImmediateCommand(link.PrepareOutgoingCommand("SC1.TARE")));
                Assert.Equal("SY1.P=\x02" + "1     0.0   30.5LN  \x03\r", link.GetTerminatedData(link.PrepareOutgoingCommand("SY1.P")));
                Assert.Contains("SC1.PRI.UNITS=LB\r", link.GetNonTerminatedData(link.PrepareOutgoingCommand("DUMP.SC1")));
            }
        }

        [Theory]
        [InlineData(ScaleCommunicationTypes.TCPIP)]
        [InlineData(ScaleCommunicationTypes.RS232)]
        public void Link_UnknownCommandIsRefused(ScaleCommunicationTypes type)
        {
            using (var link = Link(type))
            {
                link.Open();
                Assert.False(link.SendImmediateCommand(link.PrepareOutgoingCommand("SC1.NOSUCH")));
                Assert.Equal("??\r", link.GetTerminatedData(link.PrepareOutgoingCommand("NOSUCH")));
            }
        }

        [Fact]
        public void Rs485Link_WrapsCommandsAndTakesOnlyRepliesForItsAddress()
        {
            // The test acts as the box itself on a free port, so it sees the exact bytes the link
            // sends and chooses the replies.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var pty = Pty(((IPEndPoint)listener.LocalEndpoint).Port);
                var accepted = listener.AcceptTcpClientAsync();
                Assert.True(accepted.Wait(TimeSpan.FromSeconds(10)), "socat did not connect");
                using (var box = accepted.Result)
                using (var link = new IndicatorCommunications485(5, pty, 115200, Parity.None, 8, StopBits.One, null))
                {
                    // Bounds each ReadByte, so a link that never sends cannot leave the peer task
                    // blocked forever.
                    box.ReceiveTimeout = 10000;
                    var received = new List<string>();
                    var peer = Task.Run(() =>
                    {
                        var stream = box.GetStream();
                        // The first reply is addressed to 5 and the second to 6. The link at
                        // address 5 must strip the framing from the first and ignore the second.
                        foreach (var reply in new[] { "\x02\x05SC1.GRADS=5000\x03\r", "\x02\x06SC1.GRADS=6000\x03\r" })
                        {
                            var command = new StringBuilder();
                            int b;
                            do
                            {
                                // A closed connection ends the peer early.
                                if ((b = stream.ReadByte()) < 0) return;
                                command.Append((char)b);
                            }
                            while (b != '\r');
                            received.Add(command.ToString());
                            var bytes = Encoding.ASCII.GetBytes(reply);
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    });
                    link.Open();
                    var terminators = new List<string> { "\r" };
                    Assert.Equal("SC1.GRADS=5000\r", link.GetTerminatedData("SC1.GRADS\r", 0, TimeSpan.FromSeconds(5), terminators));
                    // Sent without "\r", yet the peer still sees a CR-ended command (checked
                    // below). The only reply, addressed to 6, is dropped, so the result is empty.
                    Assert.Equal("", link.GetTerminatedData("SC1.GRADS", 0, TimeSpan.FromSeconds(5), terminators));
                    Assert.True(peer.Wait(TimeSpan.FromSeconds(10)));
                    // Both commands arrive wrapped as STX plus the address byte 5, each ending in
                    // CR.
                    Assert.Equal(new[] { "\x02\x05SC1.GRADS\r", "\x02\x05SC1.GRADS\r" }, received);
                }
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
